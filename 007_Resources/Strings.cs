/*
 * Holds the wizard's user-facing text as compile-time string constants, grouped by where the text
 * appears: page names and headers, buttons, progress, reports, errors, server entry, confirmations
 * and the performance checks. The class has no behaviour and no state, and other code reads the
 * constants by name. Because they are const, C# copies their values into every assembly that uses
 * them at build time, so a changed text reaches those assemblies only once they are rebuilt.
 */
namespace Resources
{
    /// <summary>
    /// The wizard's text. Text_Visible, Text_Hidden and Text_Collapsed feed Visibility bindings,
    /// and the ColumnHeader_* values are the column names of Constants.*_COLNAMES.
    /// </summary>
    public class Strings
    {
        /// <summary>
        /// The caption for the wizard as a whole. EulaDisplayName and PageHeader_License hold the
        /// same text, but they are separate constants, so changing one leaves the other as it is.
        /// </summary>
        public const string WizardBEPTDialog_Title = "Assessment Toolkit";
        public const string EulaDisplayName = "License Agreement";

        // Page names in the step list, and page headers.
        public const string PageDisplayName_Welcome = "Welcome";
        /// <summary>
        /// Each step appears once in the step list under these short names. The add-server and
        /// select-resource names are shared wording, not tied to one assessment's header.
        /// </summary>
        public const string PageDisplayName_AddComputers = "Add Servers";
        public const string PageDisplayName_BrowseTree = "Select Resources";
        public const string PageDisplayName_DedupAnalyzer = "Analyze";
        public const string PageDisplayName_UsageInformation = "Storage Information";
        public const string PageDisplayName_Report = "Report";
        public const string PageDisplayName_CapacityReport = "Capacity Report";
        /// <summary>
        /// Headers hold the long text shown above a page, and the display names hold the short
        /// labels. For example, the analyze step is listed as Analyze but headed by
        /// PageHeader_Analyze.
        /// </summary>
        public const string PageHeader_Welcome = "Welcome to the Assessment Toolkit";
        public const string PageHeader_License = "License Agreement";
        public const string PageHeader_AddComputer = "Add the servers whose data you want to assess for deduplication";
        public const string PageHeader_BrowseTree = "Select the resources to assess for deduplication";
        public const string PageHeader_Analyze = "Assessing the deduplication of the selected resources";
        public const string PageHeader_Usage = "Enter the backup policy, the data change rate and the retention period";
        public const string PageHeader_Report = "Deduplication Assessment Report";
        /// <summary>
        /// The _CR_ and _PF_ headers word the add-server and resource-selection steps for the
        /// front-end capacity and performance assessments. The performance set here has an
        /// add-server header and an analyze header, but no resource-selection header.
        /// </summary>
        public const string PageHeader_CR_AddComputer = "Add the servers whose front-end capacity you want to measure";
        public const string PageHeader_CR_BrowseTree = "Select the resources to include in the front-end capacity";
        public const string PageHeader_CapacityReport = "Front-End Capacity Report";
        public const string PageHeader_PF_AddComputer = "Add the servers whose performance you want to assess";
        public const string PerfPageHeader_Analyze = "Assessing the performance of the selected servers";
        public const string PageHeader_PerformanceReport = "Performance Assessment Report";

        // Button captions.
        public const string ButtonDisplayName_Launch = "Launch";
        /// <summary>
        /// The caption reads Analyze, the same text as PageDisplayName_DedupAnalyzer, although the
        /// constant's name refers to resources.
        /// </summary>
        public const string ButtonDisplayName_Resource = "Analyze";
        public const string ButtonDisplayName_ViewReport = "View Report";

        // Progress.
        public const string ProgressBarLabel = "Preparing the assessment...";
        /// <summary>
        /// The performance counterpart of ProgressBarLabel, shown in the same place with
        /// performance wording.
        /// </summary>
        public const string PerfProgressBarLabel = "Preparing the performance assessment...";
        public const string AnalyzePage_Progress_AssmStarted = "The assessment has started.";
        /// <summary>
        /// These four labels end in a colon and a space so that a value can follow directly. For
        /// example, Completed: followed by 45% gives Completed: 45%.
        /// </summary>
        public const string AnalyzePage_Operation_Status = "Status: ";
        public const string AnalyzePage_Progress_Percent = "Completed: ";
        public const string AnalyzePage_Progress_TimeElapsed = "Time elapsed: ";
        public const string AnalyzePage_Progress_TimeRemaining = "Time remaining: ";
        public const string Text_Scanning = "Scanning";
        public const string Text_Pushing = "Copying the collector to the servers";

