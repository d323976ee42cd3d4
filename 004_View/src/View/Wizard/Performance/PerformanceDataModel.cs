/*
 * Runs a remote performance assessment on a set of machines and collects its results for a report.
 * LaunchPerfAssessor goes through ComputerItemsCollection one machine at a time. For each machine
 * it connects, pushes and extracts a launcher, then starts a discovery process and stores that
 * process's id on the item. IsPerfAnalysisCompleted uses that id to find machines whose process
 * has ended, copies their result xml into Constants.PERF_XML_DIR_PATH and removes the remote
 * files. PreparePerformanceAssessment then reads those xml files, sets each matching item's state
 * and fills MachineList, and PopulateFailedMachineList gathers every item not marked successful.
 * The steps share state only through the item objects in ComputerItemsCollection, whose State
 * values carry each stage's outcome to the next, so they depend on being called in that order.
 */
using System;
using System.IO;
using System.Xml;
using System.Linq;
using System.Threading;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using WrapLogger;
using WrapDLL;     // for performing remote operations on discovery result machines
using View.Structures;
using System.Windows.Input;
using System.Windows;

namespace View.Wizard.Performance
{
    /// <summary>
    /// One row of the test description table: the group it belongs to, the test's name, a reference
    /// string and a description, all plain display text set by PrepareTestDetails.
    /// </summary>
    internal class PerformanceTestDetail
    {
        public string TestGroup { get; set; }
        public string TestName { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Holds one reference id, several joined in one string with words such as "and", or the
        /// Text_Dash resource when a test has none; it is only shown and never parsed.
        /// </summary>
        public string TechID { get; set; }
    }

    /// <summary>
    /// Holds the wizard's machine list and the report data built from it; methods run on the thread
    /// that owns Application.Current because several of them set the main window cursor.
    /// </summary>
    internal class PerformanceDataModel
    {
        #region Constructor/Destructor
        /// <summary>
        /// Constructor
        /// </summary>
        public PerformanceDataModel()
        {
            Parameters = string.Empty;
            // The machine list starts empty rather than null, so the loops in LaunchPerfAssessor,
            // IsPerfAnalysisCompleted and PopulateFailedMachineList can run before any machine is
            // added; the failed list and TestDetailList stay null until their builders run.
            ComputerItemsCollection = new ObservableCollection<ComputerDetails_Item>();
            // MachineList stays null until PreparePerformanceAssessment creates it, which is the
            // only caller of ReadMachineXML, the method that adds to it.
            MachineList = null;
        }

        #endregion

        #region Properties
        /// <summary>
        /// Overwritten per machine in LaunchPerfAssessor with the discovery command line just
        /// started, so after the loop it holds only the last machine's value.
        /// </summary>
        public string Parameters { get; set; }              // discovery launcher parameters
        /// <summary>
        /// The same item objects are updated in place by every stage and are also placed in
        /// UnSuccessfulComputerItemsCollection, so a change to an item shows through both
        /// collections.
        /// </summary>
        public ObservableCollection<ComputerDetails_Item> ComputerItemsCollection { get; set; }     // machines that host box to productize returned
        /// <summary>
        /// Rebuilt by PopulateFailedMachineList with every item whose State is not
        /// PERF_ASSESSMENT_SUCCESS; null before the first build and after cleanup.
        /// </summary>
        public ObservableCollection<ComputerDetails_Item> UnSuccessfulComputerItemsCollection { get; set; }    // to store the machine search results
        /// <summary>
        /// One entry per machine whose result xml reported RunStatus 0, built from the deserialized
        /// Machine with the matching item's MacGuid attached.
        /// </summary>
        public ObservableCollection<MachinePerformanceStatistics> MachineList { get; set; }   // machine metrics

        /// <summary>
        /// Filled by PrepareTestDetails; null before it runs and after
        /// CleanupPerformanceReportData.
        /// </summary>
        public ObservableCollection<PerformanceTestDetail> TestDetailList { get; set; }   // test details

