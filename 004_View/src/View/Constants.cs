/*
 * Holds the shared names, paths, column lists and settings that the view code reads statically,
 * plus three helpers. Paths under the Windows TEMP folder are built once, at type initialization,
 * from the SYSTEMROOT environment variable, so they stay fixed for the process even if the
 * variable changes later. Launcher paths and the config path are resolved against the executable's
 * folder. GetAppVersion fills APP_VERSION and BUILD_VERSION on its first effective call, so code
 * that shows the version should call it before reading them.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;

namespace View
{
    public class Constants
    {
        public const String RESOURCE_DISCOVERY_LAUNCHER_EXE = "ResourceDiscovery_Launcher.Exe";

        public const String RESOURCE_DISCOVERY_EXE_LAUNCHER_x64 = "ResourceDiscovery_Launcher_x64.Exe";

        public const String RESOURCEDISCOVERY_XMLOUTPUT_PREFIX = "BE_";

        public const String HARDWARE_COMPATIBILITY_FILE = "BEPT_HCL.XML";

        public const String CANCEL_PERF_FILE = "cancel_perf.txt";

        public const String PERF_ASSESS_LAUNCHER_EXE = "PerfAssess_Launcher.Exe";

        public const String PERFDISCOVERY_PROGRESS = "perf.progress";

        public const String MACHINE_INFO_DISCOVERY = "MachineInfoDiscovery.exe";

        public const String PERF_ASSESS_LAUNCHER_EXTRACT_DIR = "PerfAssess_Launcher";

        /// <summary>
        /// Static initializers run in textual order, so every path built from WINDOWSTEMP must stay
        /// below this line; above it WINDOWSTEMP would still be null and the concatenation would
        /// silently drop the prefix. With SYSTEMROOT set to C:\Windows this gives C:\Windows\TEMP\
        /// with a trailing backslash, which the later concatenations rely on.
        /// </summary>
        public static String WINDOWSTEMP = Environment.GetEnvironmentVariable("SYSTEMROOT") + @"\TEMP\";

        /// <summary>
        /// For example C:\Windows\TEMP\BEPT\PERFORMANCE, with no trailing backslash, unlike
        /// BEPT_DIR_PATH below.
        /// </summary>
        public static String PERF_XML_DIR_PATH = WINDOWSTEMP + "BEPT\\" + "PERFORMANCE";

        public static String BEPT_DIR_PATH = WINDOWSTEMP + "BEPT\\";

        public static int PERF_PROGRESS_DELAY = 2; //2 seconds

        public static int PERF_ASSESSMENT_ESTIMATED_TIME = 600; //10 minutes

        /// <summary>
        /// Built from SYSTEMROOT directly rather than from WINDOWSTEMP, yet it names the same
        /// folder as BEPT_LOGS_DIR_PATH without that field's trailing backslash.
        /// </summary>
        public static String DEBUG_LOGS_LOCAL_PATH = Environment.GetEnvironmentVariable("SYSTEMROOT") + @"\TEMP\BEPT_LOGS";
        public static String RESOURCE_DISCOVERY_LOGS_LOCAL_PATH = Environment.GetEnvironmentVariable("SYSTEMROOT") + @"\TEMP\BEPT_LOGS\RESOURCE_DISCOVERY";

        public const String PERFDISCOVERY_XMLOUTPUT_PREFIX = "PERF_";

        public const String PDAT_LAUNCHER_EXE = "PDAT_Launcher.exe";

        public const String PDAT_LAUNCHER_EXE_X64 = "PDAT_Launcher_x64.exe";

        public const String PDAT_COLLECTOR_BAT = "pdcollector.bat";

        public const String PDAT_EXTRACT_DIR = "pdat";

        public const String PDMERGE_FILENAME = @"bin\php.exe";

        public const string PDMERGE_ARG_PREFIX = @"bin\pdmerge-hosts.php";
        public static String PDMERGE_DIR_PATH = WINDOWSTEMP;
        /// <summary>
        /// DateTime.Now.Ticks is read once, when the class initializes, so every use within one run
        /// gets the same ST_ folder name and each new run gets a different one.
        /// </summary>
        public static String PDMERGE_DIR = WINDOWSTEMP + "ST_" + DateTime.Now.Ticks;



        public const String SUB_PRODUCT_NAME = "BEPT";
        public const String APP_NAME = "BEDAT";
        public const String PRODUCT = "BKUPEXEC";
        
        public static String BEPT_LOGS_DIR_PATH = WINDOWSTEMP + "BEPT_LOGS\\";
        public static String BEPT_PERF_LOGS_DIR_PATH = WINDOWSTEMP + "BEPT_LOGS\\PERFORMANCE\\";

        /// <summary>
        /// Resolved against the executable's folder, whatever the working directory.
        /// </summary>
        public static String ConfigPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BEPT.Config");

		/// <summary>
		/// These are mutable statics, so a change made anywhere at run time is seen across the
		/// whole process.
		/// </summary>
		public static bool REPORT_TELEMETRY = true;

		/// <summary>
		/// Left empty until GetAppVersion fills them; GetAppVersion treats both being empty as its
		/// not-yet-read flag.
		/// </summary>
		public static String APP_VERSION = String.Empty;
        public static String BUILD_VERSION = String.Empty;

        public const String DEDUPLICATION_ASSESSMENT = "BEDAT";
        public const String PERFORMANCE_ASSESSMENT = "BEPAT";
        public const String CAPACITY_ASSESSMENT = "BECMT";

        /// <summary>
        /// 4.3 weeks times 12 months gives 51.6, slightly under WEEKS_IN_YEAR, so converting
        /// through months and through weeks can give slightly different totals.
        /// </summary>
        public const double WEEKS_IN_MONTH = 4.3;
        public const int WEEKS_IN_YEAR = 52;
        public const int MONTHS_IN_YEAR = 12;
        public const int MONTHS_IN_QUARTER = 3;
        public const int WEEKS_IN_QUARTER = 13;
        public const double DAYS_IN_A_WEEK = 7;

        public const String BACKUP_POLICY_DAILY = "Daily Full Backups";
        public const String BACKUP_POLICY_WEEKLY = "Weekly Full with Daily Incremental Backups";

        public const String BEPT_APPNAME = "Alvovio Backup Exec™ Partner Toolkit";
        public const String BEPT_MUTEX_NAME = "BEDeduplicationAssessmentTool.Mutex";
        public const String ERR_APP_SINGLE_INSTANCE = "The instance of \"Alvovio Backup Exec™ Partner Toolkit\" is already running.";

        /// <summary>
        /// xml Nodes
        /// </summary>

        public const String RES_XML_MACHINE_ATTRIBUTES = "MachineAttributes";
        public const String RES_XML_MACHINE_NAME = "NAME";
        public const String RES_XML_RESOURCES = "Resources";
        public const String RES_XML_RESOURCE_ATTRIBUTES = "ResourceAttributes";
        public const String RES_XML_RESOURCE_NAME = "NAME";
        public const String RES_XML_RESOURCE_OSID = "OSID";
        public const String RES_XML_RESOURCE_SIZE = "SIZE";
        public const String RES_XML_EXCLUDE_LIST = "ExcludeList";
        public const String RES_XML_EXCLUDE_DIR = "Dir";
        public const String RES_XML_FILE_NAME = "FILE";
        public const String RES_XML_FILE_TYPE = "TYPE";

        /// <summary>
        /// Handles File Path
        /// </summary>
        public static String GetLocalPerfLauncherPath()
        {
            String fileName = PERF_ASSESS_LAUNCHER_EXE;
            // Relative to the executable folder, not the process working directory.
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName);
        }

        /// <summary>
        /// Only WIN64 selects the x64 launcher; WIN32 and any other value fall back to the 32-bit
        /// name. The result is a full path in the executable's folder whether or not the file
        /// exists there.
        /// </summary>
        public static String GetLocalPDATLauncherPath(Structures.OS_TYPE HostOS_TYPE)
        {
            String fileName = PDAT_LAUNCHER_EXE;

            if (HostOS_TYPE == Structures.OS_TYPE.WIN64)
            {
                fileName = PDAT_LAUNCHER_EXE_X64;
            }

            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName);
        }

        /// <summary>
        /// Reads the installed version once and caches the application and build versions
        /// </summary>
        public static void GetAppVersion()
        {
            String currentVersion = String.Empty;
            // Acts as a run-once guard: once both versions are non-empty, later calls return
            // without creating the wrapper again. If only one of the two is set, the read is
            // skipped as well.
            if (APP_VERSION.Length == 0 && BUILD_VERSION.Length == 0)
            {
                using (WrapSelfUpdate.WrapperSelfUpdate selfUpdate = new WrapSelfUpdate.WrapperSelfUpdate(ConfigPath))
                {
                    selfUpdate.WrapShowCurrentVersion(ref currentVersion);
                    selfUpdate.WrapCleanup();
                }
                BUILD_VERSION = currentVersion;
                // BUILD_VERSION keeps the full string while APP_VERSION keeps only the first two
                // dot-separated parts, so 2.5.1000.3 gives 2.5.
                String[] versionParts = currentVersion.Split('.');
                APP_VERSION = versionParts[0] + "." + versionParts[1];
            }
        }

        public const String CHART_DATASIZE = "Backup Data Size";
        public const String CHART_DEDUPE_DATASIZE = "Backup Data Size with Deduplication";
        /// <summary>
        /// readonly fixes only the reference; the list contents can still be changed by any caller.
        /// </summary>
        public static readonly List<String> RESULT_COLNAMES = 
            new List<String> { "Start time", "Stop time", "Total bytes", "Transferred bytes", "Dedup ratio", "Global total bytes", "Global transferred bytes", "Global dedup ratio" };
        public static List<String> MERGE_COLNAMES = 
            new List<String> { "Total logical size", "Total physical size", "Global dedup ratio" };
        #region Context IDs

        /// <summary>
        /// Place in the whole application, the static strings are preferred for each page rather than PageTitles. 
        /// Single Resource is defined for all title names [Application name not included.]
        /// Only use like PageTitle = Constants.ContextIDs.PAGEID
        /// </summary>
        public static class ContextIDs
        {
            /// <summary>
            /// Several pages share one ID, such as both CR add pages and the three DA setup pages,
            /// so the value alone cannot tell those pages apart.
            /// </summary>
            public const String BEPT_EulaPage = "#v79979290";
            public const String BEPT_WelcomePage = "#v79987560";
            public const String CR_AddServersPage = "#v79979004";
            public const String CR_AddResourcesPage = "#v79979004";
            public const String CR_ReportPage = "#v72350938";
            public const String PA_AddServersPage = "#v79979914";
            public const String PA_AnalyzerPage = "#v79979914";
            public const String PA_ReportPage = "#v79979951";
            public const String DA_AddServersPage = "#v62088802";
            public const String DA_AddResourcesPage = "#v62088802";
            public const String DA_AnalyzerPage = "#v62088802";
            public const String DA_StorageInformationPage = "#v62088836";
            public const String DA_ReportPage = "#v66546063";
        }

        #endregion

        #region Columns for spotfire integration

        public readonly static List<String> COMPUTER_PERFDETAILS_COLNAMES =
            new List<String> { "Server", "Details", "Score" };

        public readonly static List<String> COMPUTER_DEDUPEDETAILS_COLNAMES =
            new List<String> { "Server", "Resource Type", "Actual Data Size", 
                "Backup Data Size", "Backup Data Size with Deduplication", 
                "Reduction (%)", "Deduplication Ratio" };

        public readonly static List<String> FAILEDCOMPUTER_RESOURCES_COLNAMES =
           new List<String> { "Server", "Resource Name", "Remarks" };

        public readonly static List<String> USEDSPACE_SERVER_COLNAMES =
           new List<String> { "Server", "Resource Type", "Resource Name","Used Storage Space" };
        #endregion

        /// <summary>
        /// List.Contains on these strings uses the default comparer, so a lookup matches only on
        /// exact, case-sensitive text.
        /// </summary>
        public static readonly List<String> SUPPORTED_RESOURCES = new List<String>{ "FileSystem",
                       "SQL Server",
                       "Exchange" };
        #region PageLayout
        
        /// <summary>
        /// Stores Page Layout Settings
        /// </summary>
        public static class PageLayout
        {
            //Current settings
            public const double WIDTH = 816;    //A4 Standard Page size
            /// <summary>
            /// Read as WPF device-independent units of 1/96 inch, 816 by 1056 is 8.5 by 11 inches.
            /// </summary>
            public const double HEIGHT = 1056;
            /// <summary>
            /// At 1/96 inch per unit these margins are half an inch across and one inch down.
            /// </summary>
            public const double XMARGIN = 48;       //Page margin
            public const double YMARGIN = 96;
        }
        #endregion

        #region DA_Properties
        /// <summary>
        /// Process-wide mutable results that start as empty and zero until they are set.
        /// </summary>
        public static String DEDUP_PERCENT = String.Empty;

        public static UInt64 DEDUP_BYTES = 0;

        #endregion
        /// <summary>
        /// FromRgb gives a fully opaque color with alpha 255; Color is a struct, so each read hands
        /// back a copy.
        /// </summary>
        public static System.Windows.Media.Color YELLOWCOLOR =
           System.Windows.Media.Color.FromRgb(247, 150, 16);
        public static System.Windows.Media.Color GREENCOLOR =
            System.Windows.Media.Color.FromRgb(15, 140, 90);
    }
}