        // Reports.
        public const string ReportViewerWindow_Title = "Deduplication Assessment Report";
        public const string CapacityReportViewerWindow_Title = "Front-End Capacity Report";
        public const string PerformanceReportViewerWindow_Title = "Performance Assessment Report";
        public const string DeduplicationReport_DefaultName = "Deduplication Assessment Report";
        public const string CapacityReport_DefaultName = "Front-End Capacity Report";
        public const string PerformanceReport_DefaultName = "Performance Assessment Report";
        /// <summary>
        /// A *_Msg_Text value followed by ReportSavePrompt forms one sentence, because the prompt
        /// begins with the separating space. For example: The front-end capacity report has been
        /// saved.
        /// </summary>
        public const string DeduplicationReport_Msg_Text = "The deduplication assessment report";
        public const string CapacityReport_Msg_Text = "The front-end capacity report";
        public const string PerformanceReport_Msg_Text = "The performance assessment report";
        public const string ReportSavePrompt = " has been saved.";

        // Deduplication details table: equal to Constants.COMPUTER_DEDUPEDETAILS_COLNAMES.
        public const string ColumnHeader_HostName = "Server";
        public const string ColumnHeader_ResourceName = "Resource Type";
        public const string ColumnHeader_ActualDataSize = "Actual Data Size";
        public const string ColumnHeader_BackupDataSize = "Backup Data Size";
        public const string ColumnHeader_DataSizeWithDedupe = "Backup Data Size with Deduplication";
        public const string ColumnHeader_Reduction = "Reduction (%)";
        public const string ColumnHeader_DedupeRatio = "Deduplication Ratio";

        // Errors shown beside a server or resource.
        public const string Error_Connection = "Unable to connect to the server.";
        public const string Error_InvalidCredentials = "The user name or password is not valid.";
        public const string Error_InternalError = "The collector met an internal error.";
        public const string Error_MemoryOutRun = "The collector ran out of memory.";
        public const string Error_SnapFailure = "The snapshot of the resource failed.";
        public const string Error_RunAssessment = "The assessment of the resource failed.";
        public const string Error_PushRunAssessment = "Unable to copy the collector to the server or to run it.";
        public const string Error_NoResourceSeleted = "No resource was selected on this server.";
        /// <summary>
        /// Unlike the errors above, this one concerns the whole report rather than a single server
        /// or resource.
        /// </summary>
        public const string PDMerge_Error_Message = "The assessment results could not be merged. The report cannot be built.";

        // Add and modify servers.
        public const string TEXT_ComputerNameEmpty = "Enter the name or IP address of a server.";
        /// <summary>
        /// Ends in a colon and a space so that the names of the servers already listed can follow.
        /// </summary>
        public const string TEXT_AlreadyAddedForScan = "These servers are already in the list: ";
        /// <summary>
        /// TEXT_CanNotValidate and TEXT_UnableToResolveIP begin with a space so that they can
        /// follow another message on the same line, for example after the already-added list.
        /// </summary>
        public const string TEXT_CanNotValidate = " These servers could not be validated: ";
        public const string TEXT_UnableToResolveIP = " These IP addresses could not be resolved: ";
        /// <summary>
        /// Has no leading count or space, so a number and a space go before it: 3 followed by this
        /// text gives 3 server(s) added to the list.
        /// </summary>
        public const string TEXT_AddedForScan = "server(s) added to the list.";
        /// <summary>
        /// The angle brackets set this prompt text apart from any real user name.
        /// </summary>
        public const string TEXT_ModifyCredentials = "<Enter user name>";
        public const string TEXT_EnterUserName = "Enter a user name.";
        public const string TEXT_UserNameEmpty = "The user name cannot be empty.";
        public const string TEXT_ValidationFailed = "The server could not be validated with these credentials.";

        // Confirmations.
        public const string Text_ToolkitExitMsg1 = "Do you want to exit the toolkit?";
        /// <summary>
        /// Both questions expect a yes-or-no answer. Unlike the exit question, this one warns that
        /// the current assessment will be lost.
        /// </summary>
        public const string Text_ToolkitHomeMsg1 = "Do you want to return to the home page? The current assessment will be lost.";
        /// <summary>
        /// This wording says an assessment is still running, which sets it apart from
        /// Text_ToolkitHomeMsg1.
        /// </summary>
        public const string Text_AbortToHomeMsg = "The assessment is running. Do you want to stop it and return to the home page?";

        // Visibility values.
        public const string Text_Visible = "Visible";
        public const string Text_Hidden = "Hidden";
        public const string Text_Collapsed = "Collapsed";

