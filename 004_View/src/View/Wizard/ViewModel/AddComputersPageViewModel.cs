/*
 * Keeps the list of computers for the analysis wizard's add-computers page, stored in the
 * analyzer's shared ComputerItemsCollection so later steps read the same items. A default
 * collection view over that list tracks the current item, and its CurrentChanged handler updates
 * CurrentValueofList, which the modify and remove commands need before they can run. The include
 * checkbox adds or removes an entry for the local host. AddComputer replaces the list with the
 * outcome of a dialog. MoveToNextPage resets the discovery log folder and starts resource
 * discovery over the list, and CancelAndCleanup disconnects the remote connections the items hold.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using Resources;
using View.Dialogs.Pages;
using View.Structures;
using View.Wizard.Command;
using View.Wizard.ViewModel;
using WrapLogger;
using System.IO;
using System.Security.Principal;
using System.Net;

namespace View.Wizard.ViewModel
{
    class AddComputersPageViewModel : WizardPageViewModelBase
    {
        #region private member
        /// <summary>
        /// Owner of the shared data; every read or write of ComputerItems goes through its
        /// AllInformation.
        /// </summary>
        private AnalyzerAlgorithm _dedupcollector;
        /// <summary>
        /// Default view of the shared collection; WPF returns this same view to other bindings on
        /// that collection instance.
        /// </summary>
        private ICollectionView _computerlistView;
        private ComputerDetails_Item _currentvalueoflist;
        #endregion

        #region Constructor
        public AddComputersPageViewModel(AnalyzerAlgorithm d)
        {
            HideLeftPanel = false;
            HidePageNumber = false;
            HideToolPanel = true; 
            HideHomeButton = false;
            HideBackButton = true;
            HideSettingsButton = true;
            HidePageNumber = false;
            _dedupcollector = d;
            // Runs the setter's unchecked branch, so an entry for the local host already in the
            // shared list is removed and the checkbox starts cleared.
            IncludeCheckboxState = false;
            ContextID = Constants.ContextIDs.DA_AddServersPage;
            // The default view is tied to the collection instance read here.
            _computerlistView = CollectionViewSource.GetDefaultView(ComputerItems);
            _computerlistView.CurrentChanged += new EventHandler(this.ListofMachineItems_CurrentChanged);
        }
        #endregion

        #region Private Method 

        private void ListofMachineItems_CurrentChanged(Object sender,EventArgs e)
        {
            // CurrentItem is null when no item is current, which leaves the selection-dependent
            // commands unable to run.
            CurrentValueofList = (_computerlistView.CurrentItem as ComputerDetails_Item); 
        }
        #endregion

        #region Overriden properties and methods
        internal override int NextPageIndex()
        {
            return 1;
        }
        /// <summary>
        /// Every visit empties the shared computer list and clears the include-local checkbox.
        /// </summary>
        internal override void InitPage()
        {
            HideLeftPanel = false;
            ComputerItems.Clear();
            IncludeCheckboxState = false;

        }
        internal override bool IsBackButtonEnabled()
        {
            // Back is always disabled on this page.
            return false;
        }
        #endregion

        #region Public Properties
        public ObservableCollection<ComputerDetails_Item> ComputerItems
        {
            get
            {
                // No own storage: the list lives in the analyzer's AllInformation, so clearing or
                // adding here changes what every other user of that collection sees.
                return _dedupcollector.AllInformation.ComputerItemsCollection;
            }
            private set
            {
                _dedupcollector.AllInformation.ComputerItemsCollection = value;
            }
        }
        public ComputerDetails_Item CurrentValueofList
        {
            get
            {
                return _currentvalueoflist;
            }
            set
            {
                _currentvalueoflist = value;
                // Raising the notification lets bindings update; IsComputerSelected reads this
                // value directly for the command checks.
                OnPropertyChanged("CurrentValueofList");
            }
        }
        public override string DisplayName
        {
            get
            {
                return Strings.PageDisplayName_AddComputers;
            }
        }

        internal override bool IsNextPageValid()
        {
            // Next is allowed only once at least one computer is in the list; the local host entry
            // from the checkbox counts.
            return ComputerItems.Count > 0;
        }

        public override string PageHeader
        {
            get
            {
                return  Strings.PageHeader_AddComputer;
            }
        }       
        #endregion



        #region RelayCommand
        private RelayCommand _addcomputercommand;
        private RelayCommand _modifycredentialscommand;
        private RelayCommand _deletecomputercommand;
        #endregion

        #region Commands

        public ICommand AddComputerCommand
        {
            get
            {
                if (_addcomputercommand == null)
                {
                    _addcomputercommand = new RelayCommand(() => this.AddComputer());
                }
                return _addcomputercommand;
            }
        }
        public ICommand ModifyCredentialsCommand
        {
            get
            {
                if (_modifycredentialscommand == null)
                {
                    // The second delegate is the can-execute check, so modifying is offered only
                    // while a computer is selected; RemoveComputerCommand uses the same check.
                    _modifycredentialscommand = new RelayCommand(() => this.ModifyCredentials(), () => this.IsComputerSelected());
                }
                return _modifycredentialscommand;
            }
        }
        public ICommand RemoveComputerCommand
        {
            get
            {
                if (_deletecomputercommand == null)
                {
                    _deletecomputercommand = new RelayCommand(() => this.RemoveComputer(), () => this.IsComputerSelected());
                }
                return _deletecomputercommand;
            }
        }
        #endregion

        #region checkbox logic
        private bool _includecheckboxstate;
        public bool IncludeCheckboxState
        {
            get { return _includecheckboxstate; }
            set
            {
                _includecheckboxstate = value;
                if (_includecheckboxstate)
                {
                    // Matches the host name case-insensitively, so an existing entry spelled in
                    // any case counts as the local host and no duplicate is added.
                    IEnumerable<ComputerDetails_Item> comp = from computerItem in ComputerItems where computerItem.Name.Equals(Dns.GetHostName(), StringComparison.CurrentCultureIgnoreCase) select computerItem;
                    if ((comp == null) || (comp.Count()==0))
                    {
                        // The new entry uses the upper-cased host name, the current Windows
                        // account name, an empty string and true.
                        ComputerItems.Add(new ComputerDetails_Item(Dns.GetHostName().ToUpper(), WindowsIdentity.GetCurrent().Name, string.Empty, true));
                    }
                }
                else
                {
                    // Removes only the first entry whose name matches the host name, using the
                    // same case-insensitive comparison as the add branch.
                    foreach (ComputerDetails_Item item in ComputerItems)
                    {
                        if (item.Name.Equals(Dns.GetHostName(), StringComparison.CurrentCultureIgnoreCase))
                        {
                            ComputerItems.Remove(item);
                            // Stop after the first match: continuing the foreach after a removal
                            // would throw, because the enumerator rejects a collection changed
                            // during enumeration.
                            break;
                        }
                    }
                }
                // Raised in both branches, also when the value did not change.
                OnPropertyChanged("IncludeCheckboxState");
            }
        }
        #endregion
        #region Private Methods
        internal override bool MoveToNextPage()
        {
            string method = ToString() + "::MoveToNextPage";
            bool ret = true;
            Log.LogMessage(LogLevel.DEBUG, "{0} - Start : ", method);
            try
            {
                // Discovery is built over the live shared collection, not a copy.
                ResourceDiscovery rd = new ResourceDiscovery(ComputerItems);
                if (rd != null)
                {
                    // Deleting recursively and recreating leaves an empty log folder, so files
                    // from earlier runs are gone before discovery starts.
                    if (Directory.Exists(Constants.RESOURCE_DISCOVERY_LOGS_LOCAL_PATH))
                    {
                        Directory.Delete(Constants.RESOURCE_DISCOVERY_LOGS_LOCAL_PATH, true);
                    }
                    Directory.CreateDirectory(Constants.RESOURCE_DISCOVERY_LOGS_LOCAL_PATH);
                    rd.LaunchRD();
                }
            }
            catch (Exception e)
            {
                Log.LogMessage(LogLevel.ERROR, "{0} - Exception occured {1} ", method, e.Message);
                // Any failure, such as a locked file during the delete, makes the method return
                // false; if the folder could not be reset, discovery is not launched.
                ret = false;
            }
            Log.LogMessage(LogLevel.DEBUG, "{0} - End ",method);
            return ret;
        }
        #endregion
        #region Overridden Methods
        internal override void CancelAndCleanup()
        {
            string method = this.ToString() + "::CancelAndCleanup";
            Log.LogMessage(LogLevel.DEBUG, "{0} - Start : ", method);
            try
            {
                // Same collection as ComputerItems, read through the analyzer directly.
                foreach (ComputerDetails_Item comp in _dedupcollector.AllInformation.ComputerItemsCollection)
                {
                    if (comp.RemoteConnect != null)
                    {
                        // One connection that fails to close is logged, and the loop goes on with the rest.
                        try
                        {
                            comp.RemoteConnect.WrapDisconnect();
                            comp.RemoteConnect.WrapCleanup();
                        }
                        catch (Exception cleanupException)
                        {
                            Log.LogMessage(LogLevel.ERROR, "{0} - Exception occured for {1} : {2} ", method, comp.Name, cleanupException.Message);
                        }
                        // Cleared after the inner catch, so a connection that failed to close is
                        // still dropped and not tried again on a later call.
                        comp.RemoteConnect = null;
                    }
                }
            }
            catch (Exception e)
            {
                Log.LogMessage(LogLevel.ERROR, "{0} - Exception occured {1} ", method, e.Message);
            }
            Log.LogMessage(LogLevel.DEBUG, "{0} - Returned from  : CancelAndCleanup() ",method);
        }
       
        #endregion
        #region Private Interfaces
        private bool AddComputer()
        {
            string method = this.ToString() + "::AddComputer";
            try
            {
                // The dialog works on a copy of the list of references, so additions and removals
                // made in it reach the shared list only when the dialog returns true.
                List<ComputerDetails_Item> compItems = new List<ComputerDetails_Item>();
                foreach (ComputerDetails_Item comp in ComputerItems)
                {
                    compItems.Add(comp);
                }
                AddComputersDialog acd = new AddComputersDialog(compItems);
                bool? dialogResult = acd.ShowDialog();
                if (dialogResult == true)
                {
                    // Clears and re-adds in the copy's order; a false or null result leaves the
                    // list untouched.
                    ComputerItems.Clear();
                    foreach(ComputerDetails_Item comp in compItems)
                    {
                        ComputerItems.Add(comp);
                    }
                }
                // Runs whatever the dialog result, so the view redraws values the dialog may have
                // changed on the shared items.
                _computerlistView.Refresh();
            }
            catch (Exception e)
            {
                Log.LogMessage(LogLevel.ERROR, "{0} : exception - {1}", method, e.Message);
            }
            return true;
        }
        private bool ModifyCredentials()
        {
            string method = this.ToString() + "::ModifyCredentials";
            try
            {
                // comp and CurrentValueofList refer to the same item, so the dialog works on the
                // selected item itself.
                ComputerDetails_Item comp = CurrentValueofList;
                ModifyCredentialsDialog mc = new ModifyCredentialsDialog(comp);
                bool? dialogResult = mc.ShowDialog();
                if (dialogResult == true)
                {
                    CurrentValueofList.Username = comp.Username;
                    CurrentValueofList.Password = comp.Password;
                    CurrentValueofList.State = comp.State;
                }
                // Redraws the list so changed credentials or state show, whether or not the dialog
                // was accepted.
                _computerlistView.Refresh();
            }
            catch (Exception e)
            {
                Log.LogMessage(LogLevel.ERROR, "{0} : exception - {1}", method, e.Message);
            }
            return true;
        }
        /// <summary>
        /// Can-execute check for both the modify and the remove command.
        /// </summary>
        private bool IsComputerSelected()
        {
            if (CurrentValueofList == null)
            {
                return false;
            }
            return true;
        }
        private bool RemoveComputer()
        {
            // The local host entry is removed through the checkbox setter, so the checkbox
            // unchecks together with the removal; any other entry is removed directly. Removing
            // the current item can move the view's current item, which updates CurrentValueofList
            // through the CurrentChanged handler.
            if (CurrentValueofList.isLocalMachine)
            {
                IncludeCheckboxState = false;
            }
            else
            {
                ComputerItems.Remove(CurrentValueofList);
            }
            _computerlistView.Refresh();
            return true;
        }
        #endregion
    }
}