        /// <summary>
        /// GenerateReport class specific functions
        /// </summary>
        public void PrepareTestDetails()
        {
            // The list is replaced, not appended to, so calling this twice still yields one copy
            // of the 24 rows.
            TestDetailList = new ObservableCollection<PerformanceTestDetail>();
            // A new object is created before each Add; reusing a single instance would put the
            // same object in every slot, all showing the last values set.
            PerformanceTestDetail testDetail = new PerformanceTestDetail();
            
            // Environment
            testDetail.TestGroup = Resources.Strings.Text_Environment;
            testDetail.TestName = Resources.Strings.Text_Processors;
            // Reference ids are literal display strings; a test with no reference uses Text_Dash
            // instead, as in the next row.
            testDetail.TechID = "HOWTO73231";
            testDetail.Description = Resources.Strings.Text_Processors_Desc;
            TestDetailList.Add(testDetail);

            testDetail = new PerformanceTestDetail();
            testDetail.TestGroup = Resources.Strings.Text_Environment;
            testDetail.TestName = Resources.Strings.Text_ProcessorType;
            testDetail.TechID = Resources.Strings.Text_Dash;
            testDetail.Description = Resources.Strings.Text_ProcessorTypeDesc;
            TestDetailList.Add(testDetail);

            testDetail = new PerformanceTestDetail();
            testDetail.TestGroup = Resources.Strings.Text_Environment;
            testDetail.TestName = Resources.Strings.Text_DedupeOptionRequirement;
            testDetail.TechID = "HOWTO70489";
            testDetail.Description = Resources.Strings.Text_DedupeOptionRequirementDesc;
            TestDetailList.Add(testDetail);

            testDetail = new PerformanceTestDetail();
            testDetail.TestGroup = Resources.Strings.Text_Environment;
            testDetail.TestName = Resources.Strings.Text_CASOOptionRequirement;
            testDetail.TechID = Resources.Strings.Text_Dash;
            testDetail.Description = Resources.Strings.Text_CASOOptionRequirementDesc;
            TestDetailList.Add(testDetail);

            // Software
            testDetail = new PerformanceTestDetail();
            testDetail.TestGroup = Resources.Strings.Text_Software;
            testDetail.TestName = Resources.Strings.Text_AntivirusSoftwareCoexistence;
            // Several references stay in one string, so each test remains exactly one row.
            testDetail.TechID = "TECH76327 , TECH74529 and TECH73433";
            testDetail.Description = Resources.Strings.Text_AntivirusSoftwareCoexistenceDesc;
            TestDetailList.Add(testDetail);

            testDetail = new PerformanceTestDetail();
            testDetail.TestGroup = Resources.Strings.Text_Software;
            testDetail.TestName = Resources.Strings.Text_SystemRebootRequired;
            testDetail.TechID = "TECH78037";
            testDetail.Description = Resources.Strings.Text_SystemRebootRequiredDesc;
            TestDetailList.Add(testDetail);

            testDetail = new PerformanceTestDetail();
            testDetail.TestGroup = Resources.Strings.Text_Software;
            testDetail.TestName = Resources.Strings.Text_TCP_OffloadEngineFeature;
            testDetail.TechID = "TECH52727";
            testDetail.Description = Resources.Strings.Text_TCP_OffloadEngineFeatureDesc;
            TestDetailList.Add(testDetail);

            testDetail = new PerformanceTestDetail();
            testDetail.TestGroup = Resources.Strings.Text_Software;
            testDetail.TestName = Resources.Strings.Text_BackupExecDebugging;
            testDetail.TechID = "TECH128046 and TECH23853";
            testDetail.Description = Resources.Strings.Text_BackupExecDebuggingDesc;
            TestDetailList.Add(testDetail);

            // Hardware Volume
            testDetail = new PerformanceTestDetail();
            testDetail.TestGroup = Resources.Strings.Text_HardwareVolume;
            testDetail.TestName = Resources.Strings.Text_DiskFreeSpace;
            testDetail.TechID = "TECH175582";
            testDetail.Description = Resources.Strings.Text_DiskFreeSpaceDesc;
            TestDetailList.Add(testDetail);

            testDetail = new PerformanceTestDetail();
            testDetail.TestGroup = Resources.Strings.Text_HardwareVolume;
            testDetail.TestName = Resources.Strings.Text_BackupExecSupportDisk;
            testDetail.TechID = "TECH175582";
            testDetail.Description = Resources.Strings.Text_BackupExecSupportDiskDesc;
            TestDetailList.Add(testDetail);

            testDetail = new PerformanceTestDetail();
            testDetail.TestGroup = Resources.Strings.Text_HardwareVolume;
            testDetail.TestName = Resources.Strings.Text_LocalDisk;
            testDetail.TechID = "TECH143402";
            testDetail.Description = Resources.Strings.Text_LocalDiskDesc;
            TestDetailList.Add(testDetail);

            testDetail = new PerformanceTestDetail();
            testDetail.TestGroup = Resources.Strings.Text_HardwareVolume;
            testDetail.TestName = Resources.Strings.Text_DirtyBit;
            testDetail.TechID = Resources.Strings.Text_Dash;
            testDetail.Description = Resources.Strings.Text_DirtyBitDescription;
            TestDetailList.Add(testDetail);

            testDetail = new PerformanceTestDetail();
            testDetail.TestGroup = Resources.Strings.Text_HardwareVolume;
            testDetail.TestName = Resources.Strings.Text_DiskCompression;
            testDetail.TechID = "TECH34346 and TECH49521";
            testDetail.Description = Resources.Strings.Text_DiskCompressionDesc;
            TestDetailList.Add(testDetail);

            testDetail = new PerformanceTestDetail();
            testDetail.TestGroup = Resources.Strings.Text_HardwareVolume;
            testDetail.TestName = Resources.Strings.Text_DiskEncryption;
            testDetail.TechID = "HOWTO73699 and DOC5481";
            testDetail.Description = Resources.Strings.Text_DiskEncryptionDesc;
            TestDetailList.Add(testDetail);

            testDetail = new PerformanceTestDetail();
            testDetail.TestGroup = Resources.Strings.Text_HardwareVolume;
            testDetail.TestName = Resources.Strings.Text_SCSI_BIOS_Settings;
            testDetail.TechID = "TECH8326 and TECH5027";
            testDetail.Description = Resources.Strings.Text_SCSI_BIOS_SettingsDesc;
            TestDetailList.Add(testDetail);

            testDetail = new PerformanceTestDetail();
            testDetail.TestGroup = Resources.Strings.Text_HardwareVolume;
            testDetail.TestName = Resources.Strings.Text_SizeAndNumberFiles;
            testDetail.TechID = "TECH8326 and TECH49521";
            testDetail.Description = Resources.Strings.Text_SizeAndNumberFilesDesc;
            TestDetailList.Add(testDetail);

            testDetail = new PerformanceTestDetail();
            testDetail.TestGroup = Resources.Strings.Text_HardwareVolume;
            testDetail.TestName = Resources.Strings.Text_BlockSize;
            testDetail.TechID = "TECH49521";
            testDetail.Description = Resources.Strings.Text_BlockSizeDesc;
            TestDetailList.Add(testDetail);

            testDetail = new PerformanceTestDetail();
            testDetail.TestGroup = Resources.Strings.Text_HardwareVolume;
            testDetail.TestName = Resources.Strings.Text_DiskThroughput;
            testDetail.TechID = "TECH8326";
            testDetail.Description = Resources.Strings.Text_DiskThroughputDescription;
            TestDetailList.Add(testDetail);

            testDetail = new PerformanceTestDetail();
            testDetail.TestGroup = Resources.Strings.Text_HardwareVolume;
            testDetail.TestName = Resources.Strings.Text_WindowsEventsDisk;
            testDetail.TechID = "TECH67922 and TECH128041";
            testDetail.Description = Resources.Strings.Text_WindowsEventsDiskDesc;
            TestDetailList.Add(testDetail);

            // hardware tape
            testDetail = new PerformanceTestDetail();
            testDetail.TestGroup = Resources.Strings.Text_HardwareTape;
            testDetail.TestName = Resources.Strings.Text_BackupExecSupportTape;
            testDetail.TechID = "TECH175582";
            testDetail.Description = Resources.Strings.Text_BackupExecSupportTapeDesc;
            TestDetailList.Add(testDetail);

            testDetail = new PerformanceTestDetail();
            testDetail.TestGroup = Resources.Strings.Text_HardwareTape;
            testDetail.TestName = Resources.Strings.Text_TapeBlockTransferSize;
            testDetail.TechID = "TECH64105";
            testDetail.Description = Resources.Strings.Text_TapeBlockTransferSizeDesc;
            TestDetailList.Add(testDetail);

            testDetail = new PerformanceTestDetail();
            testDetail.TestGroup = Resources.Strings.Text_HardwareTape;
            testDetail.TestName = Resources.Strings.Text_WindowsEventsTape;
            testDetail.TechID = "TECH18786 and TECH128041";
            testDetail.Description = Resources.Strings.Text_WindowsEventsTapeDesc;
            TestDetailList.Add(testDetail);

            // List order is the Add order, so rows of a group sit together only because they are
            // added group by group; this row and the next form the network group.
            testDetail = new PerformanceTestDetail();
            testDetail.TestGroup = Resources.Strings.Text_Network;
            testDetail.TestName = Resources.Strings.Text_NumberOfNIC;
            testDetail.TechID = "DOC5481";
            testDetail.Description = Resources.Strings.Text_NumberOfNICDesc;
            TestDetailList.Add(testDetail);

            testDetail = new PerformanceTestDetail();
            testDetail.TestGroup = Resources.Strings.Text_Network;
            testDetail.TestName = Resources.Strings.Text_Win2K3ScalableNetworkPack;
            testDetail.TechID = "TECH52727";
            testDetail.Description = Resources.Strings.Text_Win2K3ScalableNetworkPackDesc;
            TestDetailList.Add(testDetail);
        }

