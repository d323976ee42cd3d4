/*
 * Network node types. NetworkMachine adds a server type to the tree node, defaulting to the enum's
 * zero value, and NetworkDomain, built from a domain name, fills its machine collection in its
 * constructor and exposes it read-only through Workstations.
 */
using WrapLogger;

namespace View
{
    public class NetworkMachine : TreeViewWithCheckBoxes.TreeViewNode
    {
        private EnumerateNetworkMachines.ServerType _serverType;

        public EnumerateNetworkMachines.ServerType ServerType
        {
            get { return _serverType; }
            set { _serverType = value; }
        }

        public NetworkMachine() : base()
        {
            _serverType = default(EnumerateNetworkMachines.ServerType);
        }

        public NetworkMachine(string name) : base(name)
        {
            _serverType = default(EnumerateNetworkMachines.ServerType);
        }

    }

    public class NetworkDomain : NetworkMachine
    {
        private NetworkMachineCollection _workstations;
        public NetworkMachineCollection Workstations
        {
            get { return _workstations; }
        }

        /// <summary>
        /// Each new instance enumerates again; NetworkTreeViewModel.PopulateChildren creates one
        /// for every domain it loads.
        /// </summary>
        public NetworkDomain(string name)
        {
            base.Name = name;
            // create collection once, fill with data and cache it
            _workstations = new NetworkMachineCollection(EnumerateNetworkMachines.ServerType.SV_TYPE_NT, name);
        }
    }
}
