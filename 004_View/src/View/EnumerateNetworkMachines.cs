#region "Imported Namespaces"

using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security.Permissions;

#endregion "Imported Namespaces"

namespace View
{
    /// <summary>
    /// Class to get all accessible computers in the Network.
    /// </summary>
    public class EnumerateNetworkMachines : IEnumerable, IDisposable
    {
        #region "Defines"

        #region "Native Methods from Netapi32.dll"
        internal static class NativeMethods
        {
            /// <summary>
            /// Unicode marshalling makes the string arguments and results wide strings, to match
            /// the layout of the returned records.
            /// </summary>
            [DllImport("Netapi32", CharSet = CharSet.Unicode)]
            extern static internal int NetServerEnum(
                string servername,
                int level,
                out IntPtr bufptr,
                int prefmaxlen,
                out int entriesread,
                out int totalentries,
                uint servertype,
                [MarshalAs(UnmanagedType.LPWStr)]
		string domain,
                IntPtr resume_handle
                );

            /// <summary>
            /// This takes only the buffer pointer, so no character set is needed.
            /// </summary>
            [DllImport("netapi32.dll")]
            extern static internal int NetApiBufferFree(IntPtr buf);
        } //End class NativeMethods.
        #endregion "Native Methods from Netapi32.dll"

        #region "Structure SERVER_INFO_101"
        /// <summary>
        /// Structure of all info of the computers in the network.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct SERVER_INFO_101
        {
            /// <summary>
            /// Field order and types must match the native SERVER_INFO_101 exactly. Reordering them
            /// makes PtrToStructure read the wrong offsets.
            /// </summary>
            public int serverinfo101_platform_id;
            public string serverinfo101_name;
            public int serverinfo101_version_major;
            public int serverinfo101_version_minor;
            public int serverinfo101_type;
            public string serverinfo101_comment;	
        } //End structure SERVER_INFO_101.
        #endregion "Structure SERVER_INFO_101"

        /// <summary>
        /// Enum of server types.
        /// </summary>
        [FlagsAttribute]
        public enum ServerType : uint
        {
            /// <summary>
            /// The values are single bits, so several types can be combined with | and passed as
            /// one mask.
            /// </summary>
            SV_TYPE_WORKSTATION     =0x00000001,   // All workstations (work only with level 101)
            SV_TYPE_SERVER          =0x00000002,   // All servers (work only with level 101)
            SV_TYPE_SQLSERVER       =0x00000004,   // Any server running with Microsoft SQL Server. 
            SV_TYPE_DOMAIN_CTRL     =0x00000008,   // Primary domain controller. 
            SV_TYPE_DOMAIN_BAKCTRL  =0x00000010,   // Backup domain controller. 
            SV_TYPE_TIME_SOURCE     =0x00000020,   // Server running the Timesource service. 
            SV_TYPE_AFP             =0x00000040,   // Apple File Protocol servers. 
            SV_TYPE_NOVELL          =0x00000080,   // Novell servers. 
            SV_TYPE_DOMAIN_MEMBER   =0x00000100,   // Domain Member
            SV_TYPE_PRINTQ_SERVER   =0x00000200,   // Server sharing print queue 
            SV_TYPE_DIALIN_SERVER   =0x00000400,   // Server running a dial-in service. 
            SV_TYPE_XENIX_SERVER    =0x00000800,   // Xenix server 
            SV_TYPE_NT              =0x00001000,   // NT server 
            SV_TYPE_WFW             =0x00002000,   // Server running Windows for Workgroups. 
            SV_TYPE_SERVER_MFPN     =0x00004000,   // Microsoft File and Print for NetWare 
            SV_TYPE_SERVER_NT       =0x00008000,   // Windows NT non DC server 
            SV_TYPE_POTENTIAL_BROWSER=0x00010000,  // Server that can run the browser service. 
            SV_TYPE_BACKUP_BROWSER  =0x00020000,   // Backup browser server. 
            SV_TYPE_MASTER_BROWSER  =0x00040000,   // Master browser server. 
            SV_TYPE_DOMAIN_MASTER   =0x00080000,   // Domain master browser server. 
            SV_TYPE_WINDOWS         =0x00400000,   // Windows server 
            SV_TYPE_DFS             =0x00800000,   // Root of a DFS tree. 
            SV_TYPE_TERMINALSERVER  =0x02000000,   // Terminal Server 
            SV_TYPE_CLUSTER_NT      =0x01000000,   // Server clusters in the domain 
            SV_TYPE_CLUSTER_VS_NT   =0x04000000,   // Cluster virtual servers in the domain 
            SV_TYPE_DCE             =0x10000000,   // IBM DSS (Directory and Security Services) or equivalent 
            SV_TYPE_ALTERNATE_XPORT =0x20000000,   // return list for alternate transport 
            SV_TYPE_LOCAL_LIST_ONLY =0x40000000,   // Return local list only 
            SV_TYPE_DOMAIN_ENUM     =0x80000000
        }

        #endregion "Defines"