        // Performance assessment.
        public const string Text_Dash = "-";
        /// <summary>
        /// The two verdict texts for a check.
        /// </summary>
        public const string Text_Recommended = "Recommended";
        public const string Text_NotRecommended = "Not recommended";
        public const string Text_AssessmentSuccess = "The assessment completed.";
        public const string Text_AssessmentFailed = "The assessment failed.";
        public const string Text_AssessmentCancelled = "The assessment was cancelled.";
        public const string Text_LaunchFailed = "Unable to start the assessment on the server.";
        /// <summary>
        /// The five category names. A hyphen with spaces separates the two hardware kinds, Volume
        /// and Tape.
        /// </summary>
        public const string Text_Environment = "Environment";
        public const string Text_Software = "Software";
        public const string Text_HardwareVolume = "Hardware - Volume";
        public const string Text_HardwareTape = "Hardware - Tape";
        public const string Text_Network = "Network";
        public const string Text_Processors = "Processors";
        /// <summary>
        /// Each check below has a short name constant and a one-sentence description constant that
        /// says what it looks at; most description names end in Desc.
        /// </summary>
        public const string Text_Processors_Desc = "Checks the number of processors.";
        public const string Text_ProcessorType = "Processor type";
        public const string Text_ProcessorTypeDesc = "Checks that the processor is 64-bit.";
        public const string Text_DedupeOptionRequirement = "Deduplication option requirements";
        public const string Text_DedupeOptionRequirementDesc = "Checks the memory and processors that the deduplication option needs.";
        public const string Text_CASOOptionRequirement = "Central administration option requirements";
        public const string Text_CASOOptionRequirementDesc = "Checks the memory and processors that the central administration option needs.";
        public const string Text_AntivirusSoftwareCoexistence = "Antivirus software";
        public const string Text_AntivirusSoftwareCoexistenceDesc = "Checks for antivirus software that can slow backups.";
        public const string Text_SystemRebootRequired = "System restart required";
        public const string Text_SystemRebootRequiredDesc = "Checks whether the server waits for a restart.";
        public const string Text_TCP_OffloadEngineFeature = "TCP offload engine";
        public const string Text_TCP_OffloadEngineFeatureDesc = "Checks whether the TCP offload engine is turned on.";
        public const string Text_BackupExecDebugging = "Backup software debugging";
        public const string Text_BackupExecDebuggingDesc = "Checks whether debug logging of the backup software is turned on.";
        public const string Text_DiskFreeSpace = "Free disk space";
        public const string Text_DiskFreeSpaceDesc = "Checks the free space on each volume.";
        public const string Text_BackupExecSupportDisk = "Supported disks";
        public const string Text_BackupExecSupportDiskDesc = "Checks each disk against the hardware compatibility list.";
        public const string Text_LocalDisk = "Local disks";
        public const string Text_LocalDiskDesc = "Checks whether each volume is on a local disk.";
        /// <summary>
        /// The dirty-bit and disk-throughput descriptions end in Description instead of Desc, so a
        /// search for the Desc suffix misses them.
        /// </summary>
        public const string Text_DirtyBit = "Dirty bit";
        public const string Text_DirtyBitDescription = "Checks whether a volume is marked dirty.";
        public const string Text_DiskCompression = "Disk compression";
        public const string Text_DiskCompressionDesc = "Checks whether a volume is compressed.";
        public const string Text_DiskEncryption = "Disk encryption";
        public const string Text_DiskEncryptionDesc = "Checks whether a volume is encrypted.";
        public const string Text_SCSI_BIOS_Settings = "SCSI BIOS settings";
        public const string Text_SCSI_BIOS_SettingsDesc = "Checks the SCSI controller's BIOS settings.";
        public const string Text_SizeAndNumberFiles = "Size and number of files";
        public const string Text_SizeAndNumberFilesDesc = "Checks the number and average size of the files on each volume.";
        public const string Text_BlockSize = "Block size";
        public const string Text_BlockSizeDesc = "Checks the block size of each volume.";
        public const string Text_DiskThroughput = "Disk throughput";
        public const string Text_DiskThroughputDescription = "Measures the read throughput of each volume.";
        public const string Text_WindowsEventsDisk = "Disk events";
        public const string Text_WindowsEventsDiskDesc = "Checks the Windows event log for disk errors and warnings.";
        public const string Text_BackupExecSupportTape = "Supported tape drives";
        public const string Text_BackupExecSupportTapeDesc = "Checks each tape drive against the hardware compatibility list.";
        public const string Text_TapeBlockTransferSize = "Tape block and transfer size";
        public const string Text_TapeBlockTransferSizeDesc = "Checks the block size and the maximum transfer size of each tape drive.";
        public const string Text_WindowsEventsTape = "Tape events";
        public const string Text_WindowsEventsTapeDesc = "Checks the Windows event log for tape errors and warnings.";
        public const string Text_NumberOfNIC = "Network adapters";
        public const string Text_NumberOfNICDesc = "Checks the number, speed and duplex of the network adapters.";
        /// <summary>
        /// Of all the checks, only this description names a single Windows version.
        /// </summary>
        public const string Text_Win2K3ScalableNetworkPack = "Scalable Networking Pack";
        public const string Text_Win2K3ScalableNetworkPackDesc = "Checks the Scalable Networking Pack settings on Windows Server 2003.";
    }
}
