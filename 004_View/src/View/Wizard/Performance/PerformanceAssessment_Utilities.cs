/*
 * Thresholds and labels for the performance assessment. The thresholds are core counts, RAM sizes
 * and architectures for the basic, CASO and deduplication setups, plus minimum memory per
 * operating system. The grade limits reuse the same numbers as the basic minimum and the dedup
 * bounds.
 */
using System.Xml.XPath;
using System.Xml.Serialization;
using WrapLogger;


namespace View.Wizard.Performance
{
    public static class GradeMinMax
    {

        /// <summary>
        /// 2 matches BASIC_CPU_CORE_MIN, and 4 and 16 match the DEDUP core bounds.
        /// </summary>
        public const int CPUCORE_NOT_SUITABLE = 2;
        public const int CPUCORE_GOOD = 4;
        public const int CPUCORE_VERYGOOD = 16;

        /// <summary>
        /// 4 matches BASIC_RAM_MIN_GB, and 8 and 48 match the DEDUP RAM bounds.
        /// </summary>
        public const int RAM_NOT_SUITABLE = 4;
        public const int RAM_GOOD = 8;
        public const int RAM_VERYGOOD = 48;



    }

    /// <summary>
    /// The performance assessment's pages, in the order of the wizard's steps.
    /// </summary>
    public enum WIZARD_PAGES
    {
        Performance_AddComputers,
        Performance_Analyzer,
        Performance_Report
    }

    public enum Grade
    {

        /// <summary>
        /// Grades start at 1, so default(Grade), which is 0, names no grade.
        /// </summary>
        NOT_SUITABLE = 1,
        GOOD = 2,
        VERY_GOOD = 3,
        EXCELLENT = 4

    };

    public static class EvaluationConstants
    {

        #region BACKUPEXEC

        public const int BASIC_CPU_CORE_MIN = 2;
        public const int BASIC_CPU_CORE_MAX = 8;
        public const int BASIC_RAM_MIN_GB = 4;
        public const int BASIC_RAM_MAX_GB = 16;
        /// <summary>
        /// The architecture bounds are bit widths stored as strings.
        /// </summary>
        public const string BASIC_ARCH_MIN = "32";
        public const string BASIC_ARCH_MAX = "64";

        #endregion BACKUPEXEC

        #region BACKUPEXEC WITH CASO

        public const int CASO_CPU_CORE_MIN = 2;
        public const int CASO_CPU_CORE_MAX = 8;
        public const int CASO_RAM_MIN_GB = 4;
        public const int CASO_RAM_MAX_GB = 16;
        public const string CASO_ARCH_MIN = "64";
        public const string CASO_ARCH_MAX = "64";

        #endregion BACKUPEXEC WITH CASO

        #region BACKUPEXEC WITH DEDUP

        public const int DEDUP_CPU_CORE_MIN = 4;
        public const int DEDUP_CPU_CORE_MAX = 16;
        public const int DEDUP_RAM_MIN_GB = 8;
        public const int DEDUP_RAM_MAX_GB = 48;
        public const string DEDUP_ARCH_MIN = "64";
        public const string DEDUP_ARCH_MAX = "64";

        #endregion BACKUPEXEC WITH DEDUP

        public const uint TAPE_BLOCK_TRANSFER_SIZE = 65536;
        public const uint RAIDLEVEL5 = 5;
    }

    public static class OS_Memory_Requirements_GB
    {
        /// <summary>
        /// The minimum RAM in GB for each operating system.
        /// </summary>
        public const int Win_UnknownOS = 2;
        public const int WinXP = 1;
        public const int WinVista = 1;
        public const int Win7 = 2;
        public const int Win2003 = 1;
        public const int Win2008 = 2;
        public const int Win2008R2 = 2;
        public const int Win2012x64 = 2;
    }
}
