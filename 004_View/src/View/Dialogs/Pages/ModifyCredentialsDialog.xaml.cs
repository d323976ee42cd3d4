/*
 * Lets the user change the username and password stored on a computer item, checking them first by
 * opening a trial remote connection. The OK handler calls ValidateCredentials, which opens that
 * connection on a separate item object and always releases it afterwards. When the check fails,
 * the caller's item is marked as having invalid credentials and the window stays open. When it
 * passes, the new credentials are copied onto the item, it is marked valid, and the dialog closes
 * with DialogResult true.
 */
using System;
using System.Windows;
using WrapDLL;
using View.Structures;
using Resources;
using WrapLogger;

namespace View.Dialogs.Pages
{
    /// <summary>
    /// Interaction logic for ModifyCredentialsDialog.xaml
    /// </summary>
    public partial class ModifyCredentialsDialog : Window
    {
        /// <summary>
        /// The caller's item, edited in place, so both the failure state and the accepted
        /// credentials reach the caller through it.
        /// </summary>
        ComputerDetails_Item _modifycred_details;

        public ModifyCredentialsDialog(ComputerDetails_Item cd)  
        {
            InitializeComponent();

            _modifycred_details = cd;

            // Only the username is filled in; the password box starts empty and must be typed
            // again.
            textboxusername.Text = _modifycred_details.Username;           
        }

        private void okbutton_Click(object sender, RoutedEventArgs e)
        {
            //validate the username and password
            if (!ValidateCredentials())
            {
                // DialogResult is not set here, so the window stays open and the user can retry.
                _modifycred_details.State = MACHINE_STATE.INVALID_CREDENTIAL;
                _modifycred_details.StateRemark = Strings.Error_InvalidCredentials;
                return;
            }

            // Credentials are copied only after the trial connection succeeded.
            _modifycred_details.Username = textboxusername.Text;
            _modifycred_details.Password = passwordbox.Password;
            _modifycred_details.State = MACHINE_STATE.VALID;
            _modifycred_details.StateRemark = string.Empty;

            DialogResult = true;
            Close();
        }

        private bool ValidateCredentials()
        {
            bool IsValid = true;
            string strMethodName = this.ToString() + "::ValidateCredentials";

            string strUserName = textboxusername.Text;

            // Check if user name is empty
            if (strUserName.Equals(Strings.TEXT_ModifyCredentials, StringComparison.CurrentCultureIgnoreCase))
            {
                MessageBox.Show(Strings.TEXT_EnterUserName, Strings.WizardBEPTDialog_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                IsValid = false;
            }
            else if (String.IsNullOrEmpty(strUserName))
            {
                MessageBox.Show(Strings.TEXT_UserNameEmpty, Strings.WizardBEPTDialog_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                IsValid = false;
            }
            else // validate credentials by creating a remotemachine connection
            {
                string strPassword = passwordbox.Password;

                // Validate the remote machine credentials
                ComputerDetails_Item cd = new ComputerDetails_Item(_modifycred_details.Name.ToUpper(), strUserName, strPassword, false);

                if (cd.RemoteConnect == null)
                {
                    // The cast yields null if the "LogInformation" application property was never
                    // set.
                    String strLogInformation = (String)Application.Current.Properties["LogInformation"];
                    cd.RemoteConnect = new WrapRemoteMachine(cd.Name, cd.Username, cd.Password, strLogInformation);
                }

                // Zero means the connection succeeded; any other value is treated as an error code
                // and logged below.
                long result = cd.RemoteConnect.WrapConnect();

                // Error validating remote machine credentials
                if (result != 0)
                {
                    MessageBox.Show(Strings.TEXT_ValidationFailed, Strings.WizardBEPTDialog_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                    
                    Log.LogMessage(LogLevel.INFO, "{0} - Failed to connect to remote machine with error code : {1}", strMethodName, result);
                    IsValid = false;
                    cd.State = MACHINE_STATE.INVALID_CREDENTIAL;
                    cd.StateRemark = Strings.Error_Connection;

                    if (cd.RemoteConnect != null)
                    {
                        cd.RemoteConnect.WrapDisconnect();
                        cd.RemoteConnect.WrapCleanup();
                    }
                }
                else
                {
                    cd.State = MACHINE_STATE.VALID;
                    // The connection only validated the credentials, so it is released too.
                    cd.RemoteConnect.WrapDisconnect();
                    cd.RemoteConnect.WrapCleanup();
                }
            }
            return IsValid;
        }
    }
}
