/*
 * Drives the licence page, where Next stays blocked until AcceptEula is true. The licence text is
 * the eula.html file beside the executable, and a print command hands that file to the shell's
 * print verb. The page also exposes the telemetry switch, which reads and writes a static in
 * Constants, so the choice outlives the page.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using View.Wizard.Command;
using System.Windows;
using System.IO;
using WrapLogger;
using System.Diagnostics;
using Resources;
using System.Windows.Media;

namespace View.Wizard.ViewModel
{
    class DisplayEulaViewModel: WizardPageViewModelBase
    {
        private RelayCommand _printCommand;
        private bool _acceptEula;
        private string _eulaUrl;

        private WrapLogger.WrapLogger _logger;
       
        public DisplayEulaViewModel()
        {
            // Label that tags the log lines written by this constructor.
            string strContext = "EulaPageViewModel::EulaPageViewModel";

            try
            {                
                // default value of the agree to the EULA          
                _acceptEula = false;
                // The EULA lies beside the executable, whatever the working directory.
                _eulaUrl = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "eula.html");
                HideCancelButton = false;
                HideNextButton = false;
                HideBackButton = true;
                HideHomeButton = true;
                HideSettingsButton = true;
                HideLeftPanel = true;
                HidePageNumber = true;
                HideToolPanel = true;
                ContextID = Constants.ContextIDs.BEPT_EulaPage;
            }
            catch (Exception exception)
            {
                Log.LogMessage(LogLevel.ERROR, " {0} - {1} ", strContext, exception.Message);
            }
            Log.LogMessage(LogLevel.DEBUG, " {0} - Ends ", strContext);
        }

        #region Public Properties
        /// <summary>
        /// Specifies whether the customer has agreed to the EULA
        /// </summary>
        public bool AcceptEula
        {
            get
            {
                return this._acceptEula;
            }
            set
            {
                this._acceptEula = value;
                this.OnPropertyChanged("AcceptEula");
            }
        }

        /// <summary>
        /// Raises no change notification, so a binding shows whatever the static flag holds when it
        /// is read.
        /// </summary>
        public bool TelemetryCheck
        {
            get
            {
                return Constants.REPORT_TELEMETRY;
            }
            set
            {
                Constants.REPORT_TELEMETRY = value;
            }
        }
        #endregion

        #region WizardPageViewModelBase Overrides
        
        internal override int NextPageIndex()
        {
            return 1;
        }

        public string EulaURL
        {
            get
            {
                return _eulaUrl;
            }
        }

        public override string DisplayName
        {
            get
            {
                return Resources.Strings.EulaDisplayName;
            }
        }

        public override string PageHeader
        {
            get
            {
                return Resources.Strings.PageHeader_License;
            }
        }

        /// <summary>
        /// Builds a new resource dictionary on every read, loading Images.xaml each time, and
        /// returns the DEDUPLICATION_32 entry, or null if that entry is not an ImageSource.
        /// </summary>
        public ImageSource HeaderImage
        {
            get
            {
                return new ResourceDictionary() { Source = new Uri("pack://application:,,,/Resources;component/Images.xaml") }["DEDUPLICATION_32"] as ImageSource;
            }
        }

        /// <summary>
        /// Next is allowed only once acceptance is ticked. Nothing else is checked.
        /// </summary>
        internal override bool IsNextPageValid()
        {
            return AcceptEula;
        }
        #endregion

        public ICommand PrintCommand
        {
            get
            {
                if (this._printCommand == null)
                {
                    // Created on the first read and reused afterwards. Its can-execute test always
                    // passes.
                    this._printCommand = new RelayCommand(
                        () => PrintPage(),
                        () => this.CanPrintPage);
                }
                return this._printCommand;
            }
        }
        #region Print Page
        /// <summary>
        /// Checks if we can print the EULA, in our case we always can print
        /// </summary>
        /// <returns>True if we can print</returns>
        private bool CanPrintPage
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// print the eula.html file
        /// </summary>
        private void PrintPage()
        {
            string strContext = "EulaPageViewModel::PrintPage";

            try
            {
                if (CanPrintPage)
                {                    
                    // Disposing the Process object releases only its handle, so the started print
                    // job keeps running.
                    using (Process printProcess = new Process())
                    {
                        // The print verb asks the shell to print the file with the handler
                        // registered for its type. A missing file or a missing handler makes Start
                        // throw, and the exception is caught and logged below.
                        printProcess.StartInfo = new ProcessStartInfo()
                        {
                            FileName = _eulaUrl,
                            Verb = "print",
                            LoadUserProfile = true,
                        };
                        // The print handler is not waited for, so the wizard stays responsive.
                        printProcess.Start();
                    }
                }
            }
            catch (Exception exception)
            {
                Log.LogMessage(LogLevel.ERROR, " {0} - {1} ", strContext, exception.Message);
               
            }
        }
        #endregion //PrintPage
    }
}
