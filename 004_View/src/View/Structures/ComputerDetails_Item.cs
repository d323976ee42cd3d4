namespace View.Structures
{
    using System;
    using System.Collections.ObjectModel;
    using System.Management;
    using WrapDLL;
    using WrapLogger;

    /// <summary>
    /// One computer that the user added, with its credentials, state, resources and the names and
    /// paths of the programs the tools run on it. Programs are pushed to the computer's
    /// %SYSTEMROOT%\TEMP folder; the UNC form of a path reaches the same folder through the
    /// computer's ADMIN$ share, except on this machine, where it is the local folder.
    /// </summary>
    public class ComputerDetails_Item
    {
        private string _name;
        private string _username;
        private string _password;
        private WMIConnect _connectUsingWMI;
        private string _systemRoot;
        /// <summary>The result folder of this item, unique across items and runs.</summary>
        private readonly string _resultFolderName = "BEPT_" + Guid.NewGuid().ToString("N");

        public ComputerDetails_Item(string name, string user, string password, bool isLocalMachine)
        {
            _name = name;
            _username = user;
            _password = password;
            this.isLocalMachine = isLocalMachine;
            State = MACHINE_STATE.VALID;
        }

        // A new name or credentials need a new WMI connection.
        public string Name { get { return _name; } set { _name = value; _connectUsingWMI = null; _systemRoot = null; } }
        public string Username { get { return _username; } set { _username = value; _connectUsingWMI = null; } }
        public string Password { get { return _password; } set { _password = value; _connectUsingWMI = null; } }
        public bool isLocalMachine { get; set; }

        public MACHINE_STATE State { get; set; }
        public string StateRemark { get; set; }
        public bool IsValid { get { return State == MACHINE_STATE.VALID; } }

        public WrapRemoteMachine RemoteConnect { get; set; }

        public WMIConnect ConnectUsingWMI
        {
            get
            {
                if (_connectUsingWMI == null)
                {
                    _connectUsingWMI = new WMIConnect(Name, Username, Password, isLocalMachine);
                }
                return _connectUsingWMI;
            }
        }

        public ObservableCollection<ResourceDetails_Item> ResourceDetails { get; set; }
        public ObservableCollection<ResourceDetails_Item> GroupedResourceDetails { get; set; }

        public OS_TYPE Os_Arch { get; set; }
        public OS_NAME Os_Name { get; set; }
        public string Os_Caption { get; set; }

        public string MacGuid { get; private set; }

        public string GetMacGuid()
        {
            MacGuid = ConnectUsingWMI.GetMacGuid();
            return MacGuid;
        }

        public uint MachineDiscoveryProcessId { get; set; }

        /// <summary>The performance progress file, read from here while the discovery runs.</summary>
        public string PerfProgressFilePath { get { return GetPERFProgressPath(); } }

        /// <summary>The path through which this machine reaches the computer's result folder.</summary>
        public string UniqueResultPath { get { return GetResultPath(true); } }

        /// <summary>
        /// Logs the exit code of the machine discovery when it ends. The watch only logs, so one
        /// that cannot start is logged and the discovery goes on.
        /// </summary>
        public void GetProcessExitCode(ManagementScope scope)
        {
            string name = Name;
            try
            {
                ResourceDetails_Item.WatchExitCode(scope, MachineDiscoveryProcessId, exitCode =>
                    Log.LogMessage(exitCode == 0 ? LogLevel.INFO : LogLevel.ERROR,
                        "ComputerDetails_Item::GetProcessExitCode - Machine discovery on {0} exited with code {1}", name, exitCode));
            }
            catch (Exception ex)
            {
                Log.LogMessage(LogLevel.WARNING, "ComputerDetails_Item::GetProcessExitCode - Could not watch the machine discovery on {0}: {1}", name, ex.Message);
            }
        }

        /// <summary>
        /// %SYSTEMROOT%\TEMP on the computer, as a local path there or through its admin share;
        /// this machine's own folder is always given as a local path.
        /// </summary>
        private string GetTempPath(bool unc)
        {
            if (isLocalMachine)
            {
                return Environment.GetEnvironmentVariable("SYSTEMROOT") + @"\TEMP";
            }
            if (unc)
            {
                return @"\\" + Name + @"\ADMIN$\TEMP";
            }
            if (!string.IsNullOrEmpty(_systemRoot))
            {
                return _systemRoot + @"\TEMP";
            }
            // Before the WMI connection is made the query runs on this machine, so only an answer
            // read from the computer itself is kept.
            string systemRoot = ConnectUsingWMI.GetSystemRoot();
            if (ConnectUsingWMI.IsConnectedUsingWMI())
            {
                _systemRoot = systemRoot;
            }
            return systemRoot + @"\TEMP";
        }

        #region Resource discovery

        public string GetRDLauncherExeName()
        {
            return Os_Arch == OS_TYPE.WIN64 ? Constants.RESOURCE_DISCOVERY_EXE_LAUNCHER_x64 : Constants.RESOURCE_DISCOVERY_LAUNCHER_EXE;
        }

        public string GetResourceDiscoveryOutputXMLFileName()
        {
            return Constants.RESOURCEDISCOVERY_XMLOUTPUT_PREFIX + Name;
        }

        /// <summary>The folder the launcher is pushed to, where it writes its output.</summary>
        public string GetRDXMLOutputPath()
        {
            return GetTempPath(false);
        }

        #endregion

        #region Deduplication assessment

        public string GetPDLauncherExeName()
        {
            return Os_Arch == OS_TYPE.WIN64 ? Constants.PDAT_LAUNCHER_EXE_X64 : Constants.PDAT_LAUNCHER_EXE;
        }

        /// <summary>The folder the launcher extracts the collector into.</summary>
        public string GetPDLauncherAbsolutePath(bool unc)
        {
            return GetTempPath(unc) + @"\" + Constants.PDAT_EXTRACT_DIR;
        }

        public string GetPDLauncherAbsolutePathWithProcessName()
        {
            return GetTempPath(false) + @"\" + GetPDLauncherExeName();
        }

        public string GetPDCollectorAbsolutePathWithProcessName()
        {
            return GetPDLauncherAbsolutePath(false) + @"\" + Constants.PDAT_COLLECTOR_BAT;
        }

        /// <summary>The parent of the collector's result\&lt;computer&gt; folders.</summary>
        public string GetResultPath(bool unc)
        {
            return GetTempPath(unc) + @"\" + _resultFolderName;
        }

        /// <summary>The computer's log folder, %SYSTEMROOT%\TEMP\BEPT_LOGS, through its admin share (a local path on this machine).</summary>
        public string GetDebugLogUNCPath()
        {
            return GetTempPath(true) + @"\BEPT_LOGS";
        }

        #endregion

        #region Performance assessment

        public string GetPerfLauncherExeName()
        {
            return Constants.PERF_ASSESS_LAUNCHER_EXE;
        }

        /// <summary>The folder the launcher extracts the machine discovery into.</summary>
        public string GetPerfLauncherAbsolutePath(bool unc)
        {
            return GetTempPath(unc) + @"\" + Constants.PERF_ASSESS_LAUNCHER_EXTRACT_DIR;
        }

        public string GetPerfLauncherAbsolutePathWithProcessName()
        {
            return GetTempPath(false) + @"\" + GetPerfLauncherExeName();
        }

        public string GetMachineDiscoveryAbsolutePathWithProcessName()
        {
            return GetPerfLauncherAbsolutePath(false) + @"\" + Constants.MACHINE_INFO_DISCOVERY;
        }

        public string GetPerformanceDiscoveryOutputXMLFileName()
        {
            return Constants.PERFDISCOVERY_XMLOUTPUT_PREFIX + Name;
        }

        /// <summary>The folder the launcher is pushed to, where the discovery writes its output.</summary>
        public string GetPERFXMLOutputPath()
        {
            return GetTempPath(false);
        }

        public string GetPERFProgressPath()
        {
            return GetTempPath(true) + @"\" + Constants.PERFDISCOVERY_PROGRESS;
        }

        #endregion
    }
}