        #region "Constructor"
        /// <summary>
        /// Constructor of this class.
        /// </summary>
        /// <param name="serverType">Type of server to list to the NetworkComputers array.</param>
        /// <param name="domain">Domain to list the pcs to the NetworkComputers array.</param>
        public EnumerateNetworkMachines(ServerType serverType, string domain) :
            this(uint.Parse(Enum.Format(typeof(ServerType), serverType, "x"), System.Globalization.NumberStyles.HexNumber), domain)
        { }

        /// <summary>
        /// Last error in the enumeration.
        /// </summary>
        private string lastError = "";

        /// <summary>
        /// The main constructor of this class to do all the job.
        /// </summary>
        /// <param name="serverType">Type of server to list to the NetworkComputers array.</param>
        /// <param name="domainName">Domain to list the pcs to the NetworkComputers array.</param>
        public EnumerateNetworkMachines(uint serverType, string domainName)
        {
            string tag = "NetworkResource::EnumerateNetworkMachines";
            int entriesRead;
            int totalEntries;
            int status;
            IntPtr buffer = IntPtr.Zero;
            Type type = typeof(SERVER_INFO_101);

            try
            {
                // A null server name queries the local computer. Level 101 must match the
                // SERVER_INFO_101 layout. Passing -1 as the preferred maximum lets the API
                // allocate the buffer size itself. With a zero resume handle only one call is
                // made, so no continuation is fetched.
                status = NativeMethods.NetServerEnum(null, 101, out buffer, -1, out entriesRead, out totalEntries, serverType, domainName, IntPtr.Zero);

                // With ERROR_MORE_DATA the buffer still holds entriesRead valid records, so they
                // are copied the same way as on success.
                if (status == 0 || status == ERROR_MORE_DATA)
                {
                    // The array is sized by entriesRead, not totalEntries, so Length can be lower
                    // than the total the API reports.
                    computers = new NetworkComputers[entriesRead];
                    SERVER_INFO_101 sInfo;

                    // The address is kept as a long so the offset arithmetic works in both 32-bit
                    // and 64-bit processes.
                    long ptr = buffer.ToInt64();
                    Log.LogMessage(WrapLogger.LogLevel.DEBUG, "{0} - NetServerEnum called with success and entries read = {1}", tag, entriesRead);
	            for (int i = 0; i < entriesRead; i++)
                    {
                        IntPtr pNode = new IntPtr(ptr);
                        // The marshaller turns each native string into a managed string, so the
                        // copied records stay usable after the native buffer is freed in the
                        // finally block.
                        sInfo = (SERVER_INFO_101)Marshal.PtrToStructure(pNode, type);
                        computers[i] = new NetworkComputers(sInfo);
                        // Advance by the marshalled record size, because the buffer holds the
                        // records back to back. On a 64-bit process that size is 40 bytes (an int
                        // padded to 8, a pointer, three ints padded to 32, a pointer), so record i
                        // starts at buffer + 40 * i. On a 32-bit process it is 24 bytes.
                        ptr += Marshal.SizeOf(type);
                    }

                    if (status == ERROR_MORE_DATA)
                    {
                        Log.LogMessage(WrapLogger.LogLevel.WARNING, "{0} - More entries available!!! ", tag);
                    }
                    Log.LogMessage(WrapLogger.LogLevel.DEBUG, "{0} - Total entries = {1}, Enumerated entries = {2}, Entires read = {3}", tag, totalEntries, entriesRead, computers.Length);
                }
                else
                {
                    // On failure computers stays null. Length then reports 0, enumeration yields
                    // nothing, and LastError holds the text.
                    switch (status)
                    {
                        case ERROR_ACCESS_DENIED:
                            lastError = "Access was denied";
                            break;
                        default:
                            lastError = "Unknown error code " + status;
                            break;
                    }
                    Log.LogMessage(WrapLogger.LogLevel.ERROR, "{0} - NetServerEnum Failed with error : {1}", tag, lastError);
                    return;
                }
            }
            finally
            {
                // This runs on every path, including the error return and any exception from
                // marshalling, so the buffer from NetServerEnum is always released here. Nothing
                // later reads the buffer.
                NativeMethods.NetApiBufferFree(buffer);
                buffer = IntPtr.Zero;
            }
        }

        /// <summary>
        /// The finalizer passes false, so it touches no managed fields. No unmanaged memory is held
        /// after the constructor returns.
        /// </summary>
        ~EnumerateNetworkMachines()
        {
            Dispose(false);
        }
        #endregion "Constructor"

        #region "Consts Error"
	/// <summary>
	/// These are the Win32 error codes NetServerEnum returns for access denied and partial results.
	/// </summary>
	private const int ERROR_ACCESS_DENIED = 5;
	private const int ERROR_MORE_DATA=234;
        #endregion "Consts Error"

        #region "Properties"

        /// <summary>
        /// Count of items in the computers array.
        /// </summary>
        /// <value>The Length.</value>
        public int Length
        {
            get
            {
                // computers is null after a failed enumeration or after Dispose.
                if (computers != null)
                    return computers.Length;
                else
                    return 0;
            }
        }

