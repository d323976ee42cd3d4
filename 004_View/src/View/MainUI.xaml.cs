using WrapLogger;
using System;
using System.Windows;
using Resources;
using System.Threading;
using System.Globalization;
using Telemetry;
using View.Wizard.ViewModel;

namespace View
{
    /// <summary>
    /// The Main UI class that allows us to add our XAML code.
    /// </summary>
    public partial class MainUI : Window
    {
        private readonly WizardViewModel _WizardViewModel;

        /// <summary>
        /// Held for the process lifetime and never released, so the named mutex stays in place
        /// until the process exits.
        /// </summary>
        Mutex mutex;

        /// <summary>
        /// Initializes a new instance of the <see cref="MainUI"/> class.
        /// </summary>
        public MainUI()
        {
            string methodname = this.ToString() + "::MainUI";

            try
            {
                // OpenExisting throws when no mutex of that name exists, so reaching the catch
                // block means this is the first instance.
                try
                {
                    mutex = Mutex.OpenExisting(Constants.BEPT_MUTEX_NAME);
                    MessageBox.Show(Constants.ERR_APP_SINGLE_INSTANCE, Constants.BEPT_APPNAME, MessageBoxButton.OK, MessageBoxImage.Hand);
                    Log.LogMessage(LogLevel.ERROR, Constants.ERR_APP_SINGLE_INSTANCE);
                    Log.LogMessage(LogLevel.INFO, "Exiting Application");
                    // Exit ends the process at once, so the window and view model are never
                    // created for a second instance.
                    Environment.Exit(0);
                }
                catch (Exception ex)
                {
                    Log.LogMessage(LogLevel.DEBUG, "{0} - Creating a new mutex...{1}", methodname, ex.Message);
                    // Passing true gives this instance initial ownership of the new named mutex.
                    // An instance that started at the same moment finds it already made, and
                    // exits.
                    bool createdNew;
                    mutex = new Mutex(true, Constants.BEPT_MUTEX_NAME, out createdNew);
                    if (!createdNew)
                    {
                        MessageBox.Show(Constants.ERR_APP_SINGLE_INSTANCE, Constants.BEPT_APPNAME, MessageBoxButton.OK, MessageBoxImage.Hand);
                        Environment.Exit(0);
                    }
                }

                InitializeComponent();

                CultureInfo currentInfo = Thread.CurrentThread.CurrentCulture;
                // A non en-US culture is only logged; startup carries on regardless.
                if (Thread.CurrentThread.CurrentCulture.IetfLanguageTag != "en-US")
                {
                    Log.LogMessage(LogLevel.WARNING, " {0} culture information found as {1}", methodname, currentInfo.EnglishName);
                }

                _WizardViewModel = new WizardViewModel();
                _WizardViewModel.RequestClose += OnViewModelRequestClose;
                DataContext = _WizardViewModel;
                // ShowDialog blocks inside the constructor until the wizard closes, so code after
                // construction runs only after that.
                ShowDialog();
            }
            catch (Exception ex)
            {
                Log.LogMessage(LogLevel.ERROR, "{0} - Exception occured : {1}", methodname, ex.Message);
            }
        }

        

        /// <summary>
        /// Called when [view model request close].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void OnViewModelRequestClose(object sender, System.EventArgs e)
        {
            // Setting DialogResult closes the modal window, which raises Closing again.
            this.DialogResult = false;
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The prompt shows only while cleanup is not done; once it is done, closing goes ahead
            // without asking.
            if (!_WizardViewModel.CleanupDone)
            {
                System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show(Strings.Text_ToolkitExitMsg1, Strings.WizardBEPTDialog_Title, System.Windows.Forms.MessageBoxButtons.YesNo);
                if (result == System.Windows.Forms.DialogResult.Yes)
                {
                    e.Cancel = false;
                    // This runs only after the user answers Yes.
                    _WizardViewModel.OnRequestClose();
                }
                else
                {
                    e.Cancel = true;
                }
            }

        }
    }
}