        /// <summary>
        /// This method populate the failed machine list and used to generate the html report
        /// to make out its for failure machines
        /// </summary>
        public void PopulateFailedMachineList()
        {
            // The log tag reuses the PreparePerformanceAssessment label, so this method's messages
            // carry that name.
            string to_log = ToString() + "::PreparePerformanceAssessment";
            try
            {
                // populate unsucessful machines for the report
                UnSuccessfulComputerItemsCollection = new ObservableCollection<ComputerDetails_Item>();
                // The failed list was just recreated above, so an item that has become successful
                // since an earlier call no longer appears in it.
                Log.LogMessage(LogLevel.DEBUG, "{0} - Total Machines:{1}", to_log, ComputerItemsCollection.Count);
                foreach (ComputerDetails_Item item in ComputerItemsCollection)
                {
                    Log.LogMessage(LogLevel.DEBUG, "{0} - Machine Name: {1}, State: {2}, Remarks: {3}", to_log, item.Name, item.State, item.StateRemark);
                    // Any state other than PERF_ASSESSMENT_SUCCESS counts as failed, including
                    // cancelled, failed, launch-failed and in-progress; an item that no xml file
                    // matched keeps whatever state it had and is listed here.
                    if (item.State != MACHINE_STATE.PERF_ASSESSMENT_SUCCESS)
                    {
                        // If State is failed due to any reason, make the state remakrs as Assessment failed due to internal error
                        if (string.IsNullOrEmpty(item.StateRemark))
                        {
                            // A generic remark is set only when none exists, so a row is never
                            // blank while a remark set earlier, such as the cancelled text from
                            // ReadMachineXML, is kept.
                            item.StateRemark = "Assessment failed due to internal error";
                        }
                        // The item itself is added, not a copy, so the remark written above is
                        // also visible through ComputerItemsCollection.
                        UnSuccessfulComputerItemsCollection.Add(item);
                    }
                }
                Log.LogMessage(LogLevel.DEBUG, "{0} - Total Failed Machines:{1}", to_log, UnSuccessfulComputerItemsCollection.Count);
            }
            catch (Exception e)
            {
                // Errors are only logged; the failed list may be partly filled and no exception
                // reaches the caller.
                Log.LogMessage(LogLevel.ERROR, "{0} - Failed to get performance assessment failure machine list. {1}", to_log, e.Message);
            }
        }

