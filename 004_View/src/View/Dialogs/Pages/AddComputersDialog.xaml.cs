/*
 * Dialog that takes one or more computer names separated by semicolons, plus one set of
 * credentials. Each new, reachable computer that accepts a remote connection is appended to the
 * list passed into the constructor. OK runs three gates in order (non-empty name, username check,
 * AddMachine) and closes with DialogResult true only when all three pass. AddMachine resolves,
 * pings, de-duplicates and connects each name in turn. It collects the names that failed each step
 * into strings that form one summary message. Items join the caller's list as soon as they pass,
 * not when the dialog closes.
 */
using Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;
using View.Structures;

namespace View.Dialogs.Pages
{
    /// <summary>
    /// Interaction logic for AddComputersDialog.xaml
    /// </summary>
    public partial class AddComputersDialog : Window
    {
        /// <summary>
        /// The caller's list, used both to detect duplicates and to receive new items.
        /// </summary>
        IList<ComputerDetails_Item> _ComputerDetails_ItemList;

        public AddComputersDialog(IList<ComputerDetails_Item> cd_item)
        {
            InitializeComponent();
            _ComputerDetails_ItemList = cd_item;
        }
        private void okbutton_Click(object sender, RoutedEventArgs e)
        {
            string name = MachineNametextBox.Text;
            if (string.IsNullOrEmpty(name))
            {
                MessageBox.Show(Strings.TEXT_ComputerNameEmpty, Strings.WizardBEPTDialog_Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            if (FeildValidation() == false)
                return;

            if (AddMachine() == false)
                return;


            this.DialogResult = true;
            this.Close();
        }


        /// <summary>
        /// Opens the network browser modally and copies its MachineName into the text box, however
        /// the browser was closed.
        /// </summary>
        private void AddMachinebutton_Click(object sender, RoutedEventArgs e)
        {
            BrowseNetworkDialog dialog = new BrowseNetworkDialog();
            dialog.ShowDialog();

            MachineNametextBox.Text = dialog.MachineName;

        }

        /// <summary>
        /// Ping the hostname and check whether the machine is reachable
        /// </summary>
        /// <param name="machineName">machine name</param>
        /// <returns>returns a flag indicating machine is reachable or not</returns>
        private bool IsMachineReachable(string machineName)
        {
            string cFunc = this.ToString() + "::IsMachineReachable";
            bool returnFlag = false;
            if (string.IsNullOrEmpty(machineName))
            {
                View.Log.LogMessage(WrapLogger.LogLevel.WARNING, "{0} - invalid machine name {1}", cFunc, machineName);
                return returnFlag;
            }

            // Ping.Send uses its default timeout. Any status other than Success yields false, as
            // does an exception such as one for an unknown host.
            System.Net.NetworkInformation.Ping ping = new System.Net.NetworkInformation.Ping();
            try
            {
                PingReply objReply = ping.Send(machineName);
                if (objReply.Status == IPStatus.Success)
                {
                    returnFlag = true;
                    View.Log.LogMessage(WrapLogger.LogLevel.DEBUG, "{0} - Pinging the hostname for {1} ", cFunc, machineName);
                }
                else
                {
                    View.Log.LogMessage(WrapLogger.LogLevel.DEBUG, "{0} - Failed to Ping the hostname for {1} ", cFunc, machineName);
                }
            }
            catch (Exception ex)
            {
                View.Log.LogMessage(WrapLogger.LogLevel.WARNING, "{0} - Failed to ping the hostname for {1}:{2}", cFunc, machineName, ex.Message);
            }
            finally
            {
                ping.Dispose();
            }
            return returnFlag;
        }

        /// <summary>
        /// Add a machine to the machine collection
        /// </summary>
        /// <returns>returns a flag indicating machine was added or not</returns>
        private bool AddMachine()
        {
            string cFunc = this.ToString() + "::AddMachine";
            bool returnflag = false;

            // These strings collect, per failure kind, the names already listed, the names that
            // failed to connect, and the names that didn't answer a ping. display marks that a
            // message box is needed.
            string alreadyAddedForScan = string.Empty;
            string Invalid = string.Empty;
            string UnableToResolveIP = string.Empty;
            bool display = false;

            bool localMachine = false;
            uint totalNodesAdded = 0;
            string information = string.Empty;

            if (string.IsNullOrEmpty(MachineNametextBox.Text))
            {
                display = true;
                information = Strings.TEXT_ComputerNameEmpty;
            }
            else
            {

                // The whole text is trimmed here and each piece again below; empty pieces, as in
                // "a;;b", are skipped.
                string[] machineNames = MachineNametextBox.Text.Trim().Split(';');

                for (int i = 0; i < machineNames.Count(); i++)
                {
                    string _serverName = machineNames[i].Trim();


                    if (string.IsNullOrEmpty(_serverName))
                        continue;

                    string resolvedName = string.Empty;

                    // When no name comes back, the failure is logged, but the entry still goes
                    // through the duplicate check and connection attempt under the text as typed.
                    HelperClass.ResolveToName(_serverName, out resolvedName, out localMachine);
                    if (string.IsNullOrEmpty(resolvedName))
                    {
                        display = true;
                        View.Log.LogMessage(WrapLogger.LogLevel.ERROR, "{0} - Failed to resolve hostname for - {1}", cFunc, _serverName);
                    }
                    else
                    {
                        _serverName = resolvedName;

                        View.Log.LogMessage(WrapLogger.LogLevel.DEBUG, "{0} - Resolving the hostname for {1} ", cFunc, _serverName);

                        // Once any name fails the ping, UnableToResolveIP stays non-empty for the
                        // rest of the loop, so later names that connect are still not added.
                        if (IsMachineReachable(_serverName) == false)
                        {
                            display = true;
                            if (string.IsNullOrEmpty(UnableToResolveIP))
                                UnableToResolveIP = _serverName;
                            else
                                UnableToResolveIP += " , " + _serverName;
                        }
                    }

                    View.Log.LogMessage(WrapLogger.LogLevel.DEBUG, "{0} - setting up the username and password for machine {1}", cFunc, _serverName);

                    // The same username and password from the dialog are used for every name in
                    // the input.
                    string username;
                    string password;
                    username = usernametextbox.Text;
                    password = passwordbox.Password;

                    bool alreadyPresent = false;
                    try
                    {
                        bool alreadyAdded = false;

                        string hostname = _serverName;
                        // The comparison ignores case under the current culture, and items are
                        // stored upper-cased below, so "srv1" matches a stored "SRV1". Each new
                        // item is appended before the next name is checked, so "srv1;SRV1" adds
                        // one item and reports the second as already added.
                        List<string> _MachineCol = (from mname in _ComputerDetails_ItemList
                                                    where mname.Name.Equals(hostname, StringComparison.CurrentCultureIgnoreCase)
                                                    select mname.Name).ToList();

                        if (_MachineCol.Count > 0)
                        {
                            display = true;
                            alreadyAdded = true;
                        }

                        if (alreadyAdded)
                        {
                            alreadyPresent = true;
                        }

                    }
                    catch (Exception ex)
                    {
                        View.Log.LogMessage(WrapLogger.LogLevel.ERROR, "{0} - Error occured while checking if machine {1} already exits. Error trace {2}", cFunc, _serverName, ex.Message);
                    }

                    if (alreadyPresent)
                    {
                        if (string.IsNullOrEmpty(alreadyAddedForScan))
                            alreadyAddedForScan = _serverName;
                        else
                            alreadyAddedForScan = alreadyAddedForScan + "," + _serverName;
                        continue;
                    }

                    ComputerDetails_Item cd_item = new ComputerDetails_Item(_serverName.ToUpper(), username, password, localMachine);

                    cd_item.isLocalMachine = localMachine;

                    long returncode = 0;
                    // A local machine gets no remote connection, so returncode stays 0 and it
                    // counts as authenticated without any credential check.
                    if (cd_item.RemoteConnect == null && localMachine == false)
                    {
                        // The log level handed to the remote wrapper is read as a string from the
                        // application properties.
                        string logLevel = (string)Application.Current.Properties["LogInformation"];
                        cd_item.RemoteConnect = new WrapDLL.WrapRemoteMachine(cd_item.Name, cd_item.Username, cd_item.Password, logLevel);
                        returncode = cd_item.RemoteConnect.WrapConnect();
                    }


                    //returncode is 0 means we are able to authenitcate successfully
                    if (returncode == 0)
                    {
                        // add it to the collection only while no machine was found unreachable
                        if (string.IsNullOrEmpty(UnableToResolveIP))
                        {
                            // For input "a;b;c" where only b fails the ping, a is added. b and c
                            // may still connect, but they are dropped and disconnected because
                            // UnableToResolveIP already holds b.
                            cd_item.State = MACHINE_STATE.VALID;
                            totalNodesAdded++;
                            _ComputerDetails_ItemList.Add(cd_item);
                        }
                        else if (cd_item.RemoteConnect != null)
                        {
                            // The item is dropped, so its connection is released here.
                            cd_item.RemoteConnect.WrapDisconnect();
                            cd_item.RemoteConnect.WrapCleanup();
                        }
                    }
                    else
                    {
                        display = true;
                        // The state and remark are set only on this item, which never joins the
                        // list, so the failure reaches the user only through the Invalid names.
                        cd_item.State = MACHINE_STATE.INVALID_CREDENTIAL;
                        cd_item.StateRemark = Strings.Error_InvalidCredentials;

                        if (string.IsNullOrEmpty(Invalid))
                            Invalid = cd_item.Name;
                        else
                            Invalid += " , " + cd_item.Name;


                        View.Log.LogMessage(WrapLogger.LogLevel.ERROR, "{0} - Failed to connect to remote machine - {1} with error code : {2}", cFunc, cd_item.Name, returncode);

                        if (cd_item.RemoteConnect != null)
                        {
                            cd_item.RemoteConnect.WrapDisconnect();
                            cd_item.RemoteConnect.WrapCleanup();
                        }

                    }
                }
            }

            // The message is built in a fixed order: already listed, failed credentials,
            // unreachable, then the added count. Each part appends directly to the one before it.
            string display_information = string.Empty;

            if (display)
            {
                // build the information only when none was set before
                if (string.IsNullOrEmpty(information))
                {
                    // we already have some items in the list
                    if (string.IsNullOrEmpty(alreadyAddedForScan) == false)
                    {
                        returnflag = false;
                        information = Strings.TEXT_AlreadyAddedForScan + alreadyAddedForScan;
                    }

                    // These messages are concatenated, the unreachable message included.
                    if (string.IsNullOrEmpty(Invalid) == false)
                    {
                        returnflag = false;
                        information = information + Strings.TEXT_CanNotValidate + Invalid;
                    }

                    // how about ip addresses we cannot resolve
                    if (string.IsNullOrEmpty(UnableToResolveIP) == false)
                    {
                        returnflag = false;
                        information = information + Strings.TEXT_UnableToResolveIP + UnableToResolveIP;
                    }

                    // Adding at least one machine makes the result true even when other names
                    // failed, so OK closes the dialog after the message. Only when none was added
                    // does the dialog stay open.
                    if (totalNodesAdded > 0)
                    {
                        information = information + " " + totalNodesAdded + " " + Strings.TEXT_AddedForScan;
                        returnflag = true;
                    }


                    display_information = information;
                }

                View.Log.LogMessage(WrapLogger.LogLevel.DEBUG, "{0} -- {1}", cFunc, display_information);

                string message = display_information;
                MessageBox.Show(message, Strings.WizardBEPTDialog_Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
            else
            {
                // we should be returning True since no errors
                returnflag = true;
            }


            return returnflag;
        }
        private bool FeildValidation()
        {
            // Rejects a username that equals the placeholder text (ignoring case) or is empty,
            // showing the message for whichever check fails first. The password isn't checked.
            bool retflag = true;

            if ((usernametextbox.Text).Equals(Strings.TEXT_ModifyCredentials, StringComparison.CurrentCultureIgnoreCase))
            {
                MessageBox.Show(Strings.TEXT_EnterUserName, Strings.WizardBEPTDialog_Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                retflag = false;
            }
            else if (string.IsNullOrEmpty(usernametextbox.Text))
            {
                MessageBox.Show(Strings.TEXT_UserNameEmpty, Strings.WizardBEPTDialog_Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                retflag = false;
            }

            return retflag;
        }
    }
}