        /// <summary>
        /// Last error obtained.
        /// </summary>
        /// <value>The Last Error.</value>
        public string LastError
        {
            get
            {
                return lastError;
            }
        } //End property LastError.

        #endregion "Properties"

        #region "Methods"

        /// <summary>
        /// Get the NetworkMachinesEnumerator object containing the network computers.
        /// </summary>
        /// <returns></returns>
        public IEnumerator GetEnumerator()
        {
            // The enumerator shares this array rather than copying it. An enumerator made before
            // Dispose keeps the old array.
            return (IEnumerator)(new NetworkMachinesEnumerator(computers));
        }

        /// <summary>
        /// Dipose the internal computers array.
        /// </summary>
	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}

        /// <summary>
        /// Dipose the internal computers array.
        /// </summary>
        /// <param name="disposing">If is Disposed or not.</param>
	protected virtual void Dispose(bool disposing)
	{
		// Only the managed array is dropped. After that Length is 0 and new enumerators yield
		// nothing.
		if (disposing)
		{
                        // do standard disposing
                        if (computers != null) computers = null;
		}
	}

        #endregion "Methods"

        #region "Indexer"

        public NetworkComputers this[int item]
        {
            get
            {
                // The index must be within 0 to Length - 1.
                return computers[item];
            }
        }
        #endregion "Indexer"

        #region "Variables"

        /// <summary>
        /// Array of NetworkComputers.
        /// </summary>
        private NetworkComputers[] computers = null;

        #endregion "Variables"

        #region "NetworkComputers"

        /// <summary>
        /// Structure of the Network Computers.
        /// </summary>
        public struct NetworkComputers
        {
            /// <summary>
            /// SERVER_INFO_101 object of the informations to a network computer.
            /// </summary>
            private SERVER_INFO_101 computerInfo;

            /// <summary>
            /// Constructor that make the binding with a serverInfo.
            /// </summary>
            /// <param name="machineInfo">Machine info to save in this object.</param>
            internal NetworkComputers(SERVER_INFO_101 machineInfo)
            {
                this.computerInfo = machineInfo;
            }

            /// <summary>
            /// Name of the computer.
            /// </summary>
            /// <value>The Name.</value>
            public string Name
            {
                get
                {
                    return computerInfo.serverinfo101_name;
                }
            }

            /// <summary>
            /// Comment of the computer.
            /// </summary>
            /// <value>The Comment.</value>
            public string Comment
            {
                get
                {
                    return computerInfo.serverinfo101_comment;
                }
            }

            /// <summary>
            /// Version major of the computer.
            /// </summary>
            /// <value>The Version Major.</value>
            public int VersionMajor
            {
                get
                {
                    return computerInfo.serverinfo101_version_major;
                }
            }

            /// <summary>
            /// Version minor of the computer.
            /// </summary>
            /// <value>The Version Minor.</value>
            public int VersionMinor
            {
                get
                {
                    return computerInfo.serverinfo101_version_minor;
                }
            }
        } //End struct NetworkComputers.

        #endregion "NetworkComputers"

        #region "NetworkMachinesEnumerator"
        /// <summary>
        /// Enumerator for NetworkComputers.
        /// </summary>
        public class NetworkMachinesEnumerator : IEnumerator
        {
            /// <summary>
            /// Internal array of NetworkComputers.
            /// </summary>
            private NetworkComputers[] _networkComputerArray;

            /// <summary>
            /// Index of the network computers.
            /// </summary>
            private int _indexer;

            /// <summary>
            /// Constructor to make the bind with the NetworkComputers array.
            /// </summary>
            /// <param name="networkComputers">NetworkComputers object to bind.</param>
            internal NetworkMachinesEnumerator(NetworkComputers[] networkComputers)
            {
                this._networkComputerArray = networkComputers;
                // -1 places the enumerator before the first element, as IEnumerator requires.
                this._indexer = -1;
            }

            #region "IEnumerator Implementation"
            public void Reset()
            {
                this._indexer = -1;
            }

            public object Current
            {
                get
                {
                    // This is valid only after MoveNext has returned true.
                    return _networkComputerArray[this._indexer];
                }
            }

            public bool MoveNext()
            {
                // This case occurs when the enumeration failed or the owner was disposed. The
                // enumerator then behaves as an empty sequence.
                if (_networkComputerArray == null)
                    return false;

                // The index stops at Length, so further calls after the end keep returning false
                // instead of moving past it.
                if (_indexer < _networkComputerArray.Length)
                    _indexer++; //Next NetworkComputers.

                if (_indexer == _networkComputerArray.Length)
                    return false; //end of array.
                else
                    return true;
            }
            #endregion "IEnumerator Implementation"
        } //End class NetworkMachinesEnumerator.
        #endregion "NetworkMachinesEnumerator"
    } //End class EnumerateNetworkMachines.
} //End namespace View.

//End Source code.