        /// <summary>
        /// Reads the performance assessment output xml files of all machines
        /// and prepares the machine list and the failed machine list for the report
        /// </summary>
        public void PreparePerformanceAssessment()
        {
            // Set wait cursor, reset MachineList, read each result file, then build the failed
            // list; the cursor is restored in finally whether or not reading throws.
            string ToLog = ToString() + "::PreparePerformanceAssessment";

            // Touches the main window, so this must run on the UI thread.
            Application.Current.MainWindow.Cursor = Cursors.Wait;
            // A fresh list on each call, so repeated calls do not duplicate machines, and it
            // exists before ReadMachineXML adds to it.
            MachineList = new ObservableCollection<MachinePerformanceStatistics>();
            try
            {
                // Every .xml file in the directory is read whatever machine it came from; a file
                // whose machine name matches no item is only logged by ReadMachineXML.
                DirectoryInfo d = new DirectoryInfo(Constants.PERF_XML_DIR_PATH);
                foreach (FileInfo fileInfo in d.GetFiles("*.xml"))
                {
                    string xml_name = fileInfo.Name;
                    string xmlPath = fileInfo.FullName;
                    // ReadMachineXML catches its own errors, so one unreadable file does not stop
                    // the remaining files from being read.
                    ReadMachineXML(xmlPath);
                }
                // Zero results is logged as an error but the method still builds the failed list,
                // which then holds every item not already marked successful.
                if (MachineList.Count > 0)
                {
                    Log.LogMessage(LogLevel.DEBUG, "{0} - Read {1} machine xml", ToLog, MachineList.Count);
                }
                else
                {
                    Log.LogMessage(LogLevel.ERROR, "{0} -No machine xml found.", ToLog);
                }
                // Runs after all files are read so it sees the states they set.
                PopulateFailedMachineList();
            }
            catch (Exception e)
            {
                // Catches, for example, the exception GetFiles raises for a missing directory;
                // PopulateFailedMachineList is then skipped and the failed list keeps its previous
                // contents.
                Log.LogMessage(LogLevel.ERROR, "{0} - Failed to get machine xml. {1}", ToLog, e.Message);
            }
            finally
            {
                Application.Current.MainWindow.Cursor = null;
            }
        }

