namespace View.Structures
{
    using System;
    using System.Collections.Generic;
    using System.Management;
    using System.Text.RegularExpressions;

    /// <summary>
    /// One resource selected on a computer, with the state and results of its assessment.
    /// </summary>
    public class ResourceDetails_Item : IDisposable
    {
        private string _resultFolderName;
        private ManagementEventWatcher _exitWatcher;

        public ResourceDetails_Item()
        {
            State = RESOURCE_STATE.VALID;
            // Nothing sets these two, so every collector gets the same values: 128 KB segments
            // and every file name.
            SegSize = 128;
            IncludeFileList = "*";
        }

        public string Name { get; set; }
        public string HostName { get; set; }
        public int OSID { get; set; }
        public ulong Size { get; set; }
        public List<string> SelectionList { get; set; }
        public List<string> ExcludeList { get; set; }

        public RESOURCE_STATE State { get; set; }
        public string StateRemark { get; set; }
        public bool IsValid { get { return State == RESOURCE_STATE.VALID; } }

        /// <summary>The path through which this machine reaches the computer's result folder (ComputerDetails_Item.UniqueResultPath).</summary>
        public string ResultUniquePath { get; set; }

        /// <summary>The resource's result folder: its name made safe as a folder name, made unique.</summary>
        public string ResultFolderName
        {
            get
            {
                if (_resultFolderName == null)
                {
                    _resultFolderName = Regex.Replace(Name ?? string.Empty, @"[^A-Za-z0-9]", "_") + "_" + Guid.NewGuid().ToString("N").Substring(0, 8);
                }
                return _resultFolderName;
            }
        }

        public uint ResProcessId { get; set; }
        public int ExitCode { get; set; }
        public bool IsResourceAnalysisCompleted { get; set; }
        public DateTime AssessmentStartTime { get; set; }
        public DateTime AssessmentEndTime { get; set; }
        public int SegSize { get; set; }
        public string IncludeFileList { get; set; }

        /// <summary>The collector's progress file, read from here while it runs.</summary>
        public string ProgressFilePath
        {
            get { return ResultUniquePath + @"\result\" + HostName + @"\" + ResultFolderName + @"\progress.xml"; }
        }

        /// <summary>The collector's scan log in the result folder copied under Constants.PDMERGE_DIR.</summary>
        public string LogFilePath
        {
            get { return LocalResultPath + @"\scan.log"; }
        }

        /// <summary>The collector's statistics in the result folder copied under Constants.PDMERGE_DIR.</summary>
        public string StatisticsFilePath
        {
            get { return LocalResultPath + @"\statistics.csv"; }
        }

        private string LocalResultPath
        {
            get { return Constants.PDMERGE_DIR + @"\result\" + HostName + @"\" + ResultFolderName; }
        }

        public DedupMegabytesRecord ResourceDedupInfo { get; set; }
        public DedupMegabytesRecord ResourceHeuDedupInfo { get; set; }

        /// <summary>
        /// Sets ExitCode when the collector process ResProcessId ends.
        /// </summary>
        public void GetProcessExitCode(ManagementScope scope)
        {
            Dispose();
            _exitWatcher = WatchExitCode(scope, ResProcessId, exitCode => ExitCode = exitCode);
        }

        /// <summary>
        /// Calls onExit with the exit code of the process when it ends, through WMI's process stop
        /// events on the scope's computer.
        /// </summary>
        internal static ManagementEventWatcher WatchExitCode(ManagementScope scope, uint processId, Action<int> onExit)
        {
            var watcher = new ManagementEventWatcher(scope,
                new WqlEventQuery("SELECT * FROM Win32_ProcessStopTrace WHERE ProcessID = " + processId));
            watcher.EventArrived += (sender, e) =>
            {
                onExit(unchecked((int)(uint)e.NewEvent["ExitStatus"]));
                watcher.Stop();
            };
            watcher.Start();
            return watcher;
        }

        /// <summary>
        /// Stops watching the process; the resource's data stays.
        /// </summary>
        public void Dispose()
        {
            if (_exitWatcher != null)
            {
                _exitWatcher.Dispose();
                _exitWatcher = null;
            }
        }
    }
}
