/*
 * Drives a backup-assessment run across the machines held in
 * AllInformation.ComputerItemsCollection, using WMI and the WrapRemotePushAndExecute wrapper.
 * LaunchCollector first calls ExtractPDAT to push and unpack the launcher on each usable machine,
 * then starts one pdcollector process per selected resource and records its process id. Polling
 * IsAnalysisCompleted later harvests each finished resource: it copies the result folder into
 * Constants.PDMERGE_DIR\result, parses the statistics CSV and scan.log, and removes remote
 * leftovers. AbortAnalysis kills collectors that are still running. PrepareToUsagePage then
 * validates results, computes the overall run time and merges dedup figures through pdmerge.
 * PrepareToReportPage projects those figures into the chart and table data in AllInformation; it
 * depends on the GlobalDedupInfo and GroupedResourceDetails that the merge step fills, so the
 * usage step has to run first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Permissions;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using View.Structures;
using WrapDLL;
using WrapLogger;
using View;

namespace View
{
    /// <summary>
    /// Contains the algorithm to Analyze the selcted resource on selected Computers. 
    /// </summary>
    public class AnalyzerAlgorithm
    {
        /// <summary>
        /// Becomes true after the first LaunchPDMerge call has tried to extract pdmerge into
        /// Constants.PDMERGE_DIR. Later merges on the same instance skip that step and run the
        /// already extracted executable. The constructor sets it to false.
        /// </summary>
        bool _pdmergeextractiondone;
        
        /// <summary>
        /// Global variable to store the user provided usage information
        /// </summary>
        public Usage_Information UsageInfo
        {
            get
            {
                // Reads straight through to AllInformation. Nothing is stored on this class, so
                // the property throws NullReferenceException whenever AllInformation has been set
                // to null.
                return AllInformation.UsageInfo;
            }
            set
            {
                // Writes straight into AllInformation.UsageInfo. PrepareToReportPage reads that
                // same field when it passes the usage settings to CalculateHeuristicsMegabytes.
                AllInformation.UsageInfo = value;
            }
        }

        /// <summary>
        /// Global variable that store the internal structure to collect all the information related to conmputer
        /// resources, analysis status and failure info etc.
        /// </summary>
        public AllInfo AllInformation 
        { 
            // Every method in the class reads and writes this shared object: machines, resources,
            // failure and dedup tables, and chart data. Assigning a new instance replaces all of
            // that state at once.
            get; 
            set; 
        }
        
        /// <summary>
        /// Checks for every resource whether pdcollector is still running on the remote machine. For each resource
        /// whose collection has finished, the result and debug log folders are fetched.
        /// </summary>
        /// <returns>Return true, if no collection is running any more, else returns false</returns>
        public bool IsAnalysisCompleted
        {
            get
            {
                // Starts as true and is cleared only when some resource's collector process is
                // still running. Skipped machines, unreachable machines and resources that have
                // already been harvested never make the result false.
                bool status = true;
                long iReturnval = 0;

                string MethodName = "AnalyserAlgorithm::IsAnalysisCompleted";

                CultureInfo saveCultureInfo = Thread.CurrentThread.CurrentCulture;
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                Log.LogMessage(LogLevel.DEBUG, " {0} culture infor : before {1}, after = {2}", MethodName, saveCultureInfo.EnglishName, Thread.CurrentThread.CurrentCulture.EnglishName);


                try
                {
                    foreach (ComputerDetails_Item comp in AllInformation.ComputerItemsCollection)
                    {
                        Log.LogMessage(LogLevel.DEBUG, " {0} called for {1}, state = {2}", MethodName, comp.Name, comp.IsValid);
                        // Machines flagged invalid and machines with no selected resources are
                        // passed over. They take no part in the completion result.
                        if (!comp.IsValid)
                        {
                            continue;
                        }
                        if (comp.ResourceDetails == null)
                        {
                            continue;
                        }
                        // Reuses an existing WMI connection and otherwise tries to reconnect once.
                        // If that fails, the machine is marked PD_LAUNCH_FAILED and none of its
                        // resources are examined, so a polling loop does not wait on a machine it
                        // cannot reach.
                        if (!comp.ConnectUsingWMI.IsConnectedUsingWMI() && !comp.ConnectUsingWMI.Connect())
                        {
                            Log.LogMessage(LogLevel.ERROR, "{0} -Unable to connect to remote machine {1} using WMI", MethodName, comp.Name);
                            comp.State = MACHINE_STATE.PD_LAUNCH_FAILED;
                            comp.StateRemark = Resources.Strings.Error_PushRunAssessment;
                            continue;
                        }

                        foreach (ResourceDetails_Item item in comp.ResourceDetails)
                        {
                            Log.LogMessage(LogLevel.DEBUG, "{0} - iterating resources for computer {1} : {2}, {3}",
                                                            MethodName, comp.Name, item.Name, item.IsValid);

                            // A resource that has been harvested stays marked, so later polls skip
                            // it. Its result folder is fetched and its files are parsed at most
                            // once.
                            if (item.IsResourceAnalysisCompleted)
                            {
                                continue;
                            }

                            // Asks WMI whether the process id that LaunchCollector stored for this
                            // resource is still alive. If it is not, the collector is treated as
                            // finished and its results are collected in this pass.
                            if (!comp.ConnectUsingWMI.IsProcessRunning(item.ResProcessId.ToString()))
                            {

                                {
                                    string arguments = "";
                                    string DestPdMergeEXELocalAppDataPath;
                                    string ResultLocation, PdDebugResultDir, pdResultLoc;

                                    // A negative exit code marks the collection invalid and sets
                                    // the resource as completed. The block below still runs, so
                                    // the result folder is still fetched and parsed for such a
                                    // resource.
                                    if (item.ExitCode < 0)
                                    {
                                        Log.LogMessage(LogLevel.ERROR, "{0} - pdcollector.bat returned {1} for machine {2} resource {3}", MethodName, item.ExitCode, comp.Name, item.Name);
                                        item.State = RESOURCE_STATE.INVALID_COLLECTION;

                                        // Maps known PDCollectorExitStatus values to user
                                        // messages. The two memory statuses share one message, and
                                        // any other negative code gets the generic assessment
                                        // error.
                                        switch (item.ExitCode)
                                        {
                                            case (int)PDCollectorExitStatus.MEMORY_ALLOCATION_FAILED:
                                            case (int)PDCollectorExitStatus.MEMORY_OUT_OF_BOUNDS:
                                                {
                                                    item.StateRemark = Resources.Strings.Error_MemoryOutRun;
                                                    break;
                                                }
                                            case (int)PDCollectorExitStatus.INTERNAL_ERROR:
                                                {
                                                    item.StateRemark = Resources.Strings.Error_InternalError;
                                                    break;
                                                }
                                            case (int)PDCollectorExitStatus.SNAP_FAILED:
                                                {
                                                    item.StateRemark = Resources.Strings.Error_SnapFailure;
                                                    break;
                                                }
                                            default:
                                                {
                                                    item.StateRemark = Resources.Strings.Error_RunAssessment;
                                                    break;
                                                }
                                        }
                                        // Appends the raw code to whichever message was chosen.
                                        // For example, a remark "M" with exit code -3 becomes "M
                                        // Error code: -3", with two spaces before "Error".
                                        item.StateRemark = string.Format("{0}  Error code: {1}", item.StateRemark,item.ExitCode);
                                        item.IsResourceAnalysisCompleted = true;
                                    }
                                    else
                                    {
                                        // Any exit code of zero or more, including the initial
                                        // value if none was read, marks the resource as valid
                                        // before its results are fetched.
                                        item.State = RESOURCE_STATE.VALID;
                                    }

                                    {
                                        arguments = string.Empty;
                                        // The local destination is PDMERGE_DIR\result\<computer>.
                                        // BuildPdMergeResourcePath later names results as
                                        // result\<host>\<ResultFolderName>, relative to
                                        // PDMERGE_DIR, which LaunchPDMerge uses as the pdmerge
                                        // working directory.
                                        DestPdMergeEXELocalAppDataPath = Constants.PDMERGE_DIR + @"\result";
                                        ResultLocation = Path.Combine(DestPdMergeEXELocalAppDataPath, comp.Name);
                                        // Debug logs from a remote machine land in
                                        // DEBUG_LOGS_LOCAL_PATH\<computer>. The remote source is
                                        // built from GetResultPath(true) plus
                                        // result\<computer>\<ResultFolderName>, the folder name
                                        // LaunchCollector passed as --resourcename.
                                        PdDebugResultDir = Constants.DEBUG_LOGS_LOCAL_PATH + "\\" + comp.Name;
                                        pdResultLoc = comp.GetResultPath(true) + "\\result\\" + comp.Name + "\\" + item.ResultFolderName;
                                        // Creates the local per-computer result directory before
                                        // the copy so that the copy has a destination.
                                        // CreateDirectory also builds any missing parent
                                        // directories.
                                        if (!Directory.Exists(ResultLocation))
                                        {
                                            Directory.CreateDirectory(ResultLocation);
                                        }
                                        // This value comes from the application-wide property bag.
                                        // It is handed to the wrapper, as every other wrapper
                                        // construction in this class does.
                                        string LogInfo = (string)Application.Current.Properties["LogInformation"];

                                        Log.LogMessage(LogLevel.DEBUG, "{0} - Assessment for computer:Resource {1}:{2} is completed ", MethodName, comp.Name, item.Name);
                                        Log.LogMessage(LogLevel.DEBUG, "{0} - Trying to fetch the result dir {1}", MethodName, pdResultLoc);


                                        // extract pdlauncher output and push the debug logs from client
                                        using (WrapRemotePushAndExecute pushAndExecObj = new WrapRemotePushAndExecute(comp.Name, comp.GetPDLauncherExeName(), arguments, LogInfo))
                                        {
                                            try
                                            {
                                                if (pushAndExecObj == null)
                                                {
                                                    Log.LogMessage(LogLevel.ERROR, "{0} - Failed to create instance of remote push and execute for machine {1}", MethodName, comp.Name);
                                                    item.State = RESOURCE_STATE.INVALID_COLLECTION;
                                                    item.StateRemark = Resources.Strings.Error_PushRunAssessment;
                                                    continue;
                                                }
                                                else
                                                {

                                                    Log.LogMessage(LogLevel.DEBUG, "{0} - Get results for {1}:{2}", MethodName, item.HostName, item.Name);

                                                    // A non-zero return means the result folder could
                                                    // not be copied. The continue skips the line that
                                                    // marks the resource complete, so the next poll
                                                    // tries the copy again. On success, GetStatistics
                                                    // and WriteScanLog read the resource's statistics
                                                    // and log files.
                                                    iReturnval = pushAndExecObj.WrapGetRemoteDir(pdResultLoc, ResultLocation);

                                                    if (0 != iReturnval)
                                                    {
                                                        Log.LogMessage(LogLevel.ERROR, "{0} - Failed to copy result folder for computer {1} and Resource {2}", MethodName, comp.Name, item.Name);
                                                        item.State = RESOURCE_STATE.INVALID_COLLECTION;
                                                        item.StateRemark = Resources.Strings.Error_PushRunAssessment;
                                                        continue;
                                                    }
                                                    // parse the scan.log and statistics.csv
                                                    GetStatistics(item);
                                                    // WriteScanLog and GetStatistics catch and log their
                                                    // own exceptions, so a missing statistics or log
                                                    // file never stops the harvest of this resource.
                                                    WriteScanLog(item);

                                                    // Only remote machines have their debug logs pulled
                                                    // and their remote folders deleted. For the local
                                                    // machine the result folder is copied but left where
                                                    // it was.
                                                    if (!comp.isLocalMachine)
                                                    {
                                                        if (!Directory.Exists(PdDebugResultDir))
                                                        {
                                                            Directory.CreateDirectory(PdDebugResultDir);
                                                        }
                                                        // A failed log copy is logged but not treated as
                                                        // fatal. In that case the remote debug log folder is
                                                        // not deleted, while the remote result folder below
                                                        // is still removed.
                                                        iReturnval = pushAndExecObj.WrapGetRemoteDir(comp.GetDebugLogUNCPath(), PdDebugResultDir);
                                                        if (0 != iReturnval)
                                                        {
                                                            Log.LogMessage(LogLevel.ERROR, "{0} - Failed to copy logs folder for computer {1} ", MethodName, comp.Name);
                                                            // don't exit incase of error
                                                        }
                                                        else
                                                        {
                                                            iReturnval = pushAndExecObj.WrapDeleteResultDirectory(comp.GetDebugLogUNCPath(), true);
                                                        }

                                                        // Remove the Cabfile from the remote share
                                                        iReturnval = pushAndExecObj.WrapDeleteResultDirectory(pdResultLoc, true);

                                                        // Releases the wrapper's remote session after both
                                                        // deletions. The return codes of the deletions and
                                                        // of this call are stored but never checked.
                                                        iReturnval = pushAndExecObj.WrapCleanup();
                                                    }
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                // Catches any exception from the wrapper calls.
                                                // Execution then leaves the using block and reaches
                                                // the completion flag, so a resource that threw here
                                                // is not retried.
                                                Log.LogMessage(LogLevel.ERROR, "{0} - Unable to delete result directory: {1} Exception trace : {2}", MethodName, pdResultLoc, ex.Message);
                                            }
                                        }
                                        // Reached after a successful copy, and also after an
                                        // exception caught above. It is not reached through the
                                        // continue paths.
                                        item.IsResourceAnalysisCompleted = true;
                                    }
                                }
                            }
                            else
                            {
                                // Any collector still running keeps the whole property false. The
                                // loop goes on, so resources that have finished are still
                                // harvested in this same pass.
                                status = false;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An exception here ends the pass early. The property returns whatever value
                    // status held at that moment.
                    Log.LogMessage(LogLevel.ERROR, "{0} : Exception met: {1}", MethodName, ex.Message);
                }
                return status;
            }
        }

        /// <summary>
        /// Kills the pdcollector processes that are still running on the connected machines.
        /// </summary>
        /// <returns>Return false, if a running process could not be killed, else returns true</returns>
        public bool AbortAnalysis
        {
            get
            {
                bool status = true;
                // Reading this property has side effects. It first raises the application-wide
                // HasErrorLog flag and then kills processes, so each read is an abort attempt and
                // not a query.
                Application.Current.Properties["HasErrorLog"] = true;
                string MethodName = "AnalyserAlgorithm::isAnalysisRunning";

                try
                {
                    foreach (ComputerDetails_Item comp in AllInformation.ComputerItemsCollection)
                    {
                        // Unlike the other loops, this one does not try to reconnect. Machines
                        // whose WMI connection is already closed are skipped, and their collectors
                        // are left running.
                        if (!comp.ConnectUsingWMI.IsConnectedUsingWMI())
                        {
                            Log.LogMessage(LogLevel.DEBUG, "{0} -Unable to connect to remote machine {1} using WMI", MethodName, comp.Name);
                            continue;
                        }
                        if (comp.ResourceDetails == null)
                        {
                            Log.LogMessage(LogLevel.DEBUG, "{0} -Resource details not found for {1}", MethodName, comp.Name);
                            continue;
                        }

                        foreach (ResourceDetails_Item item in comp.ResourceDetails)
                        {
                            // Only resources whose stored process id is still running are killed.
                            // Resource and machine state are left unchanged.
                            if (comp.ConnectUsingWMI.IsProcessRunning(item.ResProcessId.ToString()))
                            {
                                //when killing process don't indicate error.we are stopping app processing.
                                if (!comp.ConnectUsingWMI.KillRunningProcess(item.ResProcessId.ToString()))
                                {
                                    // One failed kill makes the result false, but the loops keep
                                    // going so every other running collector is still attempted.
                                    status = false;
                                    Log.LogMessage(LogLevel.ERROR, "{0} -Unable to kill pdlauncher on remote machine {1} using WMI", MethodName, comp.Name);
                                }
                                else
                                {
                                    Log.LogMessage(LogLevel.DEBUG, "{0} -Killed pdlauncher on remote machine {1} for resource {2} using WMI", MethodName, comp.Name, item.Name);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.LogMessage(LogLevel.ERROR, "{0} : {1}", MethodName, ex.Message);
                }
                return status;
            }
        }

        #region Private functions
        /// <summary>
        /// default constructor
        /// </summary>
        public AnalyzerAlgorithm()
        {            
            AllInformation = null;
            // Starts with a fresh AllInfo holding no machines, and with the pdmerge extraction not
            // yet done.
            AllInformation = new AllInfo();
            _pdmergeextractiondone = false;
        }

        /// <summary>
        /// Extract the pdcollector binary from the PDCollectorExe resource and push it on the remote machine. It also executes 
        /// the push thus extracted pdcollector to start the Backup Assessment.
        /// </summary>
        public void LaunchCollector()
        {
            string MethodName = "AnalyzerAlgorithm::LaunchCollector";
            // The logger is read from the property bag only to decide, at each resource, whether
            // debug switches are added to the collector command line.
            WrapLogger.WrapLogger logObj = (WrapLogger.WrapLogger)Application.Current.Properties["WrapLogger"];
            // first extract the self extracting exe.. pdat
            ExtractPDAT();

            // ExtractPDAT has already run over all machines by this point, so the pdcollector
            // executable exists on each machine that was reachable before any collector is
            // started.
            foreach (ComputerDetails_Item comp in AllInformation.ComputerItemsCollection)
            {
                Log.LogMessage(LogLevel.DEBUG, "{0} - Launching Collector for {1} machines", MethodName, AllInformation.ComputerItemsCollection.Count);
                // Machines with bad credentials or nothing selected are skipped. Their state is
                // left for ValidateResourceDetails to report later.
                if (!comp.IsValid || comp.ResourceDetails == null)
                {
                    Log.LogMessage(LogLevel.DEBUG, "{0} -  Skipping Launch collector for machine {1} as machine has invalid cred or no resources selected for scan.", MethodName, comp.Name);
                    continue;
                }

                try
                {
                    // A machine that cannot be reached is marked PD_LAUNCH_FAILED with a generic
                    // remark, and none of its resources are launched.
                    if (!comp.ConnectUsingWMI.IsConnectedUsingWMI() && !comp.ConnectUsingWMI.Connect())
                    {
                        Log.LogMessage(LogLevel.ERROR, "{0} - Unable to connect to remote machine {1} using WMI, skipping launch collector", MethodName, comp.Name);
                        comp.State = MACHINE_STATE.PD_LAUNCH_FAILED;
                        comp.StateRemark = Resources.Strings.Error_PushRunAssessment;
                        continue;
                    }


                    string LogInfo = (string)Application.Current.Properties["LogInformation"];

                    foreach (ResourceDetails_Item item in comp.ResourceDetails)
                    {
                        try
                        {
                            #region TO CREATE PDCOLLECTOR ARGUMENT STRING
                            string arguments;
                            StringBuilder includeArgs = new StringBuilder();

                            //including all the file types selected by the user.
                            //we have to pass --include option with resources names as pdcollector accepts resources names with --include
                            //option.
                            foreach (string s in item.SelectionList)
                            {
                                // Builds the include list. SelectionList {"C:\Program Files",
                                // "C:\Users"} yields --include="C:\Program Files,C:\Users". With
                                // an empty SelectionList, the Remove call below has a start index
                                // of -1 and throws, and the resource is then marked invalid by the
                                // catch at 414.
                                includeArgs.Append(s);
                                includeArgs.Append(",");//item path is separated by "," to provide a path list to pdcollector for e.g. C:\Program Files,C:\Users
                            }
                            includeArgs.Remove(includeArgs.Length - 1, 1); // Remove the last ","
                            arguments = @"--include=""" + includeArgs.ToString() + @"""";

                            // An empty ExcludeList gives no --exclude argument at all.
                            if (item.ExcludeList != null && item.ExcludeList.Count > 0)
                            {
                                // Same pattern as the include list. Each entry is followed by a
                                // comma, the trailing comma is cut, and the closing quote is
                                // added, giving for example --exclude="C:\Temp,D:\Cache".
                                arguments += @" --exclude=""";
                                foreach (string xcludeResources in item.ExcludeList)
                                {
                                    arguments += xcludeResources;
                                    arguments += ",";//item path is separated by "," to provide a path list to pdcollector for e.g. C:\Program Files,C:\Users
                                }
                                arguments = arguments.Remove(arguments.Length - 1, 1); // Remove the last ","
                                arguments += @"""";

                            }

                            // ResultFolderName names the collector's output folder.
                            // IsAnalysisCompleted copies result\<computer>\<ResultFolderName>, and
                            // BuildPdMergeResourcePath refers to that same folder name.
                            arguments += @" --resourcename=""" + item.ResultFolderName + @"""";
                            //parent dir is retunred ,so we have to append \result\computername to it.
                            arguments += @" --output=" + comp.GetResultPath(false);

                            // SegSize and IncludeFileList are appended as they stand, with no
                            // quoting, straight after their switches.
                            arguments += @" --segsize=" + item.SegSize;

                            arguments += @" --file-name-include=" + item.IncludeFileList;
                            // Debug and verbose collector output is requested only when the logger
                            // runs at the DEBUG level.
                            if ((int)LogLevel.DEBUG == logObj.GetLoggingLevel())
                            {
                                arguments += @" --debug=yes --verbose=yes --zprintf=yes";
                            }
                            #endregion

                            // instead of remote push and exec push here 
                            // we are directly creating process so that we avoid multiple remote connections 

                            string pdCollectorPath = comp.GetPDCollectorAbsolutePathWithProcessName();
                           
                            // Logs the full command line. This is the only place the exact
                            // collector arguments for a resource are recorded.
                            Log.LogMessage(LogLevel.DEBUG, "{0} -Computer Name: {1} Resource Name: {2} Process Name {3} Arguments: {4} ", MethodName, comp.Name, item.Name, pdCollectorPath, arguments);

                            uint processID;
                            // If CreateProcess fails, the resource is marked invalid and
                            // ResProcessId keeps whatever value it had before. The 8-second pause
                            // below still applies.
                            if (!comp.ConnectUsingWMI.CreateProcess(pdCollectorPath, arguments, out processID))
                            {
                                item.State = RESOURCE_STATE.INVALID_COLLECTION;
                                item.StateRemark = Resources.Strings.Error_PushRunAssessment;
                                Log.LogMessage(LogLevel.ERROR, "{0} - Failed to create pdcollector process for computer:{1} and resource: {2} ", MethodName, comp.Name, item.Name);
                            }
                            else
                            {
                                // IsAnalysisCompleted and AbortAnalysis both poll and kill through
                                // this stored id.
                                item.ResProcessId = processID;
                                // The watch starts as soon as the process id is known, and the
                                // short wait gives the collector time to fail early, so an exit
                                // code can be read before polling starts.
                                item.GetProcessExitCode(comp.ConnectUsingWMI.ManScope);
                                // A launched resource waits 4 seconds here and 8 more below, 12
                                // seconds in total. A machine with three launched resources
                                // therefore spends at least 36 seconds in this loop.
                                Thread.Sleep(4000);
                            }

                            Thread.Sleep(8000);
                        }
                        catch (Exception ex2)
                        {
                            // Failures for one resource, such as an empty selection list, are
                            // confined to that resource. The loop moves on to the next one.
                            Log.LogMessage(LogLevel.ERROR, "{0} - Exception occured for computer:{1} and resource: {2} Error: {3}", MethodName, comp.Name, item.Name, ex2.Message);
                            item.State = RESOURCE_STATE.INVALID_COLLECTION;
                            item.StateRemark = Resources.Strings.Error_PushRunAssessment;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Failures outside the per-resource try mark the whole machine as
                    // PD_LAUNCH_FAILED.
                    Log.LogMessage(LogLevel.ERROR, "{0} - Collection for server {1} failed with error {2}", MethodName, comp.Name, ex.Message);
                    comp.State = MACHINE_STATE.PD_LAUNCH_FAILED;
                    comp.StateRemark = Resources.Strings.Error_PushRunAssessment;
                }
            }
        }

        /// <summary>
        /// Runs the registry cleanup of pdcollector on every machine and deletes the pdat and result folders
        /// from the remote machines. Remote connections are closed afterwards.
        /// </summary>
        public void LaunchCleanupReg()
        {
            string MethodName = "AnalyzerAlgorithm::LaunchCleanupReg";
            Log.LogMessage(LogLevel.DEBUG, "{0} - Start : ", MethodName);
            try
            {
                // Same skip and reconnect rules as LaunchCollector. The difference is that every
                // machine is disconnected afterwards in the finally block.
                Log.LogMessage(LogLevel.DEBUG, "{0} - Launching Registry cleanup for {1} machines", MethodName, AllInformation.ComputerItemsCollection.Count);
                foreach (ComputerDetails_Item comp in AllInformation.ComputerItemsCollection)
                {
                    try
                    {
                        if (!comp.IsValid || null == comp.ResourceDetails)
                        {
                            continue;
                        }

                        Log.LogMessage(LogLevel.DEBUG, "{0} - calling IsConnectedUsingWMI() : ", MethodName);

                        if (!comp.ConnectUsingWMI.IsConnectedUsingWMI() && !comp.ConnectUsingWMI.Connect())
                        {
                            Log.LogMessage(LogLevel.ERROR, "{0} - Unable to connect to remote machine {1} using WMI", MethodName, comp.Name);
                            continue;
                        }

                        string LogInfo = (string)Application.Current.Properties["LogInformation"];

                        try
                        {
                            // Runs the same pdcollector executable that LaunchCollector starts,
                            // but only with --clean, to undo its registry changes.
                            string arguments = @"--clean";
                            uint processID;

                            string PD_COLLECTOR_BAT_ABSOLUTEPATH = comp.GetPDCollectorAbsolutePathWithProcessName();

                            Log.LogMessage(LogLevel.DEBUG, "{0} : Cleaning for computer {1}", MethodName, comp.Name);
                            Log.LogMessage(LogLevel.DEBUG, "{0} : PD_COLLECTOR_BAT_ABSOLUTEPATH = {1}", MethodName, PD_COLLECTOR_BAT_ABSOLUTEPATH);
                            Log.LogMessage(LogLevel.DEBUG, "{0} : PD_COLLECTOR_BAT_ABSOLUTEPATH arguments = {1}", MethodName, arguments);

                            Log.LogMessage(LogLevel.DEBUG, "{0} - creating process for cleanup: ", MethodName);
                            if (!comp.ConnectUsingWMI.CreateProcess(PD_COLLECTOR_BAT_ABSOLUTEPATH, arguments, out processID))
                            {
                                Log.LogMessage(LogLevel.ERROR, "Failed to launch clean registry using pdcollector");
                            }
                            else
                            {
                                // Blocks the calling thread, polling every 2 seconds with no upper
                                // limit, until the cleanup process has ended. Only then are its
                                // folders deleted.
                                while (comp.ConnectUsingWMI.IsProcessRunning(processID.ToString()))
                                {
                                    Log.LogMessage(LogLevel.DEBUG, "{0} - Sleeping in CleanUp for Computer  {1} ", MethodName, comp.Name);
                                    Thread.Sleep(2000);
                                }
                            }
                           
                            // This wrapper instance is used only for the two remote deletions
                            // below. Its constructor is given the collector's bat name and the
                            // --clean arguments.
                            using (WrapRemotePushAndExecute pushAndExecObj = new WrapRemotePushAndExecute(comp.Name, Constants.PDAT_COLLECTOR_BAT, arguments, LogInfo))
                            {
                                if (pushAndExecObj == null)
                                {
                                    Log.LogMessage(LogLevel.ERROR, "{0} - Failed to create instance of remote push and execute for machine {1}", MethodName, comp.Name);
                                    continue;
                                }

                                // Deletes the launcher folder that ExtractPDAT unpacked and then
                                // the result tree. Both return codes are ignored.
                                var remoteDir = comp.GetPDLauncherAbsolutePath(true);
                                Log.LogMessage(LogLevel.DEBUG, "{0} - Deleting pdat folder {1}", MethodName, remoteDir);
                                //Delete the directory on remote machine.
                                pushAndExecObj.WrapDeleteResultDirectory(remoteDir, true);

                                var remotePath = comp.GetResultPath(true);
                                Log.LogMessage(LogLevel.DEBUG, "{0} - Deleting result folder {1}", MethodName, remotePath);
                                pushAndExecObj.WrapDeleteResultDirectory(remotePath, true);
                            }
                        }
                        catch (Exception ex2)
                        {
                            Log.LogMessage(LogLevel.ERROR, "{0} - Exception occured for computer:{1}  Error: {2}", MethodName, comp.Name, ex2.Message);
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.LogMessage(LogLevel.ERROR, "{0} - Collection for server {1} failed with error {2}", MethodName, comp.Name, ex.Message);
                    }
                    finally
                    {
                        // The finally block runs even after the continue statements inside the
                        // try. Every machine visited in this loop, skipped or not, has
                        // RemoteConnect disconnected, cleaned up and cleared.
                        if (null != comp.RemoteConnect)
                        {
                            comp.RemoteConnect.WrapDisconnect();
                            comp.RemoteConnect.WrapCleanup();
                            comp.RemoteConnect = null;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.LogMessage(LogLevel.ERROR, "{0} - Exception occured   Error: {1}", MethodName, ex.Message);
            }
            Log.LogMessage(LogLevel.DEBUG, "{0} - End : ", MethodName);
        }

        /// <summary>
        /// Runs the registry cleanup of pdcollector on every valid machine and waits for it to finish.
        /// </summary>
        public void PDATRegCleanup()
        {
            string MethodName = "AnalyzerAlgorithm::PDATRegCleanup";
            Log.LogMessage(LogLevel.DEBUG, "{0} - Start : ", MethodName);
            try
            {
                // Same registry cleanup as LaunchCleanupReg, but remote folders are not deleted
                // and RemoteConnect is not closed, so later steps can still use them.
                Log.LogMessage(LogLevel.DEBUG, "{0} - Launching Registry cleanup for {1} machines", MethodName, AllInformation.ComputerItemsCollection.Count);
                foreach (ComputerDetails_Item comp in AllInformation.ComputerItemsCollection)
                {
                    if (!comp.IsValid || null == comp.ResourceDetails)
                    {
                        continue;
                    }

                    try
                    {
                        Log.LogMessage(LogLevel.DEBUG, "{0} - calling IsConnectedUsingWMI() : ", MethodName);
                        if (!comp.ConnectUsingWMI.IsConnectedUsingWMI() && !comp.ConnectUsingWMI.Connect())
                        {
                            Log.LogMessage(LogLevel.ERROR, "{0} - Unable to connect to remote machine {1} using WMI", MethodName, comp.Name);
                            continue;
                        }

                        string LogInfo = (string)Application.Current.Properties["LogInformation"];

                        try
                        {
                            string arguments = @"--clean";
                            uint processID;

                            string PD_COLLECTOR_BAT_ABSOLUTEPATH = comp.GetPDCollectorAbsolutePathWithProcessName();

                            Log.LogMessage(LogLevel.DEBUG, "{0} : Cleaning for computer {1}", MethodName, comp.Name);
                            Log.LogMessage(LogLevel.DEBUG, "{0} : PD_COLLECTOR_BAT_ABSOLUTEPATH = {1}", MethodName, PD_COLLECTOR_BAT_ABSOLUTEPATH);
                            Log.LogMessage(LogLevel.DEBUG, "{0} : PD_COLLECTOR_BAT_ABSOLUTEPATH arguments = {1}", MethodName, arguments);

                            Log.LogMessage(LogLevel.DEBUG, "{0} - creating process for cleanup: ", MethodName);
                            if (!comp.ConnectUsingWMI.CreateProcess(PD_COLLECTOR_BAT_ABSOLUTEPATH, arguments, out processID))
                            {
                                Log.LogMessage(LogLevel.ERROR, "Failed to launch clean registry using pdcollector");
                            }
                            else
                            {
                                // Waits until the --clean process has ended, polling every 2
                                // seconds with no timeout, before moving to the next machine.
                                while (comp.ConnectUsingWMI.IsProcessRunning(processID.ToString()))
                                {
                                    Log.LogMessage(LogLevel.DEBUG, "{0} - Sleeping in CleanUp for Computer  {1} ", MethodName, comp.Name);
                                    Thread.Sleep(2000);
                                }
                            }
                        }
                        catch (Exception ex2)
                        {
                            Log.LogMessage(LogLevel.ERROR, "{0} - Exception occured for computer:{1}  Error: {2}", MethodName, comp.Name, ex2.Message);
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.LogMessage(LogLevel.ERROR, "{0} - Collection for server {1} failed with error {2}", MethodName, comp.Name, ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.LogMessage(LogLevel.ERROR, "{0} - Exception occured   Error: {1}", MethodName, ex.Message);
            }
            Log.LogMessage(LogLevel.DEBUG, "{0} - End : ", MethodName);
        }

        /// <summary>
        /// Pushes the pdat self extractor to every valid machine and runs it there to extract pdcollector
        /// without executing it. Waits until the extraction is finished.
        /// </summary>
        public void ExtractPDAT()
        {
            string MethodName = "AnalyzerAlgorithm::ExtractPDAT";
            Int64 iReturnval = 0;
            // Runs before any collector is launched. A machine that fails here is marked
            // PD_LAUNCH_FAILED or logged, and the loop moves on.
            Log.LogMessage(LogLevel.DEBUG, "{0} - Extracting request for {1} machines", MethodName, AllInformation.ComputerItemsCollection.Count);

            try
            {
                foreach (ComputerDetails_Item comp in AllInformation.ComputerItemsCollection)
                {
                    Log.LogMessage(LogLevel.DEBUG, "{0} - Extracting for machine {1}", MethodName, comp.Name);
                    {
                        if (!comp.IsValid || null == comp.ResourceDetails)
                        {
                            Log.LogMessage(LogLevel.DEBUG, "{0} - Skipping computer: {1} as it has invalid  credentials or no resource selection", MethodName, comp.Name);
                            continue;
                        }

                        try
                        {

                            // The push step runs with no arguments. The extraction arguments are
                            // built separately below and passed to WMI CreateProcess.
                            string arguments = string.Empty;

                            if (!comp.ConnectUsingWMI.IsConnectedUsingWMI() && !comp.ConnectUsingWMI.Connect())
                            {
                                Log.LogMessage(LogLevel.ERROR, "{0} - Unable to connect to remote machine {1} using WMI, skipping extraction", MethodName, comp.Name);
                                continue;
                            }
                            
                            string Process_EXE = comp.GetPDLauncherExeName();

                            Log.LogMessage(LogLevel.DEBUG, "{0} : Pushing  = {1} for machine {2}", MethodName, Process_EXE, comp.Name);

                            string LogInfo = (string)Application.Current.Properties["LogInformation"];

                            using (WrapRemotePushAndExecute pushAndExecObj = new WrapRemotePushAndExecute(comp.Name, Process_EXE, arguments, LogInfo))
                            {
                                if (pushAndExecObj == null)
                                {
                                    Log.LogMessage(LogLevel.ERROR, "{0} - Failed to create instance of remote push and execute for machine {1}, skipping extraction", MethodName, comp.Name);
                                    comp.State = MACHINE_STATE.PD_LAUNCH_FAILED;
                                    comp.StateRemark = Resources.Strings.Error_PushRunAssessment;
                                    continue;
                                }
                                else
                                {
                                    Log.LogMessage(LogLevel.DEBUG, "{0} - push and execute object created for computer: {1}", MethodName, comp.Name);
                                    // Copies the launcher executable to the remote machine. A
                                    // non-zero return marks the machine as PD_LAUNCH_FAILED and
                                    // skips extraction; leaving the using block still disposes the
                                    // wrapper.
                                    iReturnval = pushAndExecObj.WrapPushExecutableFile();
                                    if (0 != iReturnval)
                                    {
                                        Log.LogMessage(LogLevel.ERROR, "{0} - Failed to push pdat for computer: {1}, skipping extraction", MethodName, comp.Name);
                                        comp.State = MACHINE_STATE.PD_LAUNCH_FAILED;
                                        comp.StateRemark = Resources.Strings.Error_PushRunAssessment;
                                        continue;
                                    }
                                    Log.LogMessage(LogLevel.DEBUG, "{0} -pdat pushed for computer: {1}", MethodName, comp.Name);
                                    try
                                    {
                                        // The launcher unpacks into
                                        // GetPDLauncherAbsolutePath(false) and keeps its files, so
                                        // the collector executable that LaunchCollector starts
                                        // stays in place.
                                        arguments = "--output-dir=" + comp.GetPDLauncherAbsolutePath(false);
                                        // do not delete the dir .. else it contains the pdcollector.bat which is requried by next step
                                        arguments += " --extract-dir-nodelete --extractonly-noexecute";
                                        string processPath = comp.GetPDLauncherAbsolutePathWithProcessName();
                                        Log.LogMessage(LogLevel.DEBUG, "{0} : PDAT_LAUNCHER_ABSOLUTEPATH = {1}", MethodName, processPath);
                                        Log.LogMessage(LogLevel.DEBUG, "{0} : PDAT_LAUNCHER_ABSOLUTEPATH arguments = {1}", MethodName, arguments);
                                        uint processID;
                                        // A failure to start the extractor is only logged and
                                        // leaves the machine state unchanged. LaunchCollector will
                                        // then fail at CreateProcess for each of the machine's
                                        // resources.
                                        if (!comp.ConnectUsingWMI.CreateProcess(processPath, arguments, out processID))
                                        {

                                            Log.LogMessage(LogLevel.ERROR, "{0} - Failed to  to get the process id of pdat launcher for remote server {1} }", MethodName, comp.Name);
                                        }
                                        else
                                        {
                                            // Waits for the extraction process to end, polling
                                            // every 2 seconds with no timeout, so launching never
                                            // starts before the files exist.
                                            while (comp.ConnectUsingWMI.IsProcessRunning(processID.ToString()))
                                            {
                                                Log.LogMessage(LogLevel.DEBUG, "{0} - Sleeping as PDAT extraction is inprogress on Computer  {1} ", MethodName, comp.Name);
                                                Thread.Sleep(2000);
                                            }
                                            Log.LogMessage(LogLevel.DEBUG, "{0} - pdat extraction completed for computer: {1}", MethodName, comp.Name);
                                        }
                                       }
                                    catch (Exception ex2)
                                    {
                                        Log.LogMessage(LogLevel.ERROR, "{0} - Exception occured for computer:{1} while extracting pdat Error: {2}", MethodName, comp.Name, ex2.Message);
                                    }

                                    // Runs whether or not extraction threw, because the inner
                                    // catch absorbs extraction errors. The push failure path skips
                                    // it through its continue.
                                    pushAndExecObj.WrapCleanup();
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.LogMessage(LogLevel.ERROR, "{0} - Collection for server {1} failed with error {2}", MethodName, comp.Name, ex.Message);
                            comp.State = MACHINE_STATE.PD_LAUNCH_FAILED;
                            comp.StateRemark = Resources.Strings.Error_PushRunAssessment;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.LogMessage(LogLevel.ERROR, "{0} - Exception met :{1}", MethodName, ex.Message);
            }
        }

        /// <summary>
        /// Reads the scan.log of the resource and writes its lines to the application log.
        /// </summary>
        public void WriteScanLog(ResourceDetails_Item resource)
        {
            // The class has no ToString override of its own, so the prefix is the full type name,
            // View.AnalyzerAlgorithm.
            string MethodName = ToString() + "::WriteScanLog";

            try
            {
                // A missing log file is not an error. It is only noted at debug level, because
                // IsAnalysisCompleted calls this once for each harvested resource.
                if (File.Exists(resource.LogFilePath))
                {
                    Log.LogMessage(LogLevel.DEBUG, "{0} -Writing Started for scan.log for Computer:{1} Resource:{2} ", MethodName, resource.HostName, resource.Name);

                    using (StreamReader r = new StreamReader(resource.LogFilePath, Encoding.UTF8))
                    {
                        string strLine = string.Empty;

                        // Peek stops at end of stream. The ReadLine null check guards the same
                        // condition, and empty lines are skipped below.
                        while ((r.Peek() >= 0) && ((strLine = r.ReadLine()) != null))
                        {
                            // Every '%' becomes a space before logging, so "50% done" is logged as
                            // "50  done".
                            strLine = strLine.Replace("%", " ");
                            if (strLine.Length > 0)
                            {
                                // The test is case-sensitive. A line containing "Error" goes to
                                // the ERROR level, while "error" in lower case stays at DEBUG.
                                if (strLine.Contains("Error"))
                                {
                                    Log.LogMessage(LogLevel.ERROR, "{0}  ", strLine);
                                }
                                else
                                {
                                    Log.LogMessage(LogLevel.DEBUG, "{0}", strLine);
                                }
                            }
                        }
                    }
                }
                else
                {
                    Log.LogMessage(LogLevel.DEBUG, "{0} - Computer:{1} Resource:{2} file not yet created {3} ", MethodName, resource.HostName, resource.Name, resource.LogFilePath);
                }
            }
            catch (Exception ex)
            {
                Log.LogMessage(LogLevel.ERROR, "{0} - Failed to read scan.log file for Computer:{1} Resource: {2} due to Error : {3}", MethodName, resource.HostName, resource.Name, ex.Message);
            }
            // Logged even when the file was missing or reading failed.
            Log.LogMessage(LogLevel.DEBUG, "{0} -Writing Completed for scan.log for Computer:{1} Resource:{2} ", MethodName, resource.HostName, resource.Name);
        }

        /// <summary>
        /// Reads the statistics CSV file of the resource and stores its dedup values in the resource.
        /// </summary>
        public void GetStatistics(ResourceDetails_Item resource)
        {
            string MethodName = ToString() + "::GetStatistics";
            Log.LogMessage(LogLevel.DEBUG, "{0} - PdCollection completed for {1} / {2}", MethodName, resource.HostName, resource.Name);
            try
            {
                // Only two lines are used: a header of column names and one row of values. Any
                // further lines are ignored.
                using (StreamReader sr = new StreamReader(resource.StatisticsFilePath))
                {
                    string strLine = sr.ReadLine();
                    // Only headers listed in Constants.RESULT_COLNAMES get an index, so unknown
                    // columns in the file are ignored.
                    Collection<ColumnNameIndexRecord> colNameIndexColl = GetColNamesFromCSVData(Constants.RESULT_COLNAMES, strLine);

                    strLine = sr.ReadLine();

                    // On success this replaces resource.ResourceDedupInfo with a new record. On an
                    // empty header or row it returns -1 without touching the resource, and the
                    // return value is not checked here.
                    GetColValuesFromCSVData(colNameIndexColl, strLine, resource);

                    // The ratio is processed size over dedup size, computed in double. For
                    // example, 1000 MB processed and 250 MB after dedup gives 4.0. A dedup size of
                    // 0 gives a ratio of 0, not a division by zero.
                    if (0 != resource.ResourceDedupInfo.DedupMegabytes)
                    {
                        resource.ResourceDedupInfo.Dedupratio = (double)resource.ResourceDedupInfo.ProcessedMegabytes / resource.ResourceDedupInfo.DedupMegabytes;
                    }
                    else
                    {
                        resource.ResourceDedupInfo.Dedupratio = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // A missing file or a null ResourceDedupInfo lands here. A resource left without
                // dedup info is later listed as failed by ValidateResourceDetails.
                Log.LogMessage(LogLevel.ERROR, "{0} - Failed to read statistics file for Computer:{1} Resource: {2} due to Error : {3}", MethodName, resource.HostName, resource.Name, ex.Message);
            }
        }

        /// <summary>
        /// Launches the PD Merge utility to merge the result 
        /// </summary>
        [PermissionSet(SecurityAction.LinkDemand, Name = @"FullTrust")]
        public bool LaunchPDMerge(string arg_resource_paths, out DedupMegabytesRecord dedupMegabytes)
        {
            string MethodName = "AnalyzeAlogrithm::LaunchPDMerge";
            long iReturnVal = 0;
            bool isSuccess = false;

            // Callers always receive a record. If pdmerge fails, they get this empty one while the
            // method returns false.
            dedupMegabytes = new DedupMegabytesRecord();

            if (_pdmergeextractiondone == false)
            {
                string sLogInformation = (string)Application.Current.Properties["LogInformation"];

                // The local OS type picks which launcher package to extract pdmerge from. It falls
                // back to WIN32 if the local WMI connection fails.
                OS_TYPE OSType = OS_TYPE.WIN32;
                WMIConnect machine = new WMIConnect(Environment.MachineName, string.Empty, string.Empty, false);
                if (machine.Connect())
                {
                    OSType = machine.GetOSType();
                }
                string PdMergeSrcExePath = Constants.GetLocalPDATLauncherPath(OSType);
                string PdMergeExtractDir = Constants.PDMERGE_DIR;

                // Unpacks pdmerge into PDMERGE_DIR without running it. The merge itself is started
                // separately below with Process.
                string pd_exe_args = @"--extractonly-noexecute --output-dir=""" + PdMergeExtractDir + @"""";
                Log.LogMessage(LogLevel.DEBUG, "{0} - arguments = {1} ", MethodName, pd_exe_args);
                using (WrapRemotePushAndExecute pushAndExecObj = new WrapRemotePushAndExecute(Environment.MachineName, PdMergeSrcExePath, pd_exe_args,
                                                                    sLogInformation))
                {
                    if (pushAndExecObj == null)
                    {
                        Log.LogMessage(LogLevel.ERROR, "{0} - Failed to create instance of WrapRemotePushAndExecute for pdmerge for machine {1}", MethodName, Environment.MachineName);
                    }

                    // extract the pdmerge locally
                    iReturnVal = pushAndExecObj.WrapPushAndExecute(sLogInformation, true);
                    if (0 != iReturnVal)
                    {
                        Log.LogMessage(LogLevel.ERROR, "{0} - Failed to do execute pdmerge", MethodName);
                    }
                    // The flag is set whatever the extraction returned, so this instance never
                    // attempts the extraction again.
                    _pdmergeextractiondone = true;
                }
            }

            try
            {
                using (Process PDMergeProcess = new Process())
                {
                    ProcessStartInfo PDMergeProcessInfo = new ProcessStartInfo();

                    PDMergeProcessInfo.FileName = Constants.PDMERGE_DIR + "//" + Constants.PDMERGE_FILENAME;
                    // Output redirection in .NET requires UseShellExecute to be false.
                    // CreateNoWindow keeps a console from showing.
                    PDMergeProcessInfo.UseShellExecute = false;
                    PDMergeProcessInfo.RedirectStandardOutput = true;
                    PDMergeProcessInfo.CreateNoWindow = true;
                    // Appends the quoted result\<host>\<folder> paths from
                    // BuildPdMergeResourcePath. With PDMERGE_DIR as working directory they resolve
                    // to the folders IsAnalysisCompleted copied.
                    PDMergeProcessInfo.Arguments = Constants.PDMERGE_ARG_PREFIX + " " + arg_resource_paths;
                    Log.LogMessage(LogLevel.DEBUG, "{0} : process start info details - filename = {1}, arguments = {2}", MethodName, PDMergeProcessInfo.FileName, PDMergeProcessInfo.Arguments);
                    PDMergeProcessInfo.WorkingDirectory = Constants.PDMERGE_DIR;
                    PDMergeProcess.StartInfo = PDMergeProcessInfo;

                    PDMergeProcess.Start();
                    
                    DedupMegabytesRecord tempDedupMegabytes = new DedupMegabytesRecord();

                    StreamReader commandOutput = PDMergeProcess.StandardOutput;
                    // pdmerge's standard output is read as CSV: a header line, then one line of
                    // merged values.
                    string strLine = commandOutput.ReadLine(); // read the first line.. Column names
                    Collection<ColumnNameIndexRecord> colNameIndexColl;
                    if (null != strLine)
                    {
                        colNameIndexColl = GetColNamesFromCSVData(Constants.MERGE_COLNAMES, strLine);
                        strLine = commandOutput.ReadLine();
                        if (null != strLine)
                        {
                            tempDedupMegabytes = GetColValuesFromMergedCSVData(colNameIndexColl, strLine);
                        }
                        else
                        {
                            Log.LogMessage(LogLevel.ERROR, "{0} - Failed to read output (Column Values) of pdmerge", MethodName);
                        }
                    }
                    else
                    {
                        Log.LogMessage(LogLevel.ERROR, "{0} - Failed to read output (Column Names) of pdmerge", MethodName);
                    }
                    // Waits for exit only after the two lines have been read, then uses the exit
                    // code to decide whether the parsed values are accepted.
                    PDMergeProcess.WaitForExit();

                    int exitcode = PDMergeProcess.ExitCode;
                    Log.LogMessage(LogLevel.DEBUG, "{0} - pdmerge process EXIT code = {1}", MethodName, exitcode);
                    // Only exit code 0 publishes the parsed values and returns true. Any other
                    // code discards them, leaving the empty record from the start of the method.
                    if (exitcode == 0)
                    {
                        dedupMegabytes = tempDedupMegabytes;
                        isSuccess = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.LogMessage(LogLevel.ERROR, "{0} : Exception occured : {1}", MethodName, ex.Message);
            }
            return isSuccess;
        }
        
        /// <summary>
        /// Reads the column names from the given comma separated string.
        /// if the column name present in the colNameList then add that column name with its index in the 
        /// returned ColNameIndexRecord Collection object.
        /// </summary>
        /// <param name="colNameList"></param> column name list.
        /// <param name="strLine"></param> in message string from which column name will be retrieved.
        /// <returns></returns> Collection of column names with their index.
        Collection<ColumnNameIndexRecord> GetColNamesFromCSVData(List<string> colNameList, string strLine)
        {
            // Returns an empty collection for an empty name list or an empty line. A null list
            // throws inside the try and also yields an empty collection.
            Collection<ColumnNameIndexRecord> colNameIndexList = new Collection<ColumnNameIndexRecord>();
            string MethodName = "AnalyzeAlogrithm::GetColNamesFromCSVData";

            try
            {
                //  Check for the validity of passed arguments
                if ((0 == colNameList.Count) || string.IsNullOrEmpty(strLine))
                {
                    return colNameIndexList;
                }

                int tokenCount = 0;
                //  Read all the column names by tokening the string and check if these names are in columnNameList
                //  If found, add that column name with its token index in the ColNameIndexList object
                string[] tokens = strLine.Split(',');
                // Indexes count every token, including unmatched ones. With the header "Start
                // time, Stop time,Total bytes" and a list holding "Start time" and "Total bytes",
                // the result is (Start time, 0) and (Total bytes, 2). Splitting is on plain
                // commas, with no quote handling.
                foreach (string token in tokens)
                {
                    //remove unwanted blanks
                    string tok = token.Trim();
                    if (colNameList.Contains(tok))
                    {
                        colNameIndexList.Add(new ColumnNameIndexRecord(tok, tokenCount));
                    }
                    tokenCount++;
                }
            }
            catch (Exception ex)
            {
                Log.LogMessage(LogLevel.ERROR, "{0} : Exception occured : {1}", MethodName, ex.Message);
            }
            return colNameIndexList;
        }

        /// <summary>
        /// Reads the merged dedup values from the given line based upon the given column name index list.
        /// </summary>
        /// <param name="colNameIndexColl"></param>
        /// <param name="strLine"></param>
        /// <returns></returns> the merged dedup values
        DedupMegabytesRecord GetColValuesFromMergedCSVData(
                                        Collection<ColumnNameIndexRecord> colNameIndexColl, string strLine)
        {
            // Returned as is on bad input. An exception partway through returns the fields parsed
            // so far and leaves the rest at their defaults.
            DedupMegabytesRecord dedupMegaBytes = new DedupMegabytesRecord();
            string MethodName = "AnalyzeAlogrithm::GetColValuesFromMergedCSVData";
            try
            {
                //  Check for the validity of passed arguments
                if ((colNameIndexColl.Count() == 0) || string.IsNullOrEmpty(strLine))
                {
                    return dedupMegaBytes;
                }

                // Split the line string to get all the data delimited by "," as passed by aurgument                
                string[] tokens = strLine.Split(',');
                // The position in the row is matched against the header indexes from
                // GetColNamesFromCSVData, so columns must appear in the same order in both lines.
                int tokenCount = 0;
                foreach (string token in tokens)
                {
                    //remove unwanted blanks
                    string tok = token.Trim();
                    //Check if the current token has any valid index
                    string colName = HelperClass.GetColumnName(colNameIndexColl, tokenCount);

                    if (!string.IsNullOrEmpty(colName))
                    {
                        // If the token belongs to the name in list
                        if (colName.Equals("Total logical size", StringComparison.CurrentCultureIgnoreCase))
                        {
                            // Logical size becomes ProcessedMegabytes and physical size becomes
                            // DedupMegabytes, both through HelperClass.ConvertToMegabytes on the
                            // trimmed token.
                            dedupMegaBytes.ProcessedMegabytes = HelperClass.ConvertToMegabytes(tok);
                        }
                        else if (colName.Equals("Total physical size", StringComparison.CurrentCultureIgnoreCase))
                        {
                            dedupMegaBytes.DedupMegabytes = HelperClass.ConvertToMegabytes(tok);
                        }
                        else if (colName.Equals("Global dedup ratio", StringComparison.CurrentCultureIgnoreCase))
                        {
                            tok = tok.Trim('%'); // remove % and spaces
                            dedupMegaBytes.Deduppercent = System.Convert.ToDouble(tok);
                        }
                    }
                    tokenCount++;
                }
            }
            catch (Exception ex)
            {
                Log.LogMessage(LogLevel.ERROR, "{0} : Exception occured : {1}", MethodName, ex.Message);
            }
            return dedupMegaBytes;
        }

        /// <summary>
        /// Reads the statistics values from the given line as indexed in colNameIndexColl and stores them in the resource.
        /// </summary>
        /// <param name="colNameIndexColl"></param>
        /// <param name="strLine"></param>
        /// <param name="resource_Item"></param>
        int GetColValuesFromCSVData(
                Collection<ColumnNameIndexRecord> colNameIndexColl, string strLine, ResourceDetails_Item resource_Item)
        {
            // Returns 0 both on success and when an exception is caught. Only empty input gives
            // -1.
            int resultStatus = 0;
            string MethodName = "AnalyzeAlogrithm::GetColValuesFromCSVData";
            try
            {
                //  Check for the validity of passed arguments	
                if ((colNameIndexColl.Count() == 0) || string.IsNullOrEmpty(strLine))
                {
                    return -1;
                }

                // Values are collected into a local record first, so the resource keeps its
                // previous dedup info if parsing throws.
                DedupMegabytesRecord dedupMegabytes = new DedupMegabytesRecord();

                // Split the line string to get all the data delimited by "," as passed by aurgument
                string[] tokens = strLine.Split(',');
                int tokenCount = 0;
                foreach (string token in tokens)
                {
                    //remove unwanted blanks
                    string tok = token.Trim();
                    //Check if the current token has any valid index
                    string colName = HelperClass.GetColumnName(colNameIndexColl, tokenCount);

                    if (!string.IsNullOrEmpty(colName))
                    {
                        // If the token belongs to the name in list
                        if (colName.Equals("Start time", StringComparison.CurrentCultureIgnoreCase))
                        {
                            resource_Item.AssessmentStartTime = HelperClass.ConvertTicksToDateTime(tok);
                        }
                        else if (colName.Equals("Stop time", StringComparison.CurrentCultureIgnoreCase))
                        {
                            resource_Item.AssessmentEndTime = HelperClass.ConvertTicksToDateTime(tok);
                        }
                        else if (colName.Equals("Total bytes", StringComparison.CurrentCultureIgnoreCase))
                        {
                            // Integer division by 1048576, the number of bytes in a megabyte,
                            // truncates toward zero. For example, 5,242,880,000 bytes gives 5000
                            // MB, and 1,048,575 bytes gives 0.
                            dedupMegabytes.ProcessedMegabytes = (Convert.ToUInt64(tok) / 1048576);
                        }
                        else if (colName.Equals("Transferred bytes", StringComparison.CurrentCultureIgnoreCase))
                        {
                            dedupMegabytes.DedupMegabytes = (Convert.ToUInt64(tok) / 1048576);
                        }
                        else if (colName.Equals("Dedup ratio", StringComparison.CurrentCultureIgnoreCase))
                        {
                            // Same percent handling as in the merged reader: "62%" becomes 62.0.
                            tok = tok.Trim('%'); // remove % and spaces
                            dedupMegabytes.Deduppercent = Convert.ToDouble(tok);
                        }
                    }
                    tokenCount++;
                }

                // Reached only when every token parsed. The resource then receives a copy built
                // from the local record.
                resource_Item.ResourceDedupInfo = new DedupMegabytesRecord(dedupMegabytes);
            }
            catch (Exception ex)
            {
                Log.LogMessage(LogLevel.ERROR, "{0} : Exception occured : {1}", MethodName, ex.Message);
            }
            return resultStatus;
        }
        #endregion

        #region Computation of Dedup megabytes

        /// <summary>
        /// LinkDemand requires full trust from the immediate caller. The three steps run in this
        /// order, and one exception skips the steps after it.
        /// </summary>
        [PermissionSet(SecurityAction.LinkDemand, Name = @"FullTrust")]
        public void PrepareToUsagePage()
        {
            string MethodName = ToString() + "::PrepareToUsagePage";

            try
            {
                // Builds the failure table and resource states first. The assessment time span and
                // the pdmerge merges follow.
                ValidateResourceDetails();                 
                AllInformation.TotalAssessmentTime = CalculateAssessmentTime();
                MergeDedupeResults();
            }
            catch (Exception ex)
            {
                Log.LogMessage(LogLevel.ERROR, "{0} - Error : {1}", MethodName, ex.Message);
            }
        }

        /// <summary>
        /// Returns false only when CalculateHeuristicsMegabytes passes on an OverflowException. In
        /// that case the user is asked for a smaller retention period or change rate, and the
        /// error-log flag is raised.
        /// </summary>
        public bool PrepareToReportPage()
        {
            bool status = true;
            string MethodName = ToString() + "::PrepareToReportPage";

            Log.LogMessage(LogLevel.DEBUG, "{0} - Start : ", MethodName);

            try
            {
                {
                    // Reads GlobalDedupInfo, GlobalResourceDedupInfo and each computer's
                    // GroupedResourceDetails. MergeDedupeResults must have filled these, through
                    // PrepareToUsagePage, before this call.
                    CalculateHeuristicsMegabytes(AllInformation.UsageInfo);
                }
            }
            catch (OverflowException oex)
            {
                Log.LogMessage(LogLevel.ERROR, "{0} - OverflowException : {1}", MethodName, oex.Message);
                MessageBox.Show(@"Data overflow error encountered while generating report. " +
                    @"Please specify smaller retention period or weekly change rate to obtain a valid report. ",
                    Resources.Strings.WizardBEPTDialog_Title, MessageBoxButton.OK, MessageBoxImage.Error);
                Application.Current.Properties["HasErrorLog"] = true;
                status = false;
            }
            catch (Exception ex)
            {
                // Other exceptions are logged without telling the user, and the method still
                // returns true.
                Log.LogMessage(LogLevel.ERROR, "{0} - Error : {1}", MethodName, ex.Message);
            }
            Log.LogMessage(LogLevel.DEBUG, "{0} - Exit : ", MethodName);
            return status;
        }

        /// <summary>
        /// check all the computer item and validates the resource details
        /// </summary>
        public void ValidateResourceDetails()
        {
            string alertMessage = string.Empty;
            string MethodName = ToString() + "::ValidateResourceDetails";


            try
            {
                alertMessage = "PD Launch Failed for the following Resources: \n";
                // Columns are added once, on the first call. Rows are cleared on every call, so
                // calling this method again does not duplicate failure entries.
                if (AllInformation.ComputerResourceFailureDetailsTable.Columns.Count == 0)
                {
                    foreach (string col in Constants.FAILEDCOMPUTER_RESOURCES_COLNAMES)
                    {
                        AllInformation.ComputerResourceFailureDetailsTable.Columns.Add(col, typeof(string));
                    }
                }
                AllInformation.ComputerResourceFailureDetailsTable.Clear();
                foreach (ComputerDetails_Item computerItem in AllInformation.ComputerItemsCollection)
                {
                    // A VALID machine with nothing selected is reclassified as
                    // NO_RESOURCE_SELECTED_FOR_SCAN. It gets no row in the failure table.
                    if (computerItem.State == MACHINE_STATE.VALID && computerItem.ResourceDetails == null)
                    {
                        computerItem.State = MACHINE_STATE.NO_RESOURCE_SELECTED_FOR_SCAN;
                        computerItem.StateRemark = Resources.Strings.Error_NoResourceSeleted;
                        Log.LogMessage(LogLevel.DEBUG, "{0} - For {1} no resources were selected for scan so skipping from report.", MethodName, computerItem.Name);
                        continue;
                    }
                    if (computerItem.State == MACHINE_STATE.VALID)
                    {
                        foreach (ResourceDetails_Item resource in computerItem.ResourceDetails)
                        {
                            //  Check if the resource is not valid or has no dedup values
                            if ((resource.IsValid == false) || (resource.ResourceDedupInfo == null))
                            {
                                // A resource counts as failed if it is invalid or has no parsed
                                // dedup info. Its earlier remark, such as an exit-code message, is
                                // kept, and the generic push error is used only when the remark is
                                // empty.
                                resource.State = RESOURCE_STATE.INVALID_COLLECTION;
                                resource.StateRemark = String.IsNullOrEmpty(resource.StateRemark) == true ? Resources.Strings.Error_PushRunAssessment : resource.StateRemark;
                                DataRow failedResourceRecord = AllInformation.ComputerResourceFailureDetailsTable.NewRow();
                                // Cells are written by position: computer, resource, remark. This
                                // relies on FAILEDCOMPUTER_RESOURCES_COLNAMES listing its columns
                                // in that order.
                                failedResourceRecord[0] = computerItem.Name;
                                failedResourceRecord[1] = resource.Name;
                                failedResourceRecord[2] = resource.StateRemark;
                                AllInformation.ComputerResourceFailureDetailsTable.Rows.Add(failedResourceRecord);

                                alertMessage += computerItem.Name + "->" + resource.Name + "\n";
                                continue;
                            }
                            else
                            {
                                // Resources that pass the check are set back to VALID, including
                                // ones marked otherwise earlier.
                                resource.State = RESOURCE_STATE.VALID;
                            }
                        }
                        continue;
                    }
                    //else ..if a computer is non valid
                    {
                        // Any machine whose state is not VALID gets a single row covering all of
                        // its resources, with the machine's own remark.
                        DataRow failedResourceRecord = AllInformation.ComputerResourceFailureDetailsTable.NewRow();
                        failedResourceRecord[0] = computerItem.Name;
                        failedResourceRecord[1] = "All Resources";
                        failedResourceRecord[2] = computerItem.StateRemark;

                        AllInformation.ComputerResourceFailureDetailsTable.Rows.Add(failedResourceRecord);
                        Log.LogMessage(LogLevel.ERROR, "{0} - Failed for machine {1} : invalid credentials.", MethodName, computerItem.Name);
                        continue;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.LogMessage(LogLevel.ERROR, "{0} - Exception met: {1}", MethodName, ex.Message);
            }
        }

        /// <summary>
        /// Accept the parameter from the Collection and format all the the value in the format
        /// of the DedupMegabytes of the last entry.
        /// </summary>
        /// <param name="periodMegabytes"></param>
        private void SetUniformFormat(List<DedupMegabytesRecord> periodMegabytes)
        {
            // The unit is taken from the last entry's dedup size. Every entry's dedup and
            // processed sizes are then converted into that unit, so all period values share one
            // unit. An empty list makes Last throw.
            DedupMegabytesRecord lastEntry = periodMegabytes.Last();
            ulong junkLongOut = 0;
            BYTES_FORMAT forceBytesFormat;
            HelperClass.ConvertMegabytes(lastEntry.DedupMegabytes, out junkLongOut, out forceBytesFormat);
            foreach (DedupMegabytesRecord entry in periodMegabytes)
            {
                ulong longOut = 0;
                HelperClass.ConvertMegaBytesToFormat(entry.DedupMegabytes, forceBytesFormat, out longOut);
                entry.DedupMegabytes = longOut;

                longOut = 0;
                HelperClass.ConvertMegaBytesToFormat(entry.ProcessedMegabytes, forceBytesFormat, out longOut);
                entry.ProcessedMegabytes = longOut;

                entry.BytesFormat = forceBytesFormat;
                entry.Formated = true;
            }
        }

        /// <summary>
        /// Logic to compute the Heuristic value for the dedup savings.
        /// </summary>
        public void CalculateHeuristicsMegabytes(Usage_Information usageInfo)
        {
            string MethodName = ToString() + "::CalculateHeuristicsMegaBytes";
            try
            {
                // This exception and the record-count one at 1246 are caught by the general catch
                // at the end of this method. They are only logged, and the caller does not see
                // them.
                if (usageInfo == null)
                {
                    Log.LogMessage(LogLevel.ERROR, "{0} - Invalid parameters passed ", MethodName);
                    throw new Exception("Null Parameter is passed");
                }

                Heuristics toCalculate = new Heuristics(usageInfo);

                // Init the Global Data Structures
                //  Global info
                DedupMegabytesRecord primeRec = AllInformation.GlobalDedupInfo;
                // Projects the merged global figures through Heuristics using the user's usage
                // settings. The result is formatted, and a copy is kept as GlobalHeuDedupInfo.
                DedupMegabytesRecord calcGlobalDedupRecord = toCalculate.Calculate(primeRec);
                calcGlobalDedupRecord.format();
                AllInformation.GlobalHeuDedupInfo = new DedupMegabytesRecord(calcGlobalDedupRecord);

                //  Global resource info

                AllInformation.GlobalChartData.Clear();
                
                // The global chart always holds exactly two items: dedup size in green and
                // processed size in yellow.
                AllInformation.GlobalChartData.Add(new GlobalChartData_Item(Constants.CHART_DEDUPE_DATASIZE, calcGlobalDedupRecord.DedupMegabytes, new SolidColorBrush(Constants.GREENCOLOR)));
                AllInformation.GlobalChartData.Add(new GlobalChartData_Item(Constants.CHART_DATASIZE, calcGlobalDedupRecord.ProcessedMegabytes, new SolidColorBrush(Constants.YELLOWCOLOR)));

                List<DedupMegabytesRecord> periodMegabytes = new List<DedupMegabytesRecord>();
                // Fills one record per retention period, in order.
                toCalculate.CalculatePeriodHeuristics(primeRec, periodMegabytes);

                //  Validate and Convert to proper Format
                SetUniformFormat(periodMegabytes);
                // The number of records must equal the retention value. This check runs after
                // SetUniformFormat, which has already converted the entries.
                if (periodMegabytes.Count != usageInfo.RetPeriod.Retention_Value)
                {
                    Log.LogMessage(LogLevel.ERROR, "{0} - CalculatePeriodHeuristics() did not return correct number of records", MethodName);
                    throw new Exception("PeriodMegaBytes has incorrect number of records");
                }

                AllInformation.GlobalWeeklyData.Clear();
                AllInformation.GlobalWeeklyDedupedData.Clear();
                string retPeriodPrefix = HelperClass.GetRetPeriodPrefix(usageInfo.RetPeriod.Option);
                int index = 1;
                foreach (DedupMegabytesRecord record in periodMegabytes)
                {
                    // Keys are the retention prefix plus a 1-based index. A prefix P gives P1, P2
                    // and so on, the same key in both weekly series.
                    string key = retPeriodPrefix + index.ToString();
                    AllInformation.GlobalWeeklyData.Add(new GlobalChartData_Item(key, record.ProcessedMegabytes));
                    AllInformation.GlobalWeeklyDedupedData.Add(new GlobalChartData_Item(key, record.DedupMegabytes));
                    index++;
                }

                DedupMegabytesRecord calcDedupReord;

                // Each resource-type summary from MergeDedupeResults gets its own projected record
                // and a two-item chart with the same colours as the global chart.
                foreach (GlobalResourceDedupInfo_Item gResItem in AllInformation.GlobalResourceDedupInfo)
                {
                    gResItem.ResourceChartData.Clear();

                    calcDedupReord = toCalculate.Calculate(gResItem.ResourceDedupInfo);
                    calcDedupReord.format();
                    gResItem.ResourceHeuDedupInfo = new DedupMegabytesRecord(calcDedupReord);

                    gResItem.ResourceChartData.Add(new GlobalChartData_Item(Constants.CHART_DEDUPE_DATASIZE, calcDedupReord.DedupMegabytes, new SolidColorBrush(Constants.GREENCOLOR)));
                    gResItem.ResourceChartData.Add(new GlobalChartData_Item(Constants.CHART_DATASIZE, calcDedupReord.ProcessedMegabytes, new SolidColorBrush(Constants.YELLOWCOLOR)));
                }

#region Local Resource Info
                //  Local Resource specific Info
                if (AllInformation.ComputerDeduplicationDetailsTable.Columns.Count == 0)
                {
                    foreach (string col in Constants.COMPUTER_DEDUPEDETAILS_COLNAMES)
                    {
                        AllInformation.ComputerDeduplicationDetailsTable.Columns.Add(col, typeof(string));
                    }
                }
                AllInformation.ComputerDeduplicationDetailsTable.Clear();

                DedupMegabytesRecord calcResDedupRec;
                DataRow compResourceDetails;

                foreach (ComputerDetails_Item computerDetails in AllInformation.ComputerItemsCollection)
                {
                    if (!computerDetails.IsValid)
                    {
                        continue;
                    }

                    // Uses the per-computer grouped records that MergeDedupeResults created, not
                    // the raw per-resource results.
                    foreach (ResourceDetails_Item resourceDetails in computerDetails.GroupedResourceDetails)
                    {
                        calcResDedupRec = toCalculate.Calculate(resourceDetails.ResourceDedupInfo);
                        calcResDedupRec.format();
                        resourceDetails.ResourceHeuDedupInfo = new DedupMegabytesRecord(calcResDedupRec);

                        //  Update the table with dedupe stats.
                        compResourceDetails = AllInformation.ComputerDeduplicationDetailsTable.NewRow();
                        // Cells are addressed by localized header names. These must match the
                        // columns created from COMPUTER_DEDUPEDETAILS_COLNAMES, or the general
                        // catch stops the fill with the table only partly populated.
                        compResourceDetails[Resources.Strings.ColumnHeader_HostName] = resourceDetails.HostName;
                        compResourceDetails[Resources.Strings.ColumnHeader_ResourceName] = resourceDetails.Name;
                        compResourceDetails[Resources.Strings.ColumnHeader_ActualDataSize] = resourceDetails.ResourceHeuDedupInfo.ActualMegabytesString;
                        compResourceDetails[Resources.Strings.ColumnHeader_BackupDataSize] = resourceDetails.ResourceHeuDedupInfo.ProcessedMegabytesString;
                        compResourceDetails[Resources.Strings.ColumnHeader_DataSizeWithDedupe] = resourceDetails.ResourceHeuDedupInfo.DedupMegabytesString;
                        compResourceDetails[Resources.Strings.ColumnHeader_Reduction] = resourceDetails.ResourceHeuDedupInfo.DeduppercentString;
                        compResourceDetails[Resources.Strings.ColumnHeader_DedupeRatio] = resourceDetails.ResourceHeuDedupInfo.DedupratioString;

                        AllInformation.ComputerDeduplicationDetailsTable.Rows.Add(compResourceDetails);
                    }
                }

#endregion
            }
            catch (OverflowException oex)
            {
                Log.LogMessage(LogLevel.ERROR, "{0} - OverflowException : {1}", MethodName, oex.Message);
                // Only overflow is passed on, so that PrepareToReportPage can show its retention
                // or change-rate message.
                throw oex;
            }
            catch (Exception ex)
            {
                Log.LogMessage(LogLevel.ERROR, "{0} - Exception : {1}", MethodName, ex.Message);
            }
        }

        /// <summary>
        /// Prepare Path, call the PDMRESULT.PHP via LAunch PD Merge utility
        /// and make the data available for report in AllInformation 
        /// structure
        /// </summary>
        [PermissionSet(SecurityAction.LinkDemand, Name = @"FullTrust")]
        public void MergeDedupeResults()
        {
            bool warningflag = false;

            string MethodName = ToString() + "::MergeDedupeResults";

            try
            {
                // Recreated on every call, so summaries from an earlier run do not carry over.
                AllInformation.GlobalResourceDedupInfo = new ObservableCollection<GlobalResourceDedupInfo_Item>();
                List<ResourceDetails_Item> resourceList = new List<ResourceDetails_Item>();
                
                //  First merge results fro obtaining the global results
                GetAllResourceRecords(resourceList);

                // Two or more valid resources are merged by pdmerge, and one is copied directly.
                // With none, GlobalDedupInfo keeps whatever value it had before.
                if (resourceList.Count > 1)
                {
                    string resPaths = BuildPdMergeResourcePath(resourceList);
                    DedupMegabytesRecord dedupInfo;
                    bool pdMergeSuccess = LaunchPDMerge(resPaths, out dedupInfo);
                    if (!pdMergeSuccess)
                    {
                        warningflag = true;
                        Log.LogMessage(LogLevel.ERROR, "{0} - Error in statistics computation for global summary", MethodName);
                    }
                    // Stored even when pdmerge failed, in which case this is the empty record. The
                    // failure is reported later through warningflag.
                    AllInformation.GlobalDedupInfo = new DedupMegabytesRecord(dedupInfo);
                }
                else if (resourceList.Count == 1)
                {
                    AllInformation.GlobalDedupInfo = new DedupMegabytesRecord(resourceList[0].ResourceDedupInfo);
                }
                resourceList.Clear();


                //  Now merge results pertaining to global resource 
                List<ResourceDetails_Item> resResourceDetailsList = new List<ResourceDetails_Item>();
                GlobalResourceDedupInfo_Item globalResource;
                // Each supported resource type collects the compatible valid resources from all
                // machines. Types with no match get no summary entry.
                foreach (string reskey in Constants.SUPPORTED_RESOURCES)
                {
                    GetResourceRecords(reskey, resResourceDetailsList);

                    globalResource = new GlobalResourceDedupInfo_Item();
                    globalResource.ResourceName = reskey;

                    if (resResourceDetailsList.Count > 1)
                    {
                        string resPaths = BuildPdMergeResourcePath(resResourceDetailsList);
                        DedupMegabytesRecord dedupInfo;
                        bool pdMergeSuccess = LaunchPDMerge(resPaths, out dedupInfo);
                        if (!pdMergeSuccess)
                        {
                            warningflag = true;
                            Log.LogMessage(LogLevel.ERROR, "{0} - Error in statistics computation for global resource summary", MethodName);
                        }
                        globalResource.ResourceDedupInfo = new DedupMegabytesRecord(dedupInfo);

                        AllInformation.GlobalResourceDedupInfo.Add(globalResource);
                    }
                    else if (resResourceDetailsList.Count == 1)
                    {
                        globalResource.ResourceDedupInfo = new DedupMegabytesRecord(resResourceDetailsList[0].ResourceDedupInfo);

                        AllInformation.GlobalResourceDedupInfo.Add(globalResource);
                    }
                    // The list is reused for the next resource type, so it must be emptied here.
                    // GetResourceRecords only appends.
                    resResourceDetailsList.Clear();
                }


                //  Now merge results per computer, per resource grouping for table
                List<ResourceDetails_Item> resultdetailedlist = new List<ResourceDetails_Item>();
                ResourceDetails_Item resultdetailedItem;
                foreach (ComputerDetails_Item computerItem in AllInformation.ComputerItemsCollection)
                {
                    if (!computerItem.IsValid)
                    {
                        continue;
                    }
                    // Rebuilt for each valid computer. It holds at most one merged record per
                    // supported resource type.
                    computerItem.GroupedResourceDetails = new ObservableCollection<ResourceDetails_Item>();
                    foreach (string reskey in Constants.SUPPORTED_RESOURCES)
                    {
                        GetResourceRecords(computerItem, reskey, resultdetailedlist);
                        resultdetailedItem = new ResourceDetails_Item();
                        try
                        {
                            resultdetailedItem.HostName = computerItem.Name;
                            resultdetailedItem.Name = reskey;
                            //  Merge if two or more records pertain to individual resource.
                            if (resultdetailedlist.Count > 1)
                            {
                                // Several compatible resources on one computer, such as several
                                // drives for the same type, are merged into one row by pdmerge.
                                string resPaths = BuildPdMergeResourcePath(resultdetailedlist);
                                DedupMegabytesRecord dedupInfo;
                                bool pdMergeSuccess = LaunchPDMerge(resPaths, out dedupInfo);
                                if (!pdMergeSuccess)
                                {
                                    warningflag = true;
                                    Log.LogMessage(LogLevel.ERROR, "{0} - Error in statistics computation for local resource summary", MethodName);
                                }
                                resultdetailedItem.ResourceDedupInfo = new DedupMegabytesRecord(dedupInfo);
                                computerItem.GroupedResourceDetails.Add(resultdetailedItem);
                            }
                            else if (resultdetailedlist.Count == 1)
                            {
                                resultdetailedItem.ResourceDedupInfo = new DedupMegabytesRecord(resultdetailedlist[0].ResourceDedupInfo);
                                computerItem.GroupedResourceDetails.Add(resultdetailedItem);
                            }
                        }
                        finally
                        {
                            if (null != resultdetailedItem)
                            {
                                resultdetailedItem.Dispose();
                            }
                        }
                        resultdetailedlist.Clear();
                    }
                }
                // Failed merges are collected into one message, shown once after all three levels
                // have been processed.
                if (warningflag)
                {
                    MessageBox.Show(Resources.Strings.PDMerge_Error_Message, Resources.Strings.WizardBEPTDialog_Title, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                Log.LogMessage(LogLevel.ERROR, "{0} - Exception met: {1}", MethodName, ex.Message);
            }
        }
        /// <summary>
        /// Return all resources and its information in the referred ResourceDetails_Item collection.
        /// </summary>
        /// <param name="out_records"></param>
        public void GetAllResourceRecords(List<ResourceDetails_Item> out_records)
        {
            string MethodName = ToString() + "::GetAllResourceRecords";

            // Appends and never clears, so callers pass an empty list. Resources on invalid
            // machines and invalid resources are left out.
            if (null == out_records)
            {
                Log.LogMessage(LogLevel.ERROR, "{0} - Invalid parameters passed", MethodName);
                throw new Exception("Null Parameter is passed");
            }

            foreach (ComputerDetails_Item item in AllInformation.ComputerItemsCollection)
            {
                if (!item.IsValid)
                {
                    continue;
                }

                foreach (ResourceDetails_Item resItem in item.ResourceDetails)
                {
                    if (!resItem.IsValid)
                    {
                        continue;
                    }
                    out_records.Add(resItem);
                }
            }
        }

        /// <summary>
        /// Return the asked resources and its information in the referred ResourceDetails_Item collection.
        /// </summary>
        /// <param name="out_records"></param>
        public void GetResourceRecords(string resourcename, List<ResourceDetails_Item> out_records)
        {
            //  Check for the validity of passed arguments
            string MethodName = ToString() + "::GetResourceRecords";
            // Appends valid resources from valid machines whose OSID
            // HelperClass.IsCompatibleResource accepts for the given resource type.
            if (string.IsNullOrEmpty(resourcename) || (null == out_records))
            {
                Log.LogMessage(LogLevel.ERROR, "{0} - Invalid parameters", MethodName);
                throw new Exception("Null Parameter is passed");
            }
            foreach (ComputerDetails_Item item in AllInformation.ComputerItemsCollection)
            {
                if (!item.IsValid)
                {
                    continue;
                }

                foreach (ResourceDetails_Item i in item.ResourceDetails)
                {
                    if ((i.IsValid) && (true == HelperClass.IsCompatibleResource(resourcename, i.OSID)))  // OS, Mailbox, VM
                    {
                        out_records.Add(i);
                    }
                }
            }
        }

        /// <summary>
        /// Return the asked resources and its information in the referred ResourceDetails_Item collection.
        /// </summary>
        /// <param name="out_records"></param>
        public void GetResourceRecords(ComputerDetails_Item computerItem, string resourcename, List<ResourceDetails_Item> out_records)
        {
            //  Check for the validity of passed arguments
            string MethodName = ToString() + "::GetResourceRecords";
            if ((null == computerItem) || (string.IsNullOrEmpty(resourcename)) || (null == out_records))
            {
                Log.LogMessage(LogLevel.ERROR, "{0} - Invalid parameters", MethodName);
                throw new Exception("Null Parameter is passed");
            }

            // An invalid computer contributes nothing and is not an error. A null computer, type
            // or list throws.
            if (!computerItem.IsValid)
            {
                return;
            }

            foreach (ResourceDetails_Item i in computerItem.ResourceDetails)
            {
                if ((i.IsValid) && (true == HelperClass.IsCompatibleResource(resourcename, i.OSID)))
                {
                    out_records.Add(i);
                }
            }
        }

        /// <summary>
        /// Construct a PD merge compatible argument out of the resource collection.
        /// </summary>
        /// <param name="res_records">The resource recrods to Merge.</param>
        /// <returns>PD merger compatible argument.</returns>
        public string BuildPdMergeResourcePath(List<ResourceDetails_Item> res_records)
        {
            //  Check for the validity of passed arguments
            string MethodName = ToString() + "::BuildPdMergeResourcePath";
            if (null == res_records)
            {
                Log.LogMessage(LogLevel.ERROR, "{0} - Invalid parameters ", MethodName);
                throw new Exception("Null Parameter is passed");
            }

            // Each record adds a quoted relative path and a space. Hosts SRV1 with folder OS_C and
            // SRV2 with folder OS_D give "result\SRV1\OS_C" "result\SRV2\OS_D" with a trailing
            // space. An empty list gives an empty string.
            string resPaths = string.Empty;
            foreach (ResourceDetails_Item item in res_records)
            {
                resPaths += @"""result\" + item.HostName + @"\" + item.ResultFolderName + @""" ";
            }

            return resPaths;
        }

        /// <summary>
        /// Calculate the Total Assessment Time.
        /// </summary>
        /// <returns></returns>
        public TimeSpan CalculateAssessmentTime()
        {
            string MethodName = ToString() + "::CalculateAssessmentTime";
            // Both ends start at the same local-time value, so with no valid resource the returned
            // span is zero.
            DateTime prime = (new DateTime(1970, 1, 1, 0, 0, 0, 0)).ToLocalTime();
            DateTime start = prime;
            DateTime stop = prime;
            bool modifystop = false;
            foreach (ComputerDetails_Item item in AllInformation.ComputerItemsCollection)
            {
                if(item.IsValid && (null != item.ResourceDetails))
                foreach (ResourceDetails_Item resItem in item.ResourceDetails)
                {
                    if (resItem.IsValid)
                    {
                        // The first valid resource seeds both ends. After that, start only moves
                        // earlier and stop only moves later.
                        if (false == modifystop)
                        {
                            start = resItem.AssessmentStartTime;
                            stop = resItem.AssessmentEndTime;
                            modifystop = true;
                        }
                        if (start.CompareTo(resItem.AssessmentStartTime) > 0)
                        {
                            start = resItem.AssessmentStartTime; 
                        }
                        if (stop.CompareTo(resItem.AssessmentEndTime) < 0)
                        {
                            stop = resItem.AssessmentEndTime; 
                        }
                    }
                }
            }

            Log.LogMessage(LogLevel.DEBUG, "{0} - Assessment Start Time = {1} and End Time {2}", MethodName, start,stop);
            // The span runs from the earliest start to the latest stop, gaps included. Runs of
            // 10:00 to 10:30 and 10:10 to 11:00 give one hour.
            return (stop.Subtract(start));
        }
        #endregion
    }
}
