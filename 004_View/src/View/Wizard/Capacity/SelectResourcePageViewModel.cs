/*
 * Wizard page that turns the checked nodes of a resource tree into per-machine resource lists and
 * a total data size for the capacity report. InitPage loads the tree. IsNextPageValid then walks
 * each machine node and matches it by name to an item in the shared CapacityDataModel. It rebuilds
 * that item's ResourceDetails from the checked resources, adds the sizes of OSID 5 resources to
 * TotalDataOnSelectedServers, and fills their exclude lists. MoveToNextPage only copies the GB
 * total into the model, so it relies on IsNextPageValid having run on the current selection.
 * CancelAndCleanup closes the remote connections held by the model's computer items.
 */
using View.Wizard.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using TreeViewWithCheckBoxes;
using System.Collections.ObjectModel;
using System.Windows;
using View;
using View.Structures;
using WrapLogger;

namespace View.Wizard.Capacity
{
    /// <summary>
    /// Page for selecting the resources whose data is counted into the front end capacity.
    /// </summary>
    class SelectResourcePageViewModel : WizardPageViewModelBase
    {
        /// <summary>
        /// Shared model: its ComputerItemsCollection supplies the machines, and FrontEndCapacity
        /// receives the result.
        /// </summary>
        CapacityDataModel _capacityData = null;
        /// <summary>
        /// Builds the tree through LoadChildren; _TreeViewList holds what that returned, and only
        /// its first element is walked.
        /// </summary>
        private TreeViewWithCheckBoxes.TreeViewModel _NetworkTreeViewModel = new TreeViewWithCheckBoxes.TreeViewModel();
        private List<TreeViewWithCheckBoxes.TreeViewModel> _TreeViewList = null;
        /// <summary>
        /// Byte total reset and refilled by each IsNextPageValid call; TotalDataInGB is read from
        /// it.
        /// </summary>
        private TreeViewWithCheckBoxes.TotalDataOnSelectedServers _totalDataOnSelectedServers =
            new TreeViewWithCheckBoxes.TotalDataOnSelectedServers();
            



        public TreeViewWithCheckBoxes.TotalDataOnSelectedServers TotalDataOnSelectedServers
        {
            get { return _totalDataOnSelectedServers; }
            set { _totalDataOnSelectedServers = value; }
        }

        /// <summary>
        /// Gets whether this page is a Back Button visible state.
        /// This value can be overriden for each page.
        /// </summary>
        /// <returns>The default value is TRUE </returns>
        internal override bool IsBackButtonEnabled()
        {
            return true;
        }

        /// <summary>
        /// Returns the next page index. If there is no valid page returns -1.
        /// </summary>
        /// <returns>Next page index</returns>
        internal override int NextPageIndex()
        {
            return 1;
        }

        internal override bool MoveToNextPage()
        {
            // The total is read, not recomputed, so it reflects the last IsNextPageValid pass.
            _capacityData.FrontEndCapacity = TotalDataOnSelectedServers.TotalDataInGB;
            return true;
        }

        public SelectResourcePageViewModel(CapacityDataModel capacityData)
        {
            // Wizard chrome for this page: tool panel and settings button hidden; left panel, back
            // and cancel shown; next button uses NextButtonName.
            HideToolPanel = true;
            HideLeftPanel = false;
            HideSettingsButton = true;
            IsNextButtonSpecialName = true;
            _capacityData = capacityData;
            HideBackButton = false;
            HideCancelButton = false;

            ContextID = Constants.ContextIDs.CR_AddResourcesPage;

        }

        public bool LoadChildrens()
        {
            // Only the filesystem-filtered tree is loaded; calling again replaces the list.
            _TreeViewList = _NetworkTreeViewModel.LoadChildren(RESOURCE_TYPE_FILTER.FILESYSTEM);
            return true;
        }

        public List<TreeViewWithCheckBoxes.TreeViewModel> TreeViewList
        {
            get { return _TreeViewList; }
        }
  
