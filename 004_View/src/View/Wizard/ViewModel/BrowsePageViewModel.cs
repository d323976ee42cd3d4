/*
 * A wizard page view model that shows a tree of machines and their discovered resources. When Next
 * is pressed it copies the user's checked resources into the matching ComputerDetails_Item entries
 * of the analyzer's collection. InitPage loads the tree through LoadChildrens, and IsNextPageValid
 * reads the first root of that tree, so loading must come first. Tree nodes are matched to items
 * by name, either exactly or followed by a dot. For names longer than 15 characters the first 15
 * characters are also tried. CancelAndCleanup closes and clears the remote connections left on the
 * collection's items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using TreeViewWithCheckBoxes;
using View.Structures;
using View.Wizard.Pages;
using WrapLogger;
using System.Windows;
using System.Collections.ObjectModel;
using Parser;


namespace View.Wizard.ViewModel
{
    class BrowsePageViewModel : WizardPageViewModelBase
    {
        /// <summary>
        /// Source of AllInformation.ComputerItemsCollection, the items that IsNextPageValid matches
        /// against and fills, and that CancelAndCleanup disconnects.
        /// </summary>
        private AnalyzerAlgorithm _dedupCollector;
        private List<TreeViewModel> _TreeViewList;

        /// <summary>
        /// Shows the back button, page number, left panel and cancel button, and hides the tool
        /// panel and settings button. The next button takes its text from NextButtonName.
        /// </summary>
        public BrowsePageViewModel(AnalyzerAlgorithm d)
            : base()
        {
            HideBackButton = false;
            HidePageNumber = false;
            HideToolPanel = true;
            HideLeftPanel = false;
            HideSettingsButton = true;
            IsNextButtonSpecialName = true;
            _dedupCollector = d;
            HideCancelButton = false;
            ContextID = Constants.ContextIDs.DA_AddResourcesPage;
        }

        /// <summary>
        /// Next always leads to page index 1.
        /// </summary>
        internal override int NextPageIndex()
        {
            return 1;
        }

        public bool LoadChildrens()
        {
            // Replaces the whole tree list on each call. The return value is always true.
            _TreeViewList = _NetworkTreeViewModel.LoadChildren(View.Structures.RESOURCE_TYPE_FILTER.NONE);
            return true;
        }

        /// <summary>
        /// Created along with the view model, so LoadChildrens can run as soon as InitPage is
        /// called.
        /// </summary>
        private TreeViewModel _NetworkTreeViewModel = new TreeViewModel();
 
        /// <summary>
        /// Stays null until LoadChildrens has run.
        /// </summary>
        public List<TreeViewModel> TreeViewList
        {
            get
            {
                return _TreeViewList;
            }
        }



        public override string DisplayName
        {
            get
            {
                return Resources.Strings.PageDisplayName_BrowseTree;
            }
        }


        public override string PageHeader
        {
            get
            {
                return Resources.Strings.PageHeader_BrowseTree;
            }
        }

        
        public string NextButtonName
        {
            get
            {
                return Resources.Strings.ButtonDisplayName_Resource;
            }
        }

        /// <summary>
        /// Collects the selected resources of each machine in the tree;
        /// returns true if at least one resource is selected
        /// </summary>
        internal override bool IsNextPageValid()
        {
            string strLogKeyword = this.ToString() + "::IsNextPageValid";
            string truncatedName = null;
            bool result = false;
            
            try
            {
                // The children of the first root are the machine nodes. A null or empty list
                // throws here, which is caught below, and the method returns false.
                TreeViewModel absComputer = TreeViewList[0];
                foreach (TreeViewModel item in absComputer.Children)
                {
                    Log.LogMessage(LogLevel.INFO, "{0} - item name = {1}", strLogKeyword, item.Name);
                    IEnumerable<ComputerDetails_Item> Items = null;

                    // For example, the 17-character tree name ABCDEFGHIJKLMNOPQ also matches items
                    // named ABCDEFGHIJKLMNO or ABCDEFGHIJKLMNO.something. All comparisons use the
                    // current culture and ignore case.
                    if (item.Name.Length > 15)
                    {
                        truncatedName = item.Name.Substring(0, 15);
                        Log.LogMessage(LogLevel.INFO, "{0} - truncatedName = {1}", strLogKeyword, truncatedName);
                        Items = from c in _dedupCollector.AllInformation.ComputerItemsCollection
                                where c.Name.Equals(item.Name, StringComparison.CurrentCultureIgnoreCase)
                                      || c.Name.StartsWith(item.Name + '.', StringComparison.CurrentCultureIgnoreCase)
                                      || c.Name.Equals(truncatedName, StringComparison.CurrentCultureIgnoreCase)
                                      || c.Name.StartsWith(truncatedName + '.', StringComparison.CurrentCultureIgnoreCase)
                                select c;
                    }
                    else
                    {
                        Items = from c in _dedupCollector.AllInformation.ComputerItemsCollection
                                where c.Name.Equals(item.Name, StringComparison.CurrentCultureIgnoreCase)
                                      || c.Name.StartsWith(item.Name + '.', StringComparison.CurrentCultureIgnoreCase)
                                select c;
                    }

                    // The query is lazy and Count() runs it. A tree node with no matching item is
                    // skipped, and no data is changed for it.
                    if (Items == null || Items.Count() == 0)
                    {
                        Log.LogMessage(LogLevel.ERROR, "{0} - Failed to get machine", strLogKeyword);
                        continue;
                    }

                    // When several items match, only the first in collection order is filled.
                    ComputerDetails_Item machineItem = Items.ElementAt(0);
                    if (machineItem == null)
                    {
                        Log.LogMessage(LogLevel.ERROR, "{0} - Failed to get machineItem", strLogKeyword);
                        continue;
                    }

                    if (item.Name.Length > 15)
                    {
                        Log.LogMessage(LogLevel.INFO, "{0} - machineItem.Name = {1}", strLogKeyword, machineItem.Name);
                        Log.LogMessage(LogLevel.INFO, "{0} - item.Name = {1}", strLogKeyword, item.Name);
                        // The item takes the full tree name, so a truncated item name is replaced
                        // by the longer one.
                        machineItem.Name = item.Name;
                    }

                    // The list is emptied on every call, so pressing Next again rebuilds the
                    // resources instead of appending duplicates. An unchecked machine ends with an
                    // empty list.
                    if (machineItem.ResourceDetails == null)
                    {
                        machineItem.ResourceDetails = new ObservableCollection<ResourceDetails_Item>();
                    }
                    else
                    {
                        machineItem.ResourceDetails.Clear();
                    }

                    // IsChecked is compared with true, so only a fully checked machine takes every
                    // child. A partly selected one takes only the children whose own IsChecked is
                    // true.
                    if (item.IsChecked == true)
                    {
                        foreach (TreeViewModel item2 in item.Children)
                        {
                            XMLResourceNode node = item2.Node;
                            ResourceDetails_Item rd = new ResourceDetails_Item();
                            rd.Name = node.Name;
                            rd.OSID = node.OSID;
                            rd.Size = node.Size;
                            rd.HostName = machineItem.Name;
                            // HostName is the item's name after the rename above, so resources of
                            // a long-named machine carry the full tree name.
                            rd.ResultUniquePath = machineItem.UniqueResultPath;

                            if (rd.SelectionList == null)
                            {
                                rd.SelectionList = new List<string>();
                            }
                            else
                            {
                                rd.SelectionList.Clear();
                            }
                            // Each resource gets its own list, filled from the node's paths in
                            // order.
                            foreach (string s in node.PathList)
                            {
                                rd.SelectionList.Add(s);
                            }
                            machineItem.ResourceDetails.Add(rd);
                            Log.LogMessage(LogLevel.INFO, "{0} - 1 adding resource {1} - {2}", strLogKeyword, machineItem.Name, rd.Name);
                            // One added resource on any machine is enough for the page to be
                            // valid. For example, two machines, one unchecked and one with a
                            // single checked resource, give true.
                            result = true;
                        }
                    }
                    else if (item.IsPartiallySelected)
                    {
                        foreach (TreeViewModel item2 in item.Children)
                        {
                            if (item2.IsChecked == true)
                            {
                                XMLResourceNode node = item2.Node;
                                ResourceDetails_Item rd = new ResourceDetails_Item();
                                rd.Name = node.Name;
                                rd.OSID = node.OSID;
                                rd.Size = node.Size;
                                rd.HostName = machineItem.Name;
                                rd.ResultUniquePath = machineItem.UniqueResultPath;
                                if (rd.SelectionList == null)
                                {
                                    rd.SelectionList = new List<string>();
                                }
                                else
                                {
                                    rd.SelectionList.Clear();
                                }
                                foreach (string s in node.PathList)
                                {
                                    rd.SelectionList.Add(s);
                                }
                                machineItem.ResourceDetails.Add(rd);
                                Log.LogMessage(LogLevel.INFO, "{0} - 3 for  resource {1} - {2}", strLogKeyword, machineItem.Name, rd.Name);
                                result = true;
                            }
                        }
                    }

                        //for Share packages
                        foreach (ResourceDetails_Item item2 in machineItem.ResourceDetails)
                        {
                            // For each OSID 5 resource of a fully or partly checked machine, paths
                            // from non-OSID 5 resources that contain its name are gathered into
                            // its ExcludeList.
                            if (item2.OSID == (int)RESOURCE_OSID.FILESYSTEM)
                            {
                                // For example, a filesystem resource named D: gets the path
                                // D:\Data\a from another resource added to its ExcludeList. The
                                // Contains test is case-sensitive.
                                foreach (ResourceDetails_Item shareableitem in machineItem.ResourceDetails)
                                {
                                    if (shareableitem.OSID != 5)
                                    {
                                        foreach (string selectionitempath in shareableitem.SelectionList)
                                        {
                                            if (selectionitempath.Contains(item2.Name))
                                            {
                                                if (item2.ExcludeList == null)
                                                {
                                                    item2.ExcludeList = new List<string>();
                                                }
                                                item2.ExcludeList.Add(selectionitempath);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                }

            }
            catch (Exception e)
            {
                // Only the message is logged. The result keeps whatever value it had reached, so
                // resources added before the exception still make the page valid.
                Log.LogMessage(LogLevel.ERROR, "{0} - Exception met = {1}", strLogKeyword, e.Message);

            }
            return result;
        }

        internal override void InitPage()
        {
            // The tree is rebuilt each time the page is initialised, which drops any earlier
            // selection state held in the old tree.
            LoadChildrens();
        }

        internal override void CancelAndCleanup()
        {
            string strLogKeyword = this.ToString() + "::CancelAndCleanup";

            Log.LogMessage(LogLevel.INFO, "{0} - Start : ", strLogKeyword);

            try
            {
                // Every item in the analyzer's collection is visited, not only those that appear
                // in the tree.
                foreach (ComputerDetails_Item item in _dedupCollector.AllInformation.ComputerItemsCollection)
                {
                    // for DisconnectRemoteMachine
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
                            Log.LogMessage(LogLevel.ERROR, "{0} - Exception occured for {1} : {2} ", strLogKeyword, item.Name, cleanupException.Message);
                        }
                        // The connection is cleared even when closing it threw. A later LaunchRD
                        // then sees null and opens a new connection.
                        item.RemoteConnect = null;
                    }
                }
            }

            catch (System.Exception exp)
            {
                // Reached only if the collection itself cannot be walked, because failures on
                // single items are caught inside the loop.
                Log.LogMessage(LogLevel.ERROR, "{0} - Exception occured {1} ", strLogKeyword, exp.Message);
            }
            Log.LogMessage(LogLevel.INFO, "{0} - Returned from  : CancelAndCleanup() ", strLogKeyword);
        }
    }
}
