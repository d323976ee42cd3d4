/*
 * Backs a wizard page where the user builds the list of machines to examine. The list lives in the
 * ComputerItemsCollection of a PerformanceDataModel passed to the constructor, so later pages and
 * cleanup work on the same list. A default collection view over that list tracks the selected row,
 * and its CurrentChanged event sets CurrentValueofList, which enables the modify and remove
 * commands. Adding goes through a dialog that works on a copy of the list, credentials go through
 * a second dialog on the selected item, and a checkbox adds or removes the local machine by host
 * name. Moving on requires at least one machine and creates a directory for output files.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using View.Dialogs.Pages;
using View.Structures;
using View.Wizard.Command;
using View.Wizard.ViewModel;

namespace View.Wizard.Performance
{
    /// <summary>
    /// This is the add computers page view model. Each wizard page should have a viewmodel that represents what
    /// can be done on the page. X in XViewModel identifies the page. Ex:  HelloPageViewModel
    /// represents the hello page, etc.
    /// </summary>
    internal class AddComputersPageViewModel : WizardPageViewModelBase
    {
        /// <summary>
        /// Reads and writes straight through to the shared data model, so it can only be used once
        /// _performanceData is set.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<ComputerDetails_Item> ComputerItems
        {
            get { return _performanceData.ComputerItemsCollection; }
            private set { _performanceData.ComputerItemsCollection = value; }
        }
        private PerformanceDataModel _performanceData;
        /// <summary>
        /// Default view of ComputerItems, used to follow the selected row and refreshed after each
        /// change to the list.
        /// </summary>
        ICollectionView _computerlistView;
        ComputerDetails_Item _currentvalueoflist;

        /// <summary>
        /// Null when no row is selected; the Modify and Remove commands check this through
        /// IsComputerSelected, so they stay disabled until a row is chosen.
        /// </summary>
        public ComputerDetails_Item CurrentValueofList
        {
            get { return _currentvalueoflist; }
            set 
            {
                _currentvalueoflist = value;
                OnPropertyChanged("CurrentValueofList");
            }
        }
        #region "CommandMapping"

        private RelayCommand _addcomputercommand;
        public ICommand AddComputerCommand
        {
            get
            {
                // Created on first read and cached, so every binding gets the same command
                // instance; the other two commands follow the same pattern.
                if (_addcomputercommand == null)
                {
                    _addcomputercommand = new RelayCommand(() => AddComputer());
                }
                return _addcomputercommand;
            }
        }

        private RelayCommand _modifycredentialscommand;
        public ICommand ModifyCredentialsCommand
        {
            get
            {
                if (_modifycredentialscommand == null)
                {
                    // Can execute only while a row is selected.
                    _modifycredentialscommand = new RelayCommand(() => ModifyCredentials(), () => IsComputerSelected());
                }
                return _modifycredentialscommand;
            }
        }

        private RelayCommand _deletecomputercommand;
        public ICommand RemoveComputerCommand
        {
            get
            {
                if (_deletecomputercommand == null)
                {
                    _deletecomputercommand =
                        new RelayCommand(
                        () => RemoveComputer(),
                        () => IsComputerSelected());
                }
                return _deletecomputercommand;
            }
        }
        #endregion
        #region"Commandhandler"

        /// <summary>
        /// This method is for loading the AddComputersDialog Page
        /// </summary>
        /// <returns></returns>
        private bool AddComputer()
        {
            string strWrap = this.ToString() + "::AddComputer";

            try
            {
                // The dialog is given a separate list, so if it is cancelled or closed,
                // ComputerItems keeps its old contents.
                IList<ComputerDetails_Item> computerItemsTemp = new List<ComputerDetails_Item>();
                foreach (ComputerDetails_Item computeritem in ComputerItems)
                {
                    computerItemsTemp.Add(computeritem);
                }
                AddComputersDialog dialog = new AddComputersDialog(computerItemsTemp);
                bool? result = dialog.ShowDialog();
                // ShowDialog returns a nullable bool, and only a true result replaces the list.
                if (result.HasValue && result.Value == true)
                {
                    // Clear elements of ComputerItems observable Collection to add everything in computerItemsTemp 
                    // since this temparory computerItem property keeps track of what was alreay added from  previous dialog too.
                    ComputerItems.Clear();
                    foreach (ComputerDetails_Item computeritem in computerItemsTemp)
                    {
                        ComputerItems.Add(computeritem);
                    }
                }
                // Refreshed whether or not the dialog was accepted.
                _computerlistView.Refresh();
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed; the method returns true either way, as the
                // other handlers do.
                Log.LogMessage(WrapLogger.LogLevel.ERROR, "{0} - Exception {1}", strWrap, ex.Message);
            }
            return true;

        }
        /// <summary>
        /// ModifyCredentials
        /// </summary>
        private bool ModifyCredentials()
        {
            string strWrap = this.ToString() + "::ModifyCredentials";
            try
            {
                ComputerDetails_Item currentValue = CurrentValueofList;

                // The dialog receives the selected object itself rather than a copy.
                ModifyCredentialsDialog dialog = new ModifyCredentialsDialog(currentValue);

                bool? result = dialog.ShowDialog();

                if (result.HasValue && result.Value == true)
                {
                    CurrentValueofList.Username = currentValue.Username;
                    CurrentValueofList.Password = currentValue.Password;
                    CurrentValueofList.State = currentValue.State;
                }
                _computerlistView.Refresh();
            }
            catch (Exception ex)
            {
                Log.LogMessage(WrapLogger.LogLevel.ERROR, "{0} - Exception {1}", strWrap, ex.Message);
            }
            return true;
        }
        private bool IsComputerSelected()
        {
            if (CurrentValueofList == null)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// RemoveComputer
        /// </summary>
        private bool RemoveComputer()
        {
            // The local-machine row is not removed directly: clearing the checkbox removes it
            // through the IncludeCheckboxState setter and keeps the checkbox in step. Any other
            // row is removed from the shared list.
            if (CurrentValueofList.isLocalMachine)
                IncludeCheckboxState = false;
            else
                ComputerItems.Remove(CurrentValueofList);
            _computerlistView.Refresh();
            return true;
        }


        #endregion

        #region "Properties"
        private bool _includecheckboxstate;
        public bool IncludeCheckboxState
        {
            get { return _includecheckboxstate; }
            set
            {
                _includecheckboxstate = value;
                if (_includecheckboxstate == true)
                {
                    // Matching is by host name, ignoring case. For example, with the host name
                    // "pc01" and an existing row named "PC01", nothing is added, so the local
                    // machine is not listed twice.
                    IEnumerable<ComputerDetails_Item> hostFind = this.ComputerItems.Where<ComputerDetails_Item>(computerItem => computerItem.Name.Equals(System.Net.Dns.GetHostName(), StringComparison.CurrentCultureIgnoreCase));
                    if (hostFind == null || hostFind.Count() == 0)
                    {
                        // The new row uses the upper-cased host name, the current Windows account
                        // name, an empty string as the third argument and true as the last.
                        ComputerDetails_Item currentMachineEntry = new ComputerDetails_Item(System.Net.Dns.GetHostName().ToUpper(), System.Security.Principal.WindowsIdentity.GetCurrent().Name, string.Empty, true);
                        ComputerItems.Add(currentMachineEntry);
                    }
                }
                else
                {
                    // Removes only the first row whose name matches the host name. The break ends
                    // the loop right after Remove, because continuing a foreach over a collection
                    // that has just changed would throw.
                    foreach (ComputerDetails_Item computerItem in ComputerItems)
                    {
                        if (computerItem.Name.Equals(System.Net.Dns.GetHostName(), StringComparison.CurrentCultureIgnoreCase))
                        {
                            ComputerItems.Remove(computerItem);
                            break;
                        }
                    }
                }
                // Raised after the list has changed, so bindings see the checkbox and the list
                // agree.
                OnPropertyChanged("IncludeCheckboxState");
            }
        }
        public override string DisplayName
        {
            get { return Resources.Strings.PageDisplayName_AddComputers; }

        }

        internal override int NextPageIndex()
        {
            return 1;
        }
        internal override bool IsNextPageValid()
        {
            // Next is allowed only when at least one machine is in the list.
            if (ComputerItems.Count > 0)
                return true;
            return false;
        }
        internal override void InitPage()
        {
            this.HideLeftPanel = false;
            // Entering the page empties the shared list, so machines from an earlier pass are
            // dropped, and clears the include-local checkbox with it.
            ComputerItems.Clear();
            IncludeCheckboxState = false;
        }
        public override string PageHeader
        {
            get
            {
                return Resources.Strings.PageHeader_PF_AddComputer;
            }
        }
        internal override bool MoveToNextPage()
        {
            string className = this.ToString();
            string methodName = "MoveToNextPage";

            string strWrap = className + "::" + methodName;
            bool success = true;

            Log.LogMessage(WrapLogger.LogLevel.DEBUG, "{0} - Start : ", strWrap);

            try
            {
                string strDir = Constants.PERF_XML_DIR_PATH;
                // CreateDirectory also makes any missing parent folders and does nothing if the
                // folder already exists. A failure here is logged and returns false.
                System.IO.Directory.CreateDirectory(Constants.PERF_XML_DIR_PATH);

            }
            catch (Exception ex)
            {
                Log.LogMessage(WrapLogger.LogLevel.ERROR, "{0} - Exception occured {1} ", strWrap, ex.Message);
                success = false;
            }
            Log.LogMessage(WrapLogger.LogLevel.DEBUG, "{0} - End ", strWrap);
            return success;

        }
        #endregion
        #region "CONSTRUCTOR"
        public AddComputersPageViewModel(PerformanceDataModel performanceData)
        {
            HideLeftPanel = false;
            HidePageNumber = false;
            HideToolPanel = true;
            HideHomeButton = false;
            HideSettingsButton = true;
            HideBackButton = true;
            HidePageNumber = false;
            // Set Parameter
            _performanceData = performanceData;
            // Must run after _performanceData is set, because the setter reads ComputerItems
            // through the data model. With false, it removes a local-machine row if the shared
            // list already holds one.
            IncludeCheckboxState = false;
            this.ContextID = Constants.ContextIDs.PA_AddServersPage;
            // GetDefaultView returns the view shared by every WPF binding to this collection, so
            // selecting a row in the list control moves CurrentItem here.
            _computerlistView = CollectionViewSource.GetDefaultView(this.ComputerItems);
            _computerlistView.CurrentChanged += new EventHandler(ListofMachineItems_CurrentChanged);
        }

        void ListofMachineItems_CurrentChanged(object sender, EventArgs e)
        {
            // The as cast yields null when nothing is current, which disables the commands that
            // need a selection.
            CurrentValueofList = _computerlistView.CurrentItem as ComputerDetails_Item;
          
        }
        #endregion
        /// <summary>
        /// Each open remote session is disconnected, then cleaned up, then dropped so it is not
        /// closed twice. A session that fails to close is logged and the loop goes on.
        /// </summary>
        internal override void CancelAndCleanup()
        {
            string className = this.ToString();
            string methodName = "CancelAndCleanup";

            string strWrap = className + "::" + methodName;
            Log.LogMessage(WrapLogger.LogLevel.DEBUG, "{0} - Start : ", strWrap);
            try
            {
                // Walks the shared data model's list, the same list shown on this page.
                foreach (ComputerDetails_Item item in _performanceData.ComputerItemsCollection)
                {
                    if (item.RemoteConnect != null)
                    {
                        // One connection that fails to close is logged, and the loop goes on with the rest.
                        try
                        {
                            item.RemoteConnect.WrapDisconnect();
                            item.RemoteConnect.WrapCleanup();
                        }
                        catch (Exception cleanupException)
                        {
                            Log.LogMessage(WrapLogger.LogLevel.ERROR, "{0} - Exception occured for {1} : {2} ", strWrap, item.Name, cleanupException.Message);
                        }
                        item.RemoteConnect = null;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.LogMessage(WrapLogger.LogLevel.ERROR, "{0} - Exception occured {1} ", strWrap, ex.Message);
            }
            Log.LogMessage(WrapLogger.LogLevel.DEBUG, "{0} - Returned from  : CancelAndCleanup() ", strWrap);
        }
        /// <summary>
        /// Back is always disabled on this page, matching the HideBackButton setting in the
        /// constructor.
        /// </summary>
        internal override bool IsBackButtonEnabled()
        {
            return false;
        }
    }
    
}