        public override string DisplayName
        {
            get { return Resources.Strings.PageDisplayName_BrowseTree; }
        }

        public override string PageHeader
        {
            get
            {
                return Resources.Strings.PageHeader_CR_BrowseTree;

            }
        }

        public string NextButtonName
        {
            get
            {
                return Resources.Strings.ButtonDisplayName_ViewReport;
            }
        }


        /// <summary>
        /// Validates the page content and returns TRUE when the content is validated successfully.
        /// </summary>
        /// <returns></returns>
        internal override bool IsNextPageValid()
        {

            string cFunc = this.ToString() + "::IsNextPageValid";
            string truncatedName = null;
            bool IsAnyItemSelected = false;
            // The tree must already be loaded and non-empty. This read sits outside the try, so a
            // missing tree throws to the caller.
            TreeViewModel TreeViewRoot = TreeViewList[0];
            // Reset so that repeated validation passes don't add sizes twice.
            TotalDataOnSelectedServers.TotalDataInBytes = 0;

            try
            {
                foreach (TreeViewModel MachineNode in TreeViewRoot.Children)
                {

                    Log.LogMessage(LogLevel.DEBUG, "{0} - item name = {1}", cFunc, MachineNode.Name);

                    IEnumerable<Structures.ComputerDetails_Item> MachineItems_List = null;
                    // Names over 15 characters also match on their first 15 characters. Node
                    // "ABCDEFGHIJKLMNOPQ" matches an item named "ABCDEFGHIJKLMNO" or
                    // "ABCDEFGHIJKLMNO.X", as well as the full name or the full name followed by a
                    // dot.
                    if (MachineNode.Name.Length > 15)
                    {
                        truncatedName = MachineNode.Name.Substring(0, 15);
                        Log.LogMessage(LogLevel.DEBUG, "{0} - truncatedName = {1}", cFunc, truncatedName);
                        MachineItems_List = (from mname in _capacityData.ComputerItemsCollection where mname.Name.Equals(MachineNode.Name, StringComparison.CurrentCultureIgnoreCase) || mname.Name.StartsWith(MachineNode.Name + '.',
                       StringComparison.CurrentCultureIgnoreCase) || mname.Name.Equals(truncatedName, StringComparison.CurrentCultureIgnoreCase) || mname.Name.StartsWith(truncatedName + '.',
                       StringComparison.CurrentCultureIgnoreCase) select mname);
                    }
                    else
                    {
                        // A short name matches an item with the same name, or one that starts with
                        // it followed by a dot. So node "SRV1" matches "srv1" or "SRV1.DOMAIN" but
                        // not "SRV10".
                        MachineItems_List = (from mname in _capacityData.ComputerItemsCollection where mname.Name.Equals(MachineNode.Name, StringComparison.CurrentCultureIgnoreCase) || mname.Name.StartsWith(MachineNode.Name + '.',
                        StringComparison.CurrentCultureIgnoreCase) select mname);
                    }

                    // A machine node with no matching item is logged and skipped, so its resources
                    // add nothing.
                    if ((MachineItems_List == null) || (MachineItems_List.Count() == 0))
                    {
                                                                                                
                        Log.LogMessage(LogLevel.ERROR, "{0} - Failed to get machine", cFunc);
                        continue;
                    }

                    // When several items match, the first in collection order is used. The query
                    // is deferred, so Count and ElementAt each run it again.
                    Structures.ComputerDetails_Item MachineItem = MachineItems_List.ElementAt(0);

                    if (MachineItem == null)
                    {
                        Log.LogMessage(LogLevel.ERROR, "{0} - Failed to get machineItem", cFunc);
                        continue;
                    }


                    // Clearing rather than appending lets the page be validated again without
                    // duplicating resources.
                    if (MachineItem.ResourceDetails == null)
                    {
                        MachineItem.ResourceDetails = new ObservableCollection<Structures.ResourceDetails_Item>();
                    }
                    else
                    {
                        MachineItem.ResourceDetails.Clear();
                    }

                    // A fully checked machine takes every child resource, whatever each child's
                    // own state.
                    if (MachineNode.IsChecked == true)
                    {
                        // the whole machine is checked, so collect all of its resources
                       

                            foreach (TreeViewModel ResourceNode in MachineNode.Children)
                            {
                                // Each resource node carries a parsed XMLResourceNode. Its name,
                                // OSID, size and paths are copied into a new item tied to the
                                // machine's name and result path.
                                Parser.XMLResourceNode node = ResourceNode.Node;
                                Structures.ResourceDetails_Item ResourceItem = new Structures.ResourceDetails_Item();
                                ResourceItem.Name = node.Name;
                                ResourceItem.OSID = node.OSID;
                                ResourceItem.Size = node.Size; 
                                ResourceItem.HostName = MachineItem.Name;
                                ResourceItem.ResultUniquePath = MachineItem.UniqueResultPath;
                                if (ResourceItem.SelectionList == null)
                                {
                                    ResourceItem.SelectionList = new List<string>();
                                }
                                else
                                {
                                    ResourceItem.SelectionList.Clear();
                                }

                                // Paths are copied one by one, so later changes to SelectionList
                                // don't touch the parsed node.
                                foreach (string _path in node.PathList)
                                {
                                    ResourceItem.SelectionList.Add(_path);
                                }



                                MachineItem.ResourceDetails.Add(ResourceItem);

                                Log.LogMessage(LogLevel.DEBUG, "{0} - 1 adding resource {1} - {2}", cFunc, MachineItem.Name, ResourceItem.Name);

                                // Only OSID 5 resources count toward the total. For example, two
                                // such resources of 1,073,741,824 and 536,870,912 bytes add
                                // 1,610,612,736 bytes.
                                if (5 == ResourceItem.OSID)
                                {
                                    TotalDataOnSelectedServers.TotalDataInBytes += ResourceItem.Size;
                                    Log.LogMessage(LogLevel.DEBUG, "{0} - 2 for  resource {1} - {2} total data in GB = {3}", cFunc, MachineItem.Name,
                                        ResourceItem.Name, TotalDataOnSelectedServers.TotalDataInGB);
                                }


                                // Set for any added resource, whatever its OSID, and becomes the
                                // return value.
                                IsAnyItemSelected = true;
                            }
                    }


                    else

                            if (MachineNode.IsPartiallySelected == true)
                                {
                                    // A partly selected machine takes only children whose
                                    // IsChecked is true; the copy and sum steps match the fully
                                    // checked branch.
                                    foreach (TreeViewModel ResourceNode in MachineNode.Children)
                                    {
                                        // collect only the checked resources
                                        if (ResourceNode.IsChecked == true)
                                        {
                                            Parser.XMLResourceNode node = ResourceNode.Node;
                                            Structures.ResourceDetails_Item ResourceItem = new Structures.ResourceDetails_Item();
                                            ResourceItem.Name = node.Name;
                                            ResourceItem.OSID = node.OSID;
                                            ResourceItem.Size = node.Size;
                                            ResourceItem.HostName = MachineItem.Name;
                                            ResourceItem.ResultUniquePath = MachineItem.UniqueResultPath;
                                            if (ResourceItem.SelectionList == null)
                                            {
                                                ResourceItem.SelectionList = new List<string>();
                                            }
                                            else
                                            {
                                                ResourceItem.SelectionList.Clear();
                                            }
                                            foreach (string _path in node.PathList)
                                            {
                                                ResourceItem.SelectionList.Add(_path);
                                            }

                                            MachineItem.ResourceDetails.Add(ResourceItem);

                                            Log.LogMessage(LogLevel.DEBUG, "{0} - 3 for  resource {1} - {2}", cFunc, MachineItem.Name, ResourceItem.Name);

                                            if (5 == ResourceItem.OSID)
                                            {
                                                TotalDataOnSelectedServers.TotalDataInBytes += ResourceItem.Size;
                                                Log.LogMessage(LogLevel.DEBUG, "{0} - 4 for  resource {1} - {2} total data in GB = {3}", cFunc, MachineItem.Name,
                                                    ResourceItem.Name, TotalDataOnSelectedServers.TotalDataInGB);
                                            }

                                            IsAnyItemSelected = true;
                                        }
                                    }
                                }


                                    // For each OSID-5 resource of a fully or partly checked
                                    // machine, every selected path of another resource that
                                    // contains its name is added to its ExcludeList.
                                    foreach (Structures.ResourceDetails_Item sqlresources in MachineItem.ResourceDetails)
                                    {
                                        // This pass runs for every matched machine; an unchecked
                                        // one has an empty ResourceDetails and adds nothing.
                                        if (sqlresources.OSID == (int)RESOURCE_OSID.FILESYSTEM)
                                        {
                                            foreach (Structures.ResourceDetails_Item resources in MachineItem.ResourceDetails)
                                            {
                                                if (5 != resources.OSID)
                                                {
                                                    foreach (string pathNames in resources.SelectionList)
                                                    {
                                                        // Contains is an ordinal, case-sensitive substring
                                                        // test. An OSID 5 resource named "Data" picks up a
                                                        // path "Data\Logs" from another resource, but not
                                                        // "data\Logs".
                                                        if (pathNames.Contains(sqlresources.Name))
                                                        {
                                                            // lets put that in excludelist
                                                            if (sqlresources.ExcludeList == null)
                                                            {
                                                                sqlresources.ExcludeList = new List<string>();
                                                            }
                                                            sqlresources.ExcludeList.Add(pathNames);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                            

                }

            }
            catch (Exception ex)
            {
                // An exception ends the walk: machines already processed keep their rebuilt lists,
                // and the return reflects only them.
                Log.LogMessage(LogLevel.ERROR, "{0} - Exception met - {1} : ", cFunc, ex.Message);
            }



            // True only when at least one resource was added across all machines.
            return IsAnyItemSelected;
        }

        internal override void InitPage()
        {
            // Runs each time the page is initialised, replacing any earlier tree list.
            LoadChildrens();
        }

        /// <summary>
        /// Disconnects and releases every open remote connection, then nulls the handle so no
        /// machine is cleaned up twice. A machine that fails to close is logged and the rest go on.
        /// </summary>
        internal override void CancelAndCleanup()
        {
            string cFunc = this.ToString() + "::CancelAndCleanup";
            Log.LogMessage(LogLevel.DEBUG, "{0} - Start : ", cFunc);

            try
            {
                // cleanup the remote connections
                foreach (Structures.ComputerDetails_Item item in _capacityData.ComputerItemsCollection)
                {
                    if (item.RemoteConnect != null)
                    {
                        // if we obtained the handle we need to close it
                        // One connection that fails to close is logged, and the loop goes on with the rest.
                        try
                        {
                            item.RemoteConnect.WrapDisconnect();
                            item.RemoteConnect.WrapCleanup();
                        }
                        catch (Exception cleanupException)
                        {
                            Log.LogMessage(LogLevel.ERROR, "{0} - Exception occured for {1} : {2} ", cFunc, item.Name, cleanupException.Message);
                        }
                        // The handle is dropped even when closing threw, so a later cleanup won't
                        // try it again.
                        item.RemoteConnect = null;
                    }

                }

            }
            catch (Exception ex)
            {
                // Reached only when walking the collection itself fails, such as when the
                // collection is null.
                Log.LogMessage(LogLevel.ERROR, "{0} - Exception occured {1} ", cFunc, ex.Message);
    
            }

            Log.LogMessage(LogLevel.DEBUG, "{0} - Returned from  : CancelAndCleanup() ", cFunc);
        }
    }

}
