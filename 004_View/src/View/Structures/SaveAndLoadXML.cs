/*
 * Enumerations for merge scope, resource filters, report kinds, resource identifiers, resource and
 * machine states, collector exit codes, byte units, operating systems and processor types. Most
 * members take implicit values counting up from zero.
 */
using System.Xml.Serialization;
using View.Structures;
using WrapLogger;

namespace View.Structures
{
    public enum PDMERGE_TYPE : int
    {
        GLOBAL,
        GLOBAL_RESOURCE,
        LOCAL_RESOURCE
    }

    public enum RESOURCE_TYPE_FILTER : int
    {
        NONE,
        FILESYSTEM,
        EXCHANGE,
        SQL
    }

    public enum REPORT_TYPE : int
    {
        BEDAT,
        BECAPACITY,
        BEPERFORMANCE
    }

    /// <summary>
    /// The values are sparse, so casting an unlisted integer gives a value with no member name.
    /// </summary>
    public enum RESOURCE_OSID : int
    {
        UNKNOWN         = 0,

        FILESYSTEM      = 5,
        SQLSERVER2      = 8,

        SQLSERVER       = 16,
        EXCHANGE        = 35,
        EXCHANGE2010    = 48,
    }

    public enum RESOURCE_STATE : int
    {
        VALID = 0,
        INVALID_COLLECTION = 1
    }

    /// <summary>
    /// The collector's exit codes for a failed collection; each is negative.
    /// </summary>
    public enum PDCollectorExitStatus : int
    {
        MEMORY_ALLOCATION_FAILED = -1,
        MEMORY_OUT_OF_BOUNDS = -2,
        INTERNAL_ERROR = -3,
        SNAP_FAILED = -4
    }

    /// <summary>
    /// The members are numbered implicitly from 0, so inserting a member shifts every value after
    /// it.
    /// </summary>
    public enum MACHINE_STATE : int
    {
        VALID = 0,
        INVALID_CREDENTIAL,
        RESOURCE_DISCOVERY_FAILED,
        PD_LAUNCH_FAILED,
        NO_RESOURCE_SELECTED_FOR_SCAN,
        
        /// <summary>
        /// The performance states continue the sequence, starting at 5.
        /// </summary>
        PERF_LAUNCH_FAILED,
        PERF_LAUNCH_SUCCESS,
        PERF_IN_PROGRESS,
        PERF_ASSESSMENT_FAILED,
        PERF_ASSESSMENT_CANCELLED,
        PERF_ASSESSMENT_SUCCESS
    }


    /// <summary>
    /// Each ordinal counts unit steps up from bytes, from B at 0 to YB at 8.
    /// </summary>
    public enum BYTES_FORMAT : int
    {
        B,
        KB,
        MB,
        GB,
        TB,
        PB,

        EB,
        ZB,
        YB
    }

    public enum OS_NAME : int
    {
        WIN7,
        WIN2K8,
        WIN2K3,
        WINXP,
        UNKNOWN
    }

    public enum OS_TYPE : int
    {
        WIN32,
        WIN64
    }

    /// <summary>
    /// These values match the Windows processor-architecture codes, which is why they skip numbers.
    /// </summary>
    public enum PROCESSOR_TYPE : int
    {
        X86     = 0,
        MIPS    = 1,
        ALPHA   = 2,
        POWERPC = 3,
        ITANIUM = 6,
        X64     = 9
    }
}
