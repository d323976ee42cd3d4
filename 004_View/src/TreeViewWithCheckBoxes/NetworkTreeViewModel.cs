/*
 * Builds and drives a checkbox tree of network servers. LoadChildren makes an "All Servers" root
 * whose domain children each start with a shared placeholder row, and expanding a domain swaps
 * that placeholder for the domain's machines through PopulateChildren. Checking a node pushes the
 * state down to its children and asks the parent to recompute its own state from its children, so
 * a parent ends up true, false or null for mixed. Only domains get their Parent from the
 * constructor, so Initialize must run after children are added for upward checks and upward
 * expansion to reach each parent.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

using WrapLogger;

namespace TreeViewWithCheckBoxes
{
    public class NetworkTreeViewModel : TreeViewModelBase
    {

        #region Data

        /// <summary>
        /// Machine or domain this row shows; Name reads and writes straight through to it, so it
        /// must be set before Name is used.
        /// </summary>
        private View.NetworkMachine _node;

        #endregion // Data

        #region Lazy Loading Members

        // When a node is lazy loaded, its Children collection will be initially filled 
        // with this single child.
        private static readonly NetworkTreeViewModel DummyChild = new NetworkTreeViewModel();

        #endregion // Lazy Loading Members

        #region CreateTasks

        /// <summary>
        /// Set by the three-argument constructor or by a parent's Initialize; it is null on the
        /// root, which is where upward check and expansion propagation stops.
        /// </summary>
        public NetworkTreeViewModel Parent { get; set; }
        public List<NetworkTreeViewModel> Children { get; protected set; }

        public View.NetworkMachine Node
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
                return _node.Name;
            }
            set
            {
                _node.Name = value;
            }
        }

        // true if this node has not yet been populated.
        public bool HasDummyChild
        {
            get
            {
                // Compares by reference with the one static placeholder, so a list of real rows
                // never counts as unloaded, even a real row named "Loading".
                return this.Children.Count == 1 && this.Children[0] == DummyChild;
            }
        }

        // Image
        public override ImageSource ImageSelect
        {
            get
            {
                // The image dictionary is loaded from the pack URI on first access and reused
                // afterwards; every network row gets the same image key.
                if (imagelist == null)
                {
                    Uri resourceLocater = new Uri("pack://application:,,,/Resources;component/Images.xaml");
                    imagelist = new ResourceDictionary();
                    imagelist.Source = resourceLocater;
                }

                return imagelist["IDI_AGENT_NOT_INSTALLED_lg"] as ImageSource;
            }
        }

        #endregion // CreateTasks

        #region Bool

        #region IsChecked

        // Checked true, false or null
        public override bool? IsChecked
        {
            get { return _isChecked; }
            // An assignment from a binding both cascades to the children and makes the parent
            // re-evaluate.
            set { SetIsChecked(value, true, true); }
        }

        #region IsPartiallySelected

        public override bool IsPartiallySelected
        {
            get
            {
                // Returns true as soon as any direct child is fully checked; children in the null
                // state, deeper descendants and an empty list do not make it true.
                foreach (NetworkTreeViewModel item in Children)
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

            // Checking a collapsed node expands it first, which for a domain replaces the
            // placeholder with its machines, so the cascade that follows reaches the real rows
            // rather than the shared placeholder.
            if (! _isExpanded && _isChecked.Value)
            {
                IsExpanded = true;
            }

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
            // Collapses the direct children's states into one: if all are equal the parent takes
            // that value, and any difference gives null. For example, children true, true, false
            // give null, while true, true give true; with no children the state stays null.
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
            // updateChildren is false so the derived value is not pushed back over the children's
            // own states, and updateParent is true so the change climbs further; the equality
            // guard in SetIsChecked stops the climb at the first level that does not change.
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
                // The notification fires only on a real change, but the upward step and the
                // lazy-load step below run on every assignment.
                if (value != _isExpanded)
                {
                    _isExpanded = value;
                    OnPropertyChanged("IsExpanded");
                }

                // Expand all the way up to the root.
                if (_isExpanded && Parent != null)
                    Parent.IsExpanded = true;

                // Lazy load the child items, if necessary.
                if (HasDummyChild)
                {
                    // The placeholder is removed before loading so HasDummyChild turns false and a
                    // later expansion does not load the domain a second time.
                    this.Children.Remove(DummyChild);
                    PopulateChildren();
                }
            }
        }

        #endregion // IsExpanded

        #endregion // Bool

        #region Behavior

        #region Initialization

        public override void Initialize()
        {
            // Gives each direct child its Parent link and recurses into it, which wires the whole
            // subtree; PopulateChildren calls this because the machine rows it adds are built
            // without a parent.
            foreach (NetworkTreeViewModel tvm in Children)
            {
                tvm.Parent = this;
                tvm.Initialize();
            }
        }

        #endregion // Initialization

        #region LoadChildren

        // Get the list of children when one is expanded in the tree view
        public List<NetworkTreeViewModel> LoadChildren()
        {
            string methodName = "TreeViewModel::LoadChildren";

            // Stays null on every failure path, so a caller gets null rather than a partly built
            // tree.
            List<NetworkTreeViewModel> tvmlist = null;

            View.NetworkMachine tvNode = new View.NetworkMachine();
            if (tvNode == null)
            {
                View.Log.LogMessage(LogLevel.ERROR, "{0} - Failed to create Networks node", methodName);
                return tvmlist;
            }
            tvNode.Name = "All Servers";


            NetworkTreeViewModel root = new NetworkTreeViewModel(tvNode);
            if (root == null)
            {
                View.Log.LogMessage(LogLevel.ERROR, "{0} - Failed to create root node", methodName);
                return tvmlist;
            }
            // Only the root is flagged as initially selected.
            root.IsInitiallySelected = true;

            try
            {
                View.NetworkDomainCollection sites = new View.NetworkDomainCollection();

                // Refresh fills the collection; an empty result is logged as an error but still
                // yields a root with no domains.
                sites.Refresh();
 
                if (sites.Count > 0)
                {
                    View.Log.LogMessage(LogLevel.DEBUG, "{0} - domain group count = {1} ", methodName, sites.Count);
                }
                else
                {
                    View.Log.LogMessage(LogLevel.ERROR, "{0} - Failed to get domain information. No domains will displayed in UI", methodName);
                }

                for (int index = 0; index < sites.Count; index++)
                {
                    View.Log.LogMessage(LogLevel.DEBUG, "{0} - domain group {1}", methodName, sites[index].Name);
                    // Domains are created with lazy loading, so each one starts with the
                    // placeholder and its machines are enumerated only when it is expanded.
                    NetworkTreeViewModel domain = new NetworkTreeViewModel(sites[index], root, true);
                    root.Children.Add(domain);
                }

            }
            catch (Exception ex)
            {
                // Any exception during enumeration drops the root built so far and returns null.
                View.Log.LogMessage(LogLevel.ERROR, "{0} - Failed to read resource file -- {1}", methodName, ex.Message);
                return tvmlist;
            }


            // Wires the Parent links below the root before the list is handed out.
            root.Initialize();
            tvmlist = new List<NetworkTreeViewModel>() { root };

            return tvmlist;
        }

        #endregion // Behavior

        #region PopulateChildren

        // Populate the children of this node with the machines of its domain.
        public void PopulateChildren()
        {
            // Looks the domain up by this row's name; the NetworkDomain constructor is what
            // enumerates its machines.
            View.NetworkDomain domain = new View.NetworkDomain(this.Node.Name);

            foreach (View.NetworkMachine machine in domain.Workstations)
            {
                // Machines use the one-argument constructor, so they get no placeholder and show
                // as leaves.
                this.Children.Add(new NetworkTreeViewModel(machine));
            }
            
            Initialize();

            // The domain's rows were bound to the list that held the placeholder; a new list,
            // announced, makes them follow the servers.
            this.Children = new List<NetworkTreeViewModel>(this.Children);
            OnPropertyChanged("Children");
        }

        #endregion // PopulateChildren

        #endregion // CreateTasks

        #region Constructors

        // Constructor
        public NetworkTreeViewModel(View.NetworkMachine networkMachine, NetworkTreeViewModel parent, bool lazyLoadChildren)
        {
            // Used for domain rows; with lazyLoadChildren true, the shared placeholder is the only
            // child until the row is first expanded.
            this.Parent = parent;

            Node = new View.NetworkMachine();
            _node = networkMachine;
            Children = new List<NetworkTreeViewModel>();

            if (lazyLoadChildren)
                Children.Add(DummyChild);
        }

        // Constructor 2
        public NetworkTreeViewModel(View.NetworkMachine networkMachine)
        {
            // Parent is left null here and is set later by the parent's Initialize.
            Children = new List<NetworkTreeViewModel>();
            Node = networkMachine;
        }

        /// <summary>
        /// The static placeholder is built with this constructor, so an unexpanded domain shows a
        /// single row reading "Loading".
        /// </summary>
        public NetworkTreeViewModel()
        {
            Children = new List<NetworkTreeViewModel>();
            Node = new View.NetworkMachine();
            _node.Name = "Loading";
        }


        #endregion // Constructors
    }
}
