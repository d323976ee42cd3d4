/*
 * Builds a checkbox tree of discovered resources from XML files. LoadChildren makes an "All
 * Resources" root, adds one row for each machine whose file parses, and under it one row for each
 * resource that passes the chosen type filter. Every row wraps an XMLResourceNode; machine and
 * root rows get a fresh one that holds only the name, with OSID -1 and size 0. Checking cascades
 * down to all children, and each parent then recomputes true, false or null from its children,
 * which relies on the Parent links that Initialize sets once the tree is built. Name and
 * ImageSelect turn the wrapped node's OSID and size into the label and icon that are shown.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Parser;

using WrapLogger;

namespace TreeViewWithCheckBoxes
{
    public sealed class TreeViewModel : TreeViewModelBase
    {

        #region Data

        /// <summary>
        /// Every constructor assigns this; the resource constructor stores the caller's node as
        /// given.
        /// </summary>
        private XMLResourceNode _node;

        #endregion // Data

        #region CreateTasks

        /// <summary>
        /// The constructors never set this; it stays null until a parent's Initialize runs.
        /// </summary>
        public TreeViewModel Parent { get; set; }
        public List <TreeViewModel> Children { get; set; }

        public XMLResourceNode Node
        {
            get
            {
                return _node;
            }
            set
            {
                _node = value;
            }
        }

        // Name of the node
        public override string Name
        {

            get
            {
                // Only filesystem resources get a size suffix; machine and root rows carry OSID -1
                // and show the bare name.
                if (_node.OSID == (int)View.Structures.RESOURCE_OSID.FILESYSTEM)
                {
                    // file system nodes show their used space in GB, or in a smaller unit when it rounds to zero GB
                    string diskSpaceUnits = View.Structures.BYTES_FORMAT.GB.ToString();
                    double size = 0;
                    View.HelperClass.ConvertBytesToFormatWithPrecision(Node.Size, View.Structures.BYTES_FORMAT.GB, out size);
                    // For example, if the GB conversion gives 12.5 for a node named C:, the label
                    // reads "C: (12.5 GB Used Space)"; a result of 0 is converted again and the
                    // unit that helper reports replaces GB.
                    if (size == 0)
                    {
                        View.Structures.BYTES_FORMAT format;
                        View.HelperClass.ConvertBytesWithPrecision(Node.Size, out size, out format);
                        diskSpaceUnits = format.ToString();
                    }

                    return string.Format("{0} ({1} {2} Used Space)", _node.Name, size, diskSpaceUnits);
                }

                return _node.Name;
            }

            set
            {
                _node.Name = value;
            }
        }

        // Image
        public override ImageSource ImageSelect
        {

            get
            {
                // The image dictionary is created from the pack URI on first access and kept for
                // later reads.
                if (imagelist == null)
                {
                    Uri resourceLocater = new Uri("pack://application:,,,/Resources;component/Images.xaml");
                    imagelist = new ResourceDictionary();
                    imagelist.Source = resourceLocater;
                }

                // These checks compare exact runtime types, so a subclass of any of these types
                // matches none of them. Machine and root rows built by these constructors hold a
                // plain XMLResourceNode, so they take the XMLResourceNode branch below.
                if (this.Node.GetType() == typeof(TreeViewWithCheckBoxes.TreeViewNode))
                {
                    return imagelist["IDI_AGENT_NOT_INSTALLED_lg"] as ImageSource;
                }
                if (this.Node.GetType() == typeof(XMLMachineNode))
                {
                    return imagelist["IDI_AGENT_NOT_INSTALLED_lg"] as ImageSource;
                }

                if (this.Node.GetType() == typeof(XMLResourceNode))
                {
                    XMLResourceNode xres = (XMLResourceNode)Node;
                    // OSID 5, and any value not listed below, including the -1 on machine and root
                    // rows, maps to IDI_SYS_VOL_lg; 16 and 8 share one image, and 35 and 48 share
                    // another.
                    if (5 == xres.OSID)
                    {
                        return imagelist["IDI_SYS_VOL_lg"] as ImageSource;
                    }
                    else if (16 == xres.OSID ||
                        8 == xres.OSID)
                    {
                        return imagelist["IDI_BACKUP_SQL_SET"] as ImageSource;
                    }
                    else if (35 == xres.OSID ||
                        48 == xres.OSID)
                    {
                        return imagelist["IDI_BACKUP_XCH_SET"] as ImageSource;
                    }
                    else
                    {
                        return imagelist["IDI_SYS_VOL_lg"] as ImageSource;
                    }
                }
                else
                {
                    return imagelist["IDI_SYS_VOL_lg"] as ImageSource;
                }


            }
        }

        #endregion // CreateTasks

        #region Bool

        #region IsChecked

        // Checked true, false or null
        public override bool? IsChecked
        {
            get { return _isChecked; }
            set { SetIsChecked(value, true, true); }
        }

        #region IsPartiallySelected

        /// <summary>
        /// True when at least one direct child is fully checked; children in the null state,
        /// grandchildren and an empty list do not make it true.
        /// </summary>
        public override bool IsPartiallySelected
        {
            get
            {
                foreach (TreeViewModel item in Children)
                    if (item.IsChecked == true)
                        return true;
                return false;
            }
        }

        #endregion // IsPartiallySelected

        #region SetIsChecked

        // Part of IsChecked implementation
        protected override void SetIsChecked(bool? value, bool updateChildren, bool updateParent)
        {
            // Stop re-entry
            if (value == _isChecked)
                return;

            // Set the backing
            _isChecked = value;

            // Updates the childrens checked state
            if (updateChildren && _isChecked.HasValue)
                Children.ForEach(x => x.SetIsChecked(_isChecked, true, false));

            // Updates patents checked state
            if (updateParent && Parent != null)
                Parent.VerifyCheckState();

            // Notify bindings
            OnPropertyChanged("IsChecked");
        }

        #endregion // SetIsChecked

        #region VerifyCheckState

        // Part of IsChecked implementation
        protected override void VerifyCheckState()
        {
            // Collapses the direct children's states into one: equal states give that state, any
            // disagreement gives null, and no children gives null. For example, a machine whose
            // three resources are true, false, true becomes null.
            bool? state = null;
            for (int i = 0; i < Children.Count; ++i)
            {
                bool? current = Children[i].IsChecked;
                if (i == 0)
                    state = current;
                else if (state != current)
                {
                    state = null;
                    break;
                }
            }
            // Passes updateChildren false so the children keep their own mixed states, and
            // updateParent true so the root recomputes in turn.
            SetIsChecked(state, false, true);
        }

        #endregion // VerifyCheckState

        #endregion // IsChecked

        #region IsExpanded

        // Expanded true, false
        public override bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                // Expansion only climbs toward the root; there is no lazy loading in this class
                // because LoadChildren fills every level up front.
                if (value != _isExpanded)
                {
                    _isExpanded = value;
                    OnPropertyChanged("IsExpanded");
                }

                // Expand all the way up to the root.
                if (_isExpanded && Parent != null)
                    Parent.IsExpanded = true;
            }
        }

        #endregion // IsExpanded

        #endregion // Bool

        #region Behavior

        #region LoadChildren

        // Get the list of children when one is expanded in the tree view
        public List<TreeViewModel> LoadChildren(View.Structures.RESOURCE_TYPE_FILTER OSIDfilter = View.Structures.RESOURCE_TYPE_FILTER.NONE)
        {
            string methodName = "TreeViewModel::LoadChildren";

            // Remains null on any failure, so a caller gets null and never a partly filled root.
            List<TreeViewModel> tvmlist = null;

            TreeViewNode tvNode = new TreeViewNode();
            if (tvNode == null)
            {
                View.Log.LogMessage(LogLevel.ERROR, "{0} - Failed to create AllResources node", methodName);
                return tvmlist;
            }
            tvNode.Name = "All Resources";


            TreeViewModel root = new TreeViewModel(tvNode);
            if (root == null)
            {
                View.Log.LogMessage(LogLevel.ERROR, "{0} - Failed to create root node", methodName);
                return tvmlist;
            }
            // Only the root starts out selected.
            root.IsInitiallySelected = true;

            try
            {
                // Every *.xml file in the local discovery path is parsed; a missing or unreadable
                // directory throws into the catch below.
                string xmlPath = View.Constants.RESOURCE_DISCOVERY_LOGS_LOCAL_PATH;
                string[] fileList = System.IO.Directory.GetFiles(xmlPath, "*.xml");

                foreach (string xmlFile in fileList)
                {

                    ResourceXMLParser mlpars = new ResourceXMLParser();
                    bool loadResult = mlpars.LoadXML(xmlFile);
                    // Files that fail to load are skipped without logging, and the machines from
                    // the other files still appear.
                    if (loadResult)
                    {
                        TreeViewModel machine = new TreeViewModel(mlpars.MachineName);

                        // The machine row is added before its resources are filtered, so a machine
                        // with no matching resources still shows, with no children.
                        root.Children.Add(machine);

                        int index = root.Children.IndexOf(machine);
                        foreach (XMLResourceNode resource in mlpars.ResourceList)
                        {
                            bool shouldShowResource = false;
                            // NONE keeps every resource, and each other filter keeps only the
                            // OSIDs named in its case; a filter value with no case keeps nothing,
                            // because shouldShowResource stays false.
                            switch (OSIDfilter)
                            {
                                case View.Structures.RESOURCE_TYPE_FILTER.NONE:
                                    shouldShowResource = true;
                                    break;

                                case View.Structures.RESOURCE_TYPE_FILTER.FILESYSTEM:
                                    if (resource.OSID == (int)View.Structures.RESOURCE_OSID.FILESYSTEM)
                                    {
                                        shouldShowResource = true;
                                    }
                                    break;

                                case View.Structures.RESOURCE_TYPE_FILTER.EXCHANGE:
                                    // The Exchange and SQL filters each accept two OSID values.
                                    if (resource.OSID == (int)View.Structures.RESOURCE_OSID.EXCHANGE ||
                                        resource.OSID == (int)View.Structures.RESOURCE_OSID.EXCHANGE2010)
                                    {
                                        shouldShowResource = true;
                                    }
                                    break;

                                case View.Structures.RESOURCE_TYPE_FILTER.SQL:
                                    if (resource.OSID == (int)View.Structures.RESOURCE_OSID.SQLSERVER ||
                                        resource.OSID == (int)View.Structures.RESOURCE_OSID.SQLSERVER2)
                                    {
                                        shouldShowResource = true;
                                    }
                                    break;
                            }

                            if (shouldShowResource)
                                root.Children[index].Children.Add(new TreeViewModel(resource));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception discards the root built so far.
                View.Log.LogMessage(LogLevel.ERROR, "{0} - Failed to read resource file -- {1}", methodName, ex.Message);
                return tvmlist;
            }


            // Parent links are set only here, after the whole tree exists, so check changes made
            // before this point would not reach any parent.
            root.Initialize();
            tvmlist = new List<TreeViewModel>() { root };

            return tvmlist;
        }

        #endregion // Behavior

        #region Initialization

        public override void Initialize()
        {
            // Recursively sets each child's Parent to this row; without it, SetIsChecked cannot
            // update the parent and IsExpanded cannot climb.
            foreach (TreeViewModel tvm in Children)
            {
                tvm.Parent = this;
                tvm.Initialize();
            }
        }

        #endregion // Initialization

        #endregion // CreateTasks

        #region Constructors

        public TreeViewModel(XMLResourceNode resnode)
        {
            _node = new XMLResourceNode();
            _node = resnode;
            // Every row starts expanded; Parent is still null at this point, so this only sets the
            // flag and raises the notification.
            IsExpanded = true;
            Children = new List<TreeViewModel>();
        }

        /// <summary>
        /// Keeps only the machine's name; no other machine data is carried into the row.
        /// </summary>
        public TreeViewModel(XMLMachineNode macnode)
        {
            _node = new XMLResourceNode();
            _node.Name = macnode.Name;
            _node.OSID = -1;
            _node.PathList = null;
            _node.Size = 0;
            IsExpanded = true;
            Children = new List<TreeViewModel>();
        }

        /// <summary>
        /// The root is built from a TreeViewNode in the same way, keeping only its name.
        /// </summary>
        public TreeViewModel(TreeViewWithCheckBoxes.TreeViewNode treeViewNode)
        {
            _node = new XMLResourceNode();
            _node.Name = treeViewNode.Name;
            _node.OSID = -1;
            _node.PathList = null;
            _node.Size = 0;
            IsExpanded = true;
            Children = new List<TreeViewModel>();
        }

        /// <summary>
        /// A blank row with an empty name and OSID -1.
        /// </summary>
        public TreeViewModel()
        {
            _node = new XMLResourceNode();
            _node.Name = string.Empty;
            _node.OSID = -1;
            _node.PathList = null;
            _node.Size = 0;
            IsExpanded = true;
            Children = new List<TreeViewModel>();
        }

        #endregion // Constructors
    }
}
