/*
 * Backs the wizard page where the user builds the list of computers for the capacity run. The list
 * lives in the shared CapacityDataModel, so later pages see the same items. A default collection
 * view over it feeds the selected row into CurrentValueofList, and that selection enables the
 * modify and remove commands. Adding goes through a dialog that works on a separate list, and the
 * include-local checkbox adds or removes an entry for this host. Moving on recreates the log
 * folder and launches resource discovery over the list, while cancelling disconnects and cleans up
 * the remote connection held by each item.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using View.Structures;
using View.Wizard.Command;
using View.Wizard.ViewModel;
using WrapLogger;
using System.ServiceProcess;
using System.Management;
using System.DirectoryServices;
using System.Windows.Input;
using System.Security.Principal;
using System.Net;

namespace View.Wizard.Capacity
{
    class AddComputersPageViewModel : WizardPageViewModelBase
    {
        /// <summary>
        /// Supplied by the caller and shared with other pages. The constructor must set it before
        /// anything reads ComputerItems.
        /// </summary>
        private CapacityDataModel _capacityData;
        /// <summary>
        /// Default view of the computer collection. Its CurrentChanged event is what keeps
        /// CurrentValueofList up to date.
        /// </summary>
        private ICollectionView _computerlistView;
        private ComputerDetails_Item _currentvalueoflist;
        private RelayCommand _addcomputercommand;
        private RelayCommand _modifycredentialscommand;
        private RelayCommand _deletecomputercommand;
        private bool _includecheckboxstate;

        internal override int NextPageIndex()
        {
            return 1;
        }

        internal override void InitPage()
        {
            HideLeftPanel = false;
            // Every time the page is entered, the computers already listed are dropped, and the
            // include-local checkbox is cleared with them.
            ComputerItems.Clear();
            IncludeCheckboxState = false;
        }

        internal override bool IsBackButtonEnabled()
        {
            return false;
        }

        /// <summary>
        /// Reads and writes straight through to the shared data model, so clearing or adding here
        /// changes what every other page sees.
        /// </summary>
        public ObservableCollection<ComputerDetails_Item> ComputerItems
        {
            get
            {
                return _capacityData.ComputerItemsCollection;
            }
            private set
            {
                _capacityData.ComputerItemsCollection = value;
            }
        }
        public ComputerDetails_Item CurrentValueofList
        { 
            get
            {
                return this._currentvalueoflist;
            }
            set
            {
                this._currentvalueoflist = value;
                this.OnPropertyChanged("CurrentValueofList");
            }
        }

        /// <summary>
        /// Setting true adds an entry for this host, named in upper case with the current Windows
        /// account name, unless a case-insensitive name match already exists. Setting false removes
        /// the first entry whose name matches the host. The change is raised even when the value
        /// did not change.
        /// </summary>
        public bool IncludeCheckboxState
        {
            get
            {
                return _includecheckboxstate;
            }
            set
            {
                _includecheckboxstate = value;
                if (_includecheckboxstate)
                {
                    var locallistofitems = from computerItem in ComputerItems
                                           where computerItem.Name.Equals(Dns.GetHostName(), StringComparison.CurrentCultureIgnoreCase)
                                           select computerItem;

                    // The query is never null, and Count runs it against the list, so zero means
                    // the host is absent.
                    if (locallistofitems == null || locallistofitems.Count() == 0)
                    {
                        ComputerItems.Add(new ComputerDetails_Item(Dns.GetHostName().ToUpper(),
                                                                   WindowsIdentity.GetCurrent().Name,
                                                                   string.Empty,
                                                                   true));
                    }
                }
                else
                {
                    foreach (ComputerDetails_Item computerItem in ComputerItems)
                    {
                        if (computerItem.Name.Equals(Dns.GetHostName(), StringComparison.CurrentCultureIgnoreCase))
                        {
                            ComputerItems.Remove(computerItem);
                            // Leaving the loop straight after Remove is required, because
                            // enumerating the collection again after it has changed would throw.
                            break;
                        }
                    }
                }
                this.OnPropertyChanged("IncludeCheckboxState");
            }
        }

        public override string DisplayName
        {
            get { return Resources.Strings.PageDisplayName_AddComputers; }
        }

        internal override bool IsNextPageValid()
        {
            // Next is allowed as soon as one computer is listed. Credentials are not checked here.
            return (ComputerItems.Count > 0);
        }

        public override string PageHeader
        {
            get
            {
                return Resources.Strings.PageHeader_CR_AddComputer;
            }
        }

        /// <summary>
        /// Clean up and move from the current page view model to the target page view model.
        /// </summary>
        /// <returns>True if it succeeded in moving to the target page view model, False if failed</returns>
        internal override bool MoveToNextPage()
        {
            string strContext = this.ToString() + "::MoveToNextPage";
            bool success = true;

            Log.LogMessage(LogLevel.DEBUG, "{0} - Start : ", strContext);

            // Any exception from the folder work or the launch is logged and reported to the
            // caller as false.
            try
            {
                //Launch Resource Discovery
                ResourceDiscovery discovery = new ResourceDiscovery(ComputerItems);
                if (discovery != null)
                {
                    //Clean and generate new path.
                    if (Directory.Exists(Constants.RESOURCE_DISCOVERY_LOGS_LOCAL_PATH))
                    {
                        Directory.Delete(Constants.RESOURCE_DISCOVERY_LOGS_LOCAL_PATH, true);
                    }
                    Directory.CreateDirectory(Constants.RESOURCE_DISCOVERY_LOGS_LOCAL_PATH);
                    // The launch comes last, so a failure to prepare the folder means discovery
                    // never starts.
                    discovery.LaunchRD();
                }
            }
            catch (Exception exception)
            {
                Log.LogMessage(LogLevel.ERROR, "{0} - Exception occured {1} ", strContext, exception.Message);
                success = false;
            }
            
            Log.LogMessage(LogLevel.DEBUG, "{0} - End ", strContext);
            return success;
        }

        /// <summary>
        /// The data model is stored before IncludeCheckboxState is set, because that setter reads
        /// ComputerItems through the model. Setting it false here removes this host only if the
        /// shared list already holds it.
        /// </summary>
        public AddComputersPageViewModel(CapacityDataModel capacityData)
        {
            HideLeftPanel = false;
            HidePageNumber = false;
            HideToolPanel = true;
            HideHomeButton = false;
            HideSettingsButton = true;
            HideBackButton = true;
            HidePageNumber = false;

            _capacityData = capacityData;

            IncludeCheckboxState = false;
            ContextID = Constants.ContextIDs.CR_AddServersPage;

            _computerlistView = CollectionViewSource.GetDefaultView(ComputerItems);
            _computerlistView.CurrentChanged += new EventHandler(ListofMachineItems_CurrentChanged);
        }

        /// <summary>
        /// Keeps the selected computer in step with the list view
        /// </summary>
        private void ListofMachineItems_CurrentChanged(object sender, EventArgs e)
        {
            // A current item of another type, or no current item, leaves CurrentValueofList null,
            // which disables the modify and remove commands.
            CurrentValueofList = _computerlistView.CurrentItem as ComputerDetails_Item;
        }

        /// clean up the remote connections of all the computers
        internal override void CancelAndCleanup()
        {
            string strContext = this.ToString() + "::CancelAndCleanup";
            Log.LogMessage(LogLevel.DEBUG, "{0} - Start : ", strContext);

            try
            {
                // Clean up remote network objects
                foreach (ComputerDetails_Item computer in _capacityData.ComputerItemsCollection)
                {
                    if (computer.RemoteConnect != null)
                    {
                        // One connection that fails to close is logged, and the loop goes on with the rest.
                        try
                        {
                            computer.RemoteConnect.WrapDisconnect();
                            computer.RemoteConnect.WrapCleanup();
                        }
                        catch (Exception cleanupException)
                        {
                            Log.LogMessage(LogLevel.ERROR, "{0} - Exception occured for {1} : {2} ", strContext, computer.Name, cleanupException.Message);
                        }
                        computer.RemoteConnect = null;
                    }
                }
            }
            catch (Exception exception)
            {
                Log.LogMessage(LogLevel.ERROR, "{0} - Exception occured {1} ", strContext, exception.Message);
            }
            Log.LogMessage(LogLevel.DEBUG, "{0} - Returned from  : CancelAndCleanup() ", strContext);
        }

        public ICommand AddComputerCommand
        {
            get
            {
                // Created on the first read and reused afterwards, so bindings keep one instance.
                // It has no can-execute test, so adding is always enabled.
                if (this._addcomputercommand == null)
                {
                    this._addcomputercommand = new RelayCommand(
                    () => AddComputer());
                }
                return this._addcomputercommand;
            }
        }

        public ICommand ModifyCredentialsCommand
        {
            get
            {
                if (this._modifycredentialscommand == null)
                {
                    // Enabled only while a computer is selected. RemoveComputerCommand uses the
                    // same test.
                    this._modifycredentialscommand = new RelayCommand(
                        () => ModifyCredentials(),() => this.IsComputerSelected());
                }
                return this._modifycredentialscommand;
            }
        }

        public ICommand RemoveComputerCommand
        {
            get
            {
                if (this._deletecomputercommand == null)
                {
                    this._deletecomputercommand = new RelayCommand(
                        () => RemoveComputer(), () => this.IsComputerSelected());
                }
                return this._deletecomputercommand;
            }
        }

        /// <summary>
        /// Adds a new computer to list of items
        /// </summary>
        private bool AddComputer()
        {
            string strContext = this.ToString() + "::AddComputer";

            try
            {
                // The dialog gets a separate list holding the same items, so its additions and
                // removals reach ComputerItems only when the user confirms.
                IList<ComputerDetails_Item> localitem = new List<ComputerDetails_Item>();                
                foreach (ComputerDetails_Item item in this.ComputerItems)
                {
                    localitem.Add(item);
                }
                Dialogs.Pages.AddComputersDialog addComputerDialog = new Dialogs.Pages.AddComputersDialog(localitem);
                bool? result = addComputerDialog.ShowDialog();
                // ShowDialog returns false or null when the dialog is dismissed, so only true
                // replaces the list. The list is rebuilt in the order of the dialog's list.
                if (result == true)
                {
                    ComputerItems.Clear();
                    foreach (ComputerDetails_Item item in localitem)
                    {
                        ComputerItems.Add(item);
                    }
                }
                _computerlistView.Refresh();
            }
            catch (Exception exception)
            {
                Log.LogMessage(LogLevel.ERROR, "{0} - Exception occurred {1} ", strContext, exception.Message);
            }
            // Returns true even after an error, so callers cannot learn the outcome from the
            // result.
            return true;
        }

        /// <summary>
        /// Modifies the selected computer with new credentials
        /// </summary>
        private bool ModifyCredentials()
        {
            string strContext = this.ToString() + "::ModifyCredentials";
            try
            {
                // The dialog receives the selected entry itself.
                ComputerDetails_Item item = CurrentValueofList;
                Dialogs.Pages.ModifyCredentialsDialog modifyCredentials = new Dialogs.Pages.ModifyCredentialsDialog(item);
                bool? result = modifyCredentials.ShowDialog();
                if (result == true)
                {
                    CurrentValueofList.Username = item.Username;
                    CurrentValueofList.Password = item.Password;
                    CurrentValueofList.State = item.State;
                }
                // Refresh rebuilds the view so the rows show any values the dialog changed.
                _computerlistView.Refresh();
            }
            catch (Exception exception)
            {
                Log.LogMessage(LogLevel.ERROR, "{0} - Exception occurred {1} ", strContext, exception.Message);
            }
            return true;
        }

        private bool IsComputerSelected()
        {
            if(CurrentValueofList == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Removes the selected computer from list of computers
        /// </summary>
        private bool RemoveComputer()
        {
            // Runs only when the command finds a selection, so CurrentValueofList is not null
            // here. The local machine is removed through the checkbox, whose setter drops the
            // entry by host name, so the checkbox and the list stay in step.
            if(CurrentValueofList.isLocalMachine)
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
    }
}
