using System.Collections.Generic;

namespace View
{
    /// <summary>
    /// The machines of one type that EnumerateNetworkMachines lists in a domain, each carrying its
    /// type.
    /// </summary>
    public class NetworkMachineCollection : List<NetworkMachine>
    {
        public NetworkMachineCollection(EnumerateNetworkMachines.ServerType serverType, string domain)
        {
            using (EnumerateNetworkMachines machines = new EnumerateNetworkMachines(serverType, domain))
            {
                foreach (EnumerateNetworkMachines.NetworkComputers computer in machines)
                {
                    Add(new NetworkMachine(computer.Name) { ServerType = serverType });
                }
            }
        }
    }

    /// <summary>
    /// The domains of the network; Refresh lists them again.
    /// </summary>
    public class NetworkDomainCollection : List<NetworkDomain>
    {
        public void Refresh()
        {
            Clear();
            using (EnumerateNetworkMachines domains = new EnumerateNetworkMachines(EnumerateNetworkMachines.ServerType.SV_TYPE_DOMAIN_ENUM, null))
            {
                foreach (EnumerateNetworkMachines.NetworkComputers domain in domains)
                {
                    Add(new NetworkDomain(domain.Name) { ServerType = EnumerateNetworkMachines.ServerType.SV_TYPE_DOMAIN_ENUM });
                }
            }
        }
    }
}
