/*
 * Enumerations choosing how retention is counted and which backup policy the projection simulates.
 */
using System.Xml.XPath;
using System.Xml.Serialization;


namespace View.Structures
{
    public enum RETENTION_OPTION : int
    {
        WEEKS,
        MONTHS,
        YEARS
    }

    public enum BACKUP_POLICY : int
    {
        DAILY_FULL_NO_INCREMENTAL,
        WEEKLY_FULL_DAILY_INCREMENTAL

    }
}
