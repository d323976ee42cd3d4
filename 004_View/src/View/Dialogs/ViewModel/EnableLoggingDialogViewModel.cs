/*
 * Backs a dialog with one bound flag that chooses between full debug logging and error-only
 * logging. The view binds BindEnableLogging and OkCommand. On OK, the flag is saved to the static
 * EnableLog and applied to the shared WrapLogger. A matching switch string is also stored in
 * application properties, and RequestClose asks the dialog to close. Because EnableLog is static,
 * each new dialog opens showing the last confirmed choice.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using WrapLogger;
using View.Wizard.Command;

namespace View.Dialogs.ViewModel
{
    class EnableLoggingDialogViewModel : INotifyPropertyChanged
    {
        #region Private Data Members
        RelayCommand _OKCommand;       
        #endregion 

        #region Events

        public event EventHandler RequestClose; 
        public ICommand OkCommand
        {
            get
            {
                // Created on first read only, so every later read returns the same command
                // instance.
                if (_OKCommand == null)
                {
                    _OKCommand = new RelayCommand(() => okbutton_Click());
                }
                return _OKCommand;
            }
        }

        #endregion

        #region DataMember Properties

        private bool _enableLogging;

        /// <summary>
        /// Only okbutton_Click writes this, so toggles made without pressing OK are lost when the
        /// dialog closes.
        /// </summary>
        static bool EnableLog;
        public bool BindEnableLogging
        {
            get { return _enableLogging; }
            set
            {

                // Returning on an equal value keeps PropertyChanged from firing when nothing
                // changed.
                if (_enableLogging == value)
                {
                    return;
                }
                _enableLogging = value;

               if (_enableLogging )
               {
                    BindEnableLogging = true;
                }

               OnPropertyChanged("BindEnableLogging");
                
            }
        }

        #endregion
        #region Member Functions

        public EnableLoggingDialogViewModel()
        {
            _enableLogging=EnableLog;
          
        }

        private void okbutton_Click()
        {
            string FullMethodName = this.ToString() + "::okbutton_Click";

            // Expects the shared logger to be stored under "WrapLogger" beforehand; if the entry
            // is missing, the cast yields null and the SetLoggingLevel call below throws.
            WrapLogger.WrapLogger logger = (WrapLogger.WrapLogger)System.Windows.Application.Current.Properties["WrapLogger"];
            EnableLog = _enableLogging;
            if (EnableLog)
            {
                logger.SetLoggingLevel(LogLevel.DEBUG);
                System.Windows.Application.Current.Properties["LogInformation"] = "--debug";
                Log.LogMessage(LogLevel.INFO, "{0} - Enabling Logging Completely : ", FullMethodName);

            }
            else
            {
                logger.SetLoggingLevel(LogLevel.ERROR);
                System.Windows.Application.Current.Properties["LogInformation"] = "--error";
                Log.LogMessage(LogLevel.ERROR, "{0} - Logging only Error Statements : ", FullMethodName);
            }
            // Raised only after the level is applied, so the dialog closes with the new setting
            // already active.
            if (RequestClose != null)
            {
                RequestClose(this, new EventArgs());
            }
            
        }
        #endregion
        #region FeaturePropertyChanger

        public event PropertyChangedEventHandler PropertyChanged;
       
        #endregion

        private void OnPropertyChanged(string propertyName)
        {
            // Copying to a local keeps a handler removed between the check and the call from
            // causing a null invocation.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

    }
}