        /// <summary>
        /// Cleanup
        /// </summary>
        public void CleanupPerformanceReportData()
        {
            // MachineList, the failed list and the test list are cleared and set to null, while
            // ComputerItemsCollection is only cleared and keeps its instance, so the loops over it
            // and code holding a reference to it still find a collection.
            if(MachineList != null)
            {
                MachineList.Clear();
                MachineList = null;
            }
            if(UnSuccessfulComputerItemsCollection != null)
            {
                UnSuccessfulComputerItemsCollection.Clear();
                UnSuccessfulComputerItemsCollection = null;
            }
            if(ComputerItemsCollection != null)
            {
                ComputerItemsCollection.Clear();
            }
            if(TestDetailList != null)
            {
                TestDetailList.Clear();
                TestDetailList = null;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Reads machine xml.
        /// </summary>
        /// <param name="xmlPath">The XML path.</param>
        private void ReadMachineXML(string xmlPath)
        {
            // Deserializes one result file into a Machine, finds the item with the same name and
            // records the outcome on it.
            string ToLog = ToString() + "::ReadMachineXML";
            Machine machine;
            XmlSerializer serializer = null;

            try
            {
                // A new serializer per file; unknown nodes and attributes raise the handlers
                // below, which only log, so extra content in the xml does not stop
                // deserialization.
                serializer = new XmlSerializer(typeof(Machine));
                serializer.UnknownNode += new XmlNodeEventHandler(serializer_UnknownNode);
                serializer.UnknownAttribute += new XmlAttributeEventHandler(serializer_UnknownAttribute);

                // FileMode.Open throws if the file no longer exists; the catch below logs that
                // with the path.
                using (FileStream fs = new FileStream(xmlPath, FileMode.Open))
                {
                    // Malformed xml makes Deserialize throw, which lands in the catch below and
                    // leaves the item's state unchanged.
                    machine = (Machine)serializer.Deserialize(fs);

                    Log.LogMessage(LogLevel.DEBUG, "{0} - item name = {1}", ToLog, machine.Name);
                    // Names match case-insensitively under the current culture, so an xml name
                    // "server1" matches an item "SERVER1"; the query is lazy and is evaluated
                    // again by Count() and by ElementAt.
                    IEnumerable<ComputerDetails_Item> matchedItem = ComputerItemsCollection.Where(c => c.Name.Equals(machine.Name, StringComparison.CurrentCultureIgnoreCase));
                    if (matchedItem == null || matchedItem.Count() == 0)
                    {
                        Log.LogMessage(LogLevel.ERROR, "{0} - Failed to get machine item for {1}", ToLog, machine.Name);
                    }
                    else
                    {
                        // When several items share the name, only the first one is updated.
                        ComputerDetails_Item item = matchedItem.ElementAt(0);
                        if (item == null)
                        {
                            Log.LogMessage(LogLevel.ERROR, "{0} - Failed to get machineItem for {1}", ToLog, machine.Name);
                        }
                        else
                        {
                            // The cases map RunStatus 0 to success, 1 to cancelled and 2 to
                            // failed; any other value changes nothing, so the item keeps its
                            // earlier state, e.g. PERF_LAUNCH_SUCCESS, and
                            // PopulateFailedMachineList later lists it as failed.
                            switch (machine.RunStatus)
                            {
                                case 0:
                                     item.State = MACHINE_STATE.PERF_ASSESSMENT_SUCCESS;
                                     item.StateRemark = Resources.Strings.Text_AssessmentSuccess;
                                     // Only successful runs produce statistics, so MachineList
                                     // never holds a cancelled or failed machine.
                                     MachinePerformanceStatistics performancestatistics = new MachinePerformanceStatistics(machine);
                                     // The MacGuid comes from the matched item, not from the xml.
                                     performancestatistics.MacGuid = item.GetMacGuid();
                                     MachineList.Add(performancestatistics);      // needed for html report geneeration
                                     Log.LogMessage(LogLevel.DEBUG, "{0} - Performace assessment succedded for machine {1}", ToLog, machine.Name);
                                     break;

                                case 1:
                                     item.State = MACHINE_STATE.PERF_ASSESSMENT_CANCELLED;
                                     item.StateRemark = Resources.Strings.Text_AssessmentCancelled;
                                     Log.LogMessage(LogLevel.ERROR, "{0} -Performance assessment cancelled for machine {1}", ToLog, machine.Name);
                                     break;

                                case 2:
                                    item.State = MACHINE_STATE.PERF_ASSESSMENT_FAILED;
                                    item.StateRemark = Resources.Strings.Text_AssessmentFailed;
                                    Log.LogMessage(LogLevel.ERROR, "{0} -Performance assessment failed for machine {1}", ToLog, machine.Name);
                                    break;
                            }
                        }
                    }
                    Log.LogMessage(LogLevel.DEBUG, "{0} - Machine Name =  {1}", ToLog, machine.Name);
                }
            }
            catch (Exception e)
            {
                // Open, parse and match errors all end here; PreparePerformanceAssessment then
                // moves on to the next file.
                Log.LogMessage(LogLevel.ERROR, "{0} - Error while reading Machine xml =  {1} : {2}", ToLog, xmlPath, e.Message);
            }
        }

        /// <summary>
        /// Shows unknown node warning for the xml read
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">the event arguments to the serializer_UnknownNode, contains node name</param>
        protected void serializer_UnknownNode(object sender, XmlNodeEventArgs e)
        {
            // Only logs at DEBUG level and does not stop deserialization.
            string ToLog = ToString() + "::serializer_UnknownNode";
            Log.LogMessage(LogLevel.DEBUG, "{0} - Unknown Node {1} =  {2}", ToLog, e.Name, e.Text);
        }

        /// <summary>
        /// Shows unknown attribute warning for the xml read
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">the event arguments to the serializer_UnknownAttribute, contains unknown attribute name and value</param>
        protected void serializer_UnknownAttribute(object sender, XmlAttributeEventArgs e)
        {
            // The log tag reuses the PreparePerformanceAssessment label rather than this handler's
            // name.
            string ToLog = ToString() + "::PreparePerformanceAssessment";
            XmlAttribute attr = e.Attr;
            Log.LogMessage(LogLevel.DEBUG, "{0} - Unknown attribute {1} =  {2}", ToLog, attr.Name, attr.Value);
        }

        /// <summary>
        /// Determines whether [is perf analysis completed].
        /// </summary>
        public bool IsPerfAnalysisCompleted
        {
            // Reading this property has side effects: for every eligible machine whose discovery
            // process has ended it copies the result xml, deletes remote files and changes State,
            // and each read repeats that for such machines.
            get
            {
                string ToLog = ToString() + "::IsPerfAnalysisCompleted";
                // Starts true and turns false when any checked machine's process is still running
                // or its result copy fails; an empty collection, or one with no eligible machine,
                // yields true.
                bool completed = true;
                bool anyFailure = false;
                long retStatus = 0;

                // go through all servers which are valid and check the output xml files presence
                // precondition : discovery status for the machine must be success
                foreach (ComputerDetails_Item machine in ComputerItemsCollection)
                {
                    // Reset per machine so a failure on one machine does not mark the next one as
                    // failed.
                    anyFailure = false;
                    // Only valid items, or items with a launch in progress, are checked; any other
                    // item is skipped and never makes the result false.
                    if (machine.IsValid || machine.State == MACHINE_STATE.PERF_IN_PROGRESS)
                    {
                        // for already valid machine to productize
                        if (machine.ConnectUsingWMI.IsProcessRunning(machine.MachineDiscoveryProcessId.ToString()) == false)
                        {
                            // start 1 : copy machine discovery output data file from remote System
                            using (WrapRemotePushAndExecute performanceLauncher = new WrapRemotePushAndExecute(machine.Name, machine.GetPerfLauncherExeName(), string.Empty, (Application.Current.Properties["LogInformation"] as string)))
                            {
                                if (null == performanceLauncher)
                                {
                                    Log.LogMessage(LogLevel.ERROR, "{0} - Failed to create instance of remote push and execute for machine  {1}  ,  Skipping PerfAccess launch. ", ToLog, machine.Name);
                                    anyFailure = true;
                                    goto Finalize;
                                }

                                // The result name plus ".xml" is copied into
                                // Constants.PERF_XML_DIR_PATH, the directory
                                // PreparePerformanceAssessment reads later.
                                string outputFileName = machine.GetPerformanceDiscoveryOutputXMLFileName() + ".xml" ;
                                retStatus = performanceLauncher.WrapGetRemoteFile(outputFileName,Constants.PERF_XML_DIR_PATH);  
                                if (retStatus != 0)
                                {
                                    // A failed copy makes the result false and jumps to Finalize
                                    // to mark the machine launch-failed, skipping the remote
                                    // cleanup; leaving the using block still disposes the
                                    // launcher.
                                    completed = false;
                                    anyFailure = true;
                                    Log.LogMessage(LogLevel.ERROR, "{0} - Failed to copy PerfAccess launch output file from machine {1}", ToLog, machine.Name);
                                    goto Finalize;
                                }
                                else
                                {
                                    // Set before cleanup; ReadMachineXML later replaces this state
                                    // according to the xml's RunStatus.
                                    machine.State = MACHINE_STATE.PERF_LAUNCH_SUCCESS;
                                }
                                //clean output xml and progress files
                                retStatus = performanceLauncher.WrapDeleteResultFile(machine.GetPerformanceDiscoveryOutputXMLFileName() + ".xml");
                                // Delete failures are logged at DEBUG only and affect neither the
                                // result nor the machine's state.
                                if (retStatus != 0)
                                {
                                    Log.LogMessage(LogLevel.DEBUG, "{0} - Failed to delete xml file {1} from machine {2}", ToLog, machine.PerfProgressFilePath, machine.Name);
                                }
                                retStatus = performanceLauncher.WrapDeleteResultFile(machine.GetPERFProgressPath());
                                if (retStatus != 0)
                                {
                                    Log.LogMessage(LogLevel.DEBUG, "{0} - Failed to delete progress file {1} from machine {2}", ToLog, machine.PerfProgressFilePath, machine.Name);
                                }
                                //clean launcher exe folder after perfmormance assessment completed
                                retStatus = performanceLauncher.WrapDeleteResultDirectory(machine.GetPerfLauncherAbsolutePath(true),true);
                                if (retStatus != 0)
                                {
                                    Log.LogMessage(LogLevel.DEBUG, "{0} - Failed to delete  {1} from machine {2}", ToLog, machine.GetPerfLauncherAbsolutePath(false), machine.Name);
                                }
                                  // Called before the using block disposes the launcher.
                                  performanceLauncher.WrapCleanup();
                            }
                            // end  1 copy discovery output data file from remote System
                        }
                        else
                        {
                            // A still-running process means not finished; the machine is left
                            // untouched and is checked again on the next read of this property.
                            completed = false;
                        }

                        // Reached both by falling through and by the jumps above; only a failure
                        // changes the state here.
                        Finalize:
                        if (anyFailure)
                        {
                            machine.State = MACHINE_STATE.PERF_LAUNCH_FAILED;
                            machine.StateRemark = Resources.Strings.Text_LaunchFailed;
                        }
                    }
                }
                return completed;
            }
        }

        /// <summary>
        /// Launches the perf assessor.
        /// </summary>
        public bool LaunchPerfAssessor()
        {
            // Starts the assessment on each machine in turn and returns true if any machine ends
            // up marked launch-failed.
            string to_log = ToString() + "::LaunchPerfAssessor";
            // Becomes true when any server fails to launch.
            bool anyFailure = false;
            long ret_status = 0;

            try
            {
                // All machines run one after another on the calling thread, the UI thread given
                // the cursor call, and each can block during the extraction polling and a fixed
                // 8-second pause.
                Application.Current.MainWindow.Cursor = Cursors.Wait;
                Log.LogMessage(LogLevel.DEBUG, "{0} - Launching PerfAccess launch for {1} machines", to_log, this.ComputerItemsCollection.Count);

                foreach (ComputerDetails_Item machine in ComputerItemsCollection)
                {
                    // Set when a step fails so Finalize gives the item PERF_LAUNCH_FAILED.
                    bool ignoreMachine = false;

                    Log.LogMessage(LogLevel.DEBUG, "{0} - Trying to launch PerfAssessLauncher for machine - {1} ", to_log, machine.Name);

                    // A remote session is opened only for a non-local machine that has none yet;
                    // an existing RemoteConnect is reused as is.
                    if (null == machine.RemoteConnect && !machine.isLocalMachine)
                    {
                        string LogInformation = (Application.Current.Properties["LogInformation"] as string);
                        machine.RemoteConnect = new WrapRemoteMachine(machine.Name, machine.Username, machine.Password, LogInformation);

                        // A nonzero result from WrapConnect means the connection failed; the
                        // session is closed and the machine skipped before any WMI work.
                        if (machine.RemoteConnect.WrapConnect() != 0)
                        {
                            Log.LogMessage(LogLevel.ERROR, "{0} - Failed to connect to machine {1} ", to_log, machine.Name);
                            machine.RemoteConnect.WrapDisconnect();
                            machine.RemoteConnect.WrapCleanup();
                            ignoreMachine = true;
                            Log.LogMessage(LogLevel.DEBUG, "{0} - Skipping PerfAccess launch for machine {1} ", to_log, machine.Name);
                            goto Finalize;
                        }
                    }

                    // WMI is connected for every machine, local ones included, and failing that
                    // check skips the push for this machine.
                    machine.ConnectUsingWMI.Connect();
                    //reason for performing this is , this is must for launching operation , and it should not impact thead performance so running on the same thread
                    if (machine.ConnectUsingWMI.IsConnectedUsingWMI() == false)
                    {
                        Log.LogMessage(LogLevel.ERROR, "{0} - Failed to connect to machine {1} using wmi ,  Skipping PerfAccess launch . ", to_log, machine.Name);
                        ignoreMachine = true;
                    }
                    else
                    {

                        // OS details are read over WMI and stored on the item before anything is
                        // pushed.
                        machine.Os_Arch = machine.ConnectUsingWMI.GetOSType();
                        string os_caption = string.Empty;
                        machine.Os_Name = machine.ConnectUsingWMI.GetOSName(out os_caption);
                        machine.Os_Caption = os_caption;
                        // start 1 : push discovery to remote System
                        string args = string.Empty;

                        // The shared LogInformation text decides whether " --debug=Yes" is added
                        // to the discovery command line; if it is missing, the Contains call below
                        // throws and the outer catch ends the whole loop.
                        string LogInformation = (Application.Current.Properties["LogInformation"] as string);

                        // append debug flag based on UI
                        bool isDebuggingRequired = LogInformation.Contains("--debug");
                        // args is empty, so the launcher is pushed without arguments; the using
                        // block disposes it on every path, including the jumps to Finalize.
                        using (WrapRemotePushAndExecute performanceLauncher = new WrapRemotePushAndExecute(machine.Name, machine.GetPerfLauncherExeName(), args, (Application.Current.Properties["LogInformation"] as string)))
                        {

                            if (null == performanceLauncher)
                            {
                                Log.LogMessage(LogLevel.ERROR, "{0} - Failed to create instance of remote push and execute for machine  {1}  ,  Skipping PerfAccess launch. ", to_log, machine.Name);
                                ignoreMachine = true;
                                goto Finalize;
                            }

                            // If the push fails, extraction and discovery are skipped for this
                            // server, and its state is set to failed at Finalize.
                            ret_status = performanceLauncher.WrapPushExecutableFile();
                            // check status here
                            if (0 != ret_status)
                            {
                                Log.LogMessage(LogLevel.ERROR, "{0} - Failed to push machine discovery for computer: {1}, skipping extraction", to_log, machine.Name);
                                ignoreMachine = true;
                                goto Finalize;
                            }
                            Log.LogMessage(LogLevel.DEBUG, "{0} -machine discovery pushed for computer: {1}", to_log, machine.Name);

                            // extraction
                            try
                            {
                                // PerfAssessLauncherAbsolutePath = "ExtractDir"
                                // form the commandline args + extract the creator
                                // --output-dir=ExtractDir --extract-dir-nodelete --extractonly-noexecute
                                string extraction_arguments = "--output-dir=" + machine.GetPerfLauncherAbsolutePath(false);
                                // With a launcher path of C:\X the full argument text is
                                // "--output-dir=C:\X --extract-dir-nodelete
                                // --extractonly-noexecute".
                                extraction_arguments +=" --extract-dir-nodelete --extractonly-noexecute";

                                // form the machine discovery absolute path with its process 
                                string extraction_process = machine.GetPerfLauncherAbsolutePathWithProcessName();

                                Log.LogMessage(LogLevel.DEBUG, "{0} : PERF_LAUNCHER_ABSOLUTEPATH = {1}", to_log, extraction_process);
                                Log.LogMessage(LogLevel.DEBUG, "{0} : PERF_LAUNCHER_ABSOLUTEPATH arguments = {1}", to_log, extraction_arguments);

                                // create a process and get the process id
                                UInt32 extraction_processid = 0;
                                // CreateProcess function is wrapped around win32_process.create method
                                // to avoid terminating child process when the parent machine discovery is terminated
                                if (machine.ConnectUsingWMI.CreateProcess(extraction_process, extraction_arguments, out extraction_processid) == false)
                                {
                                    // The item is marked failed here without setting
                                    // ignoreMachine, so control still goes on to the discovery
                                    // step after Exit_Extraction, whose outcome sets the final
                                    // State.
                                    machine.State = MACHINE_STATE.PERF_LAUNCH_FAILED;
                                    machine.StateRemark = Resources.Strings.Text_LaunchFailed;

                                    Log.LogMessage(LogLevel.ERROR, "{0} - Failed to  to get the process id of perf launcher for remote server {1} ", to_log, machine.Name);
                                    goto Exit_Extraction;
                                }
                                else
                                {
                                    // Loop till it is completed
                                    while (machine.ConnectUsingWMI.IsProcessRunning(extraction_processid.ToString()))
                                    {
                                        // Checks every 2 seconds with no time limit until WMI
                                        // reports the process gone; a 10-second extraction gives
                                        // about five checks.
                                        Log.LogMessage(LogLevel.DEBUG, "{0} - Sleeping as perf launcher extraction is in progress on Computer  {1} ", to_log, machine.Name);
                                        Thread.Sleep(2000);
                                    }
                                    Log.LogMessage(LogLevel.DEBUG, "{0} - perf assess launcher extraction completed for computer: {1}", to_log, machine.Name);
                                }
                            }
                            catch (Exception e)
                            {
                                // Any exception here, such as a WMI error while polling, is
                                // treated like a failed start and also continues to the discovery
                                // step.
                                machine.State = MACHINE_STATE.PERF_LAUNCH_FAILED;
                                machine.StateRemark = Resources.Strings.Text_LaunchFailed;
                                Log.LogMessage(LogLevel.ERROR, "{0} - Exception occured for computer:{1} while extracting perf launcher Error: {2}", to_log, machine.Name, e.Message);
                            }
                            Exit_Extraction:

                            // Machine Discovery
                            try
                            {
                                //form the output xml outputfile within the given outputdirecory
                                string xmlFileName = machine.GetPerformanceDiscoveryOutputXMLFileName();
                                // The machine's output directory becomes the --output-dir value of
                                // the discovery command line.
                                string outputdirpath = machine.GetPERFXMLOutputPath();  // use vendor - xml dir
                                //form and build the xml output path                     

                                Parameters = "--machine=" + machine.Name + " --output-dir=" + machine.GetPERFXMLOutputPath();
                                // For machine "SRV1" with output directory D the text is
                                // "--machine=SRV1 --output-dir=D", and " --debug=Yes" is appended
                                // only when LogInformation contains --debug.
                                if (isDebuggingRequired)
                                {
                                    Parameters += " --debug=Yes";
                                }
                                // form the machine discovery absolute path with its process 
                                string machine_discovery_process = machine.GetMachineDiscoveryAbsolutePathWithProcessName();

                                Log.LogMessage(LogLevel.DEBUG, "{0} : Machine discovery ABSOLUTEPATH = {1}", to_log, machine.GetMachineDiscoveryAbsolutePathWithProcessName());
                                Log.LogMessage(LogLevel.DEBUG, "{0} : machine discovery parameters = {1}", to_log, Parameters);

                                // create a process and get the process id
                                UInt32 machine_discovery_processid = 0;
                                // CreateProcess function is wrapped around win32_process.create method
                                // to avoid terminating child process when the parent machine discovery is terminated
                                if (machine.ConnectUsingWMI.CreateProcess(machine_discovery_process, Parameters, out machine_discovery_processid) == false)
                                {
                                    // A failed start sets ignoreMachine and jumps to Finalize,
                                    // which marks the machine launch-failed.
                                    Log.LogMessage(LogLevel.ERROR, "{0} - Failed to get the process id of machine info discovery for remote server {1} }", to_log, machine.Name);
                                    ignoreMachine = true;
                                    goto Finalize;
                                }
                                else
                                {
                                    // IsPerfAnalysisCompleted later checks this stored id to tell
                                    // whether discovery has finished.
                                    machine.MachineDiscoveryProcessId = machine_discovery_processid;
                                    # region Adding process id to the list
                                    machine.GetProcessExitCode(machine.ConnectUsingWMI.ManScope);
                                    // PERF_IN_PROGRESS lets IsPerfAnalysisCompleted check this
                                    // machine even when IsValid is false.
                                    machine.State = MACHINE_STATE.PERF_IN_PROGRESS;
                                    #endregion
                                    // let it run minimum of 8 seconds and monitor the files in next thread
                                    System.Threading.Thread.Sleep(8000);
                                }
                            }
                            catch (Exception exp)
                            {
                                // Exceptions mark the machine failed directly instead of going
                                // through ignoreMachine, but reach the same state.
                                machine.State = MACHINE_STATE.PERF_LAUNCH_FAILED;
                                machine.StateRemark = Resources.Strings.Text_LaunchFailed;
                                Log.LogMessage(LogLevel.ERROR, "{0} - Exception occured for computer:{1} while machine discovery Error: {2}", to_log, machine.Name, exp.Message);
                            }

                            performanceLauncher.WrapCleanup();
                        }
                        // end  1 : push discovery to remote System
                    }
                    // Reached after each machine's steps and by every jump above; only
                    // ignoreMachine sets the failed state here, since other failures already set
                    // it themselves.
                    Finalize:
                    if (ignoreMachine)
                    {
                        machine.State = MACHINE_STATE.PERF_LAUNCH_FAILED;
                        machine.StateRemark = Resources.Strings.Text_LaunchFailed;
                    }
                    // One failed machine is enough: with three machines and one failed push, the
                    // method returns true.
                    anyFailure |= (machine.State == MACHINE_STATE.PERF_LAUNCH_FAILED);
                }
            }
            catch (Exception e)
            {
                // An exception outside the per-machine handlers, such as the missing
                // LogInformation case, stops the loop; machines not yet reached keep their
                // previous state and the call reports failure.
                Log.LogMessage(LogLevel.ERROR, "{0} - Exception occured : {1}", to_log, e.Message);
                anyFailure = true;
            }
            finally
            {
                Application.Current.MainWindow.Cursor = null;
            }
            // Here true means at least one failure, the reverse of IsPerfAnalysisCompleted, where
            // true means done.
            return anyFailure;
        }
        #endregion
    }
}
