/*
 * Converts and formats values for display: epoch-second strings to local DateTime, retention,
 * resource and policy enums to labels, column indexes to names, byte or megabyte counts to the
 * largest fitting unit, suffixed size strings such as "10GB" back to bytes or megabytes, and host
 * names or IP addresses to a short name plus a local-machine flag. Every member is static and the
 * class keeps no state, so calls need no particular order. The double conversions round to two
 * decimals through a string round trip, while the ulong ones truncate by integer division.
 * ResolveToName is the one chain: it calls CheckIPAddress, then ResolveHostName for addresses,
 * then islocalIpAddress on the original input. Methods that wrap their work in try/catch log the
 * exception message through Log.LogMessage and fall back to a default value instead of throwing.
 */
using System;
using System.IO;
using System.Linq;
using System.Management;
using System.Windows.Threading;
using System.Windows;
using Resources;
using System.Net;
using System.Net.NetworkInformation;
using System.Collections.ObjectModel;

namespace View
{
    public class HelperClass
    {
        /// <summary>
        /// This function parses the tick value and reverts it to a valid
        /// DateTime struct
        /// </summary>
        public static DateTime ConvertTicksToDateTime(string tickvalue)
        {
            if (string.IsNullOrEmpty(tickvalue))
                return new DateTime(1970, 1, 1, 0, 0, 0, 0);
            // The string is read as a count of seconds since the Unix epoch, not as .NET ticks:
            // for example "86400" becomes 1970-01-02 00:00 UTC before the local-time shift.
            long ticks = 0;
            // The TryParse result is ignored, so text that is not a whole number, or that exceeds
            // long's range, leaves ticks at 0 and yields the epoch itself, shifted to local time.
            long.TryParse(tickvalue, out ticks);
            DateTime dtDateTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
            dtDateTime = dtDateTime.AddSeconds(ticks);
            // The epoch value has DateTimeKind.Unspecified, which ToLocalTime treats as UTC; the
            // null or empty path above returns the epoch without this shift.
            return dtDateTime.ToLocalTime();
        }

        /// <summary>
        /// This function converts Retention Option (int) to equivalent string
        /// </summary>
        public static string GetRetPeriodPrefix(Structures.RETENTION_OPTION Option)
        {
            string Prefix = string.Empty;
            // WEEKS and any option not listed both give "Week", so an unknown option is shown as
            // weeks.
            switch (Option)
            {
                case Structures.RETENTION_OPTION.WEEKS:
                    Prefix = "Week";
                    break;
                case Structures.RETENTION_OPTION.MONTHS:
                    Prefix = "Month";
                    break;
                case Structures.RETENTION_OPTION.YEARS:
                    Prefix = "Year";
                    break;
                default:
                    Prefix = "Week";
                    break;
            }
            return Prefix;
        }

        /// <summary>
        /// This function converts RESOURCE_OSID (int) to equivalent string
        /// </summary>
        public static string GetResourceNameFromOSID(Structures.RESOURCE_OSID osid)
        {
            string strname = string.Empty;
            // Only the five listed OSIDs have names; every other value, including integers cast to
            // the enum that match no member, reads "UnKnown".
            switch (osid)
            {
                case Structures.RESOURCE_OSID.FILESYSTEM:
                    strname = "FileSystem";
                    break;
                case Structures.RESOURCE_OSID.SQLSERVER:
                    strname = "SQL Server";
                    break;
                case Structures.RESOURCE_OSID.SQLSERVER2:
                    strname = "SQL Server2";
                    break;
                case Structures.RESOURCE_OSID.EXCHANGE:
                    strname = "Exchange";
                    break;
                case Structures.RESOURCE_OSID.EXCHANGE2010:
                    strname = "Exchange2010";
                    break;
                default:
                    strname = "UnKnown";
                    break;
            }
            return strname;
        }

        /// <summary>
        /// This function Checks whether the Resource and Os Platform is compatible
        /// e.g  Resource cannot be FileSystem and Platform be Windows 2008R2
        /// </summary>
        public static bool IsCompatibleResource(string ResourceName, Int32 Osid)
        {
            // Starts false, so a name not matched below, or a matching name with an OSID outside
            // its group, is reported incompatible. Names compare case-insensitively under the
            // current culture: "sql server" with SQLSERVER2 gives true, while "FileSystem" with
            // EXCHANGE gives false. Only the labels GetResourceNameFromOSID gives for the base
            // OSIDs are accepted, so "SQL Server2" and "Exchange2010" fall through to false.
            // ResourceName must not be null, because Equals is called on it and nothing here
            // catches the resulting exception.
            bool ret = false;
            //File System
            if (ResourceName.Equals("FileSystem", StringComparison.CurrentCultureIgnoreCase))
            {
                if (Osid == (int)Structures.RESOURCE_OSID.FILESYSTEM)
                {
                    ret = true;
                }
            }
                //SQL
            else if (ResourceName.Equals("SQL Server", StringComparison.CurrentCultureIgnoreCase))
            {
                if (Osid == (int)Structures.RESOURCE_OSID.SQLSERVER ||
                    Osid == (int)Structures.RESOURCE_OSID.SQLSERVER2)
                {
                    ret = true;
                }
            }
                //Exchange
            else if (ResourceName.Equals("Exchange", StringComparison.CurrentCultureIgnoreCase))
            {
                if (Osid == (int)Structures.RESOURCE_OSID.EXCHANGE ||
                    Osid == (int)Structures.RESOURCE_OSID.EXCHANGE2010)
                {
                    ret = true;
                }
            }
            else
                ret = false;

            return ret;
        }

        /// <summary>
        /// This function converts Policy (int) to equivalent string
        /// </summary>
        public static string GetPolicyString(Structures.BACKUP_POLICY policy)
        {
            string strPolicy = string.Empty;
            // Only the two listed policies map to the display text held in Constants; anything
            // else becomes "Unknown".
            switch (policy)
            {
                case Structures.BACKUP_POLICY.DAILY_FULL_NO_INCREMENTAL:
                    strPolicy = Constants.BACKUP_POLICY_DAILY;
                    break;
                case Structures.BACKUP_POLICY.WEEKLY_FULL_DAILY_INCREMENTAL:
                    strPolicy = Constants.BACKUP_POLICY_WEEKLY;
                    break;
                default:
                    strPolicy = "Unknown";
                    break;
            }
            return strPolicy;
        }

        #region END

        /// <summary>
        /// This function returns the column name stored for the given column index
        /// </summary>
        public static string GetColumnName(Collection<Structures.ColumnNameIndexRecord> cicollection, int Index)
        {
            string logheader = "HelperClass::GetColumnName";
            // invalid collection return empty string
            if (null == cicollection)
                return string.Empty;
            // A null collection has already returned empty without logging; from here a failed
            // lookup is logged and also ends in an empty string, so callers cannot tell the two
            // apart.
            try
            {
                // Get the key value pair for which the specified index is passed
                Structures.ColumnNameIndexRecord Keyvaluepair = cicollection.Where(m => m.ColIndex.Equals(Index)).Single();
                if (null != Keyvaluepair)
                    return Keyvaluepair.ColName;
            }
            catch (Exception ex)
            {
                Log.LogMessage(WrapLogger.LogLevel.ERROR, "{0} - Exception occured - {1}", logheader, ex.Message);
            }
            return string.Empty;
        }
        #endregion

        #region Convert into formatted bytes

        /// <summary>
        /// This function convert the byte values into bytes bytes format
        /// </summary>
        public static void ConvertBytesWithPrecision(double bytevalue, out double formattedBytes, out Structures.BYTES_FORMAT bytformat)
        {
            string strLogHeader = "HelperClass::ConvertMegaBytesWithPrecision";
            // Both outputs are set before the try so they are assigned even if a later step
            // throws. A value matching no branch below (NaN, where every comparison is false)
            // keeps MB and its own value.
            bytformat = Structures.BYTES_FORMAT.MB;
            formattedBytes = bytevalue;
            // Thresholds are tested from largest to smallest, so the first match picks the biggest
            // unit the value reaches at least once. The PB and TB limits start from 1024d because
            // 1024 to the fourth power overflows Int32; the GB limit 1024*1024*1024 still fits in
            // int. Example: 1,572,864 bytes fails the PB, TB and GB tests, passes the MB test and
            // becomes 1.5 MB.
            try
            {
                // Convert From bytes to Base bytes,KB,MB,GB,TB,PB
                // Find which byte format to save bytes in
                if (bytevalue >= 1024d * 1024 * 1024 * 1024 * 1024)
                {
                    formattedBytes = bytevalue / 1024 / 1024 / 1024 / 1024 / 1024;
                    bytformat = Structures.BYTES_FORMAT.PB;
                }
                else if (bytevalue >= 1024d * 1024 * 1024 * 1024)
                {
                    formattedBytes = bytevalue / 1024 / 1024 / 1024 / 1024;
                    bytformat = Structures.BYTES_FORMAT.TB;
                }
                else if (bytevalue >= 1024 * 1024 * 1024)
                {
                    formattedBytes = bytevalue / 1024 / 1024 / 1024;
                    bytformat = Structures.BYTES_FORMAT.GB;
                }
                else if (bytevalue >= 1024 * 1024)
                {
                    formattedBytes = bytevalue / 1024 / 1024;
                    bytformat = Structures.BYTES_FORMAT.MB;
                }
                else if (bytevalue >= 1024)
                {
                    //Convert to KB
                    formattedBytes = bytevalue / 1024;
                    bytformat = Structures.BYTES_FORMAT.KB;
                }
                else if (bytevalue < 1024)
                {
                    // Negative inputs also land here and are reported unchanged as bytes.
                    formattedBytes = bytevalue;
                    bytformat = Structures.BYTES_FORMAT.B;
                }

                // Rounds to two decimals by formatting and reparsing; ToString and double.Parse
                // both use the current culture, so the decimal separator round-trips. Example:
                // 1.23456 becomes "1.23" and then 1.23, while 0.004 becomes 0.
                formattedBytes = double.Parse(formattedBytes.ToString("#0.00"));
            }
            // Log and return original megabyte value if exception 
            catch (Exception ex)
            {
                // If the reparse fails, formattedBytes keeps the scaled but unrounded number
                // assigned in the chosen branch, and bytformat keeps that branch's unit.
                Log.LogMessage(WrapLogger.LogLevel.ERROR, "{0} - Exception occured - {1}", strLogHeader, ex.Message);
            }
            return;
        }

        /// <summary>
        /// This function converts megabytes to formatted string based on the chosen megabytes option
        /// </summary>
        public static void ConvertMegaBytesWithPrecision(double megabytevalue, out double formattedMegabytes, out Structures.BYTES_FORMAT bytformat)
        {
            // Same scheme as ConvertBytesWithPrecision, but the input is already in megabytes, so
            // each threshold is one 1024 step lower and the smallest unit reported is MB. Example:
            // 2560 MB passes only the 1024 test and becomes 2.5 GB; 1,048,576 MB becomes 1 TB.
            string strLogHeader = "HelperClass::ConvertMegaBytesWithPrecision";
            bytformat = Structures.BYTES_FORMAT.MB;
            formattedMegabytes = megabytevalue;
            // Only the EB limit needs 1024d, since 1024 to the fourth power exceeds Int32; the PB
            // limit 1024*1024*1024 fits in int.
            try
            {
                // Convert From MB to MB,GB,TB,PB,EB
                // Find which byte format to save bytes in
                if (megabytevalue >= 1024d * 1024 * 1024 * 1024)
                {
                    formattedMegabytes = megabytevalue / 1024 / 1024 / 1024 / 1024;
                    bytformat = Structures.BYTES_FORMAT.EB;
                }
                else if (megabytevalue >= 1024 * 1024 * 1024)
                {
                    formattedMegabytes = megabytevalue / 1024 / 1024 / 1024;
                    bytformat = Structures.BYTES_FORMAT.PB;
                }
                else if (megabytevalue >= 1024 * 1024)
                {
                    formattedMegabytes = megabytevalue / 1024 / 1024;
                    bytformat = Structures.BYTES_FORMAT.TB;
                }
                else if (megabytevalue >= ( 1024))
                {
                    //Convert to GB
                    formattedMegabytes = megabytevalue / 1024;
                    bytformat = Structures.BYTES_FORMAT.GB;
                }
                else if (megabytevalue < 1024)
                {
                    // Values under 1024, including negatives, stay in megabytes.
                    formattedMegabytes = megabytevalue;
                    bytformat = Structures.BYTES_FORMAT.MB;
                }

                // Same two-decimal round trip as in ConvertBytesWithPrecision; anything below
                // 0.005 of the chosen unit rounds to 0.
                formattedMegabytes = double.Parse(formattedMegabytes.ToString("#0.00"));
            }
            // Log and return original megabyte value if exception 
            catch (Exception ex)
            {
                Log.LogMessage(WrapLogger.LogLevel.ERROR, "{0} - Exception occured - {1}", strLogHeader, ex.Message);
            }
            return;
        }


        /// <summary>
        /// This function converts bytes to formmated bytes option provided
        /// </summary>
        public static void ConvertBytesToFormatWithPrecision(double bytevalue, Structures.BYTES_FORMAT bytformat, out double formattedBytes)
        {
            // Unlike ConvertBytesWithPrecision, the caller picks the unit, so the result can round
            // to 0 or be very large. Example: 3,221,225,472 bytes as GB gives 3.00, while 1000
            // bytes as GB gives about 0.00000093, which rounds to 0.
            string strLogHeader = "HelperClass::ConvertBytesToFormatWithPrecision";
            formattedBytes = bytevalue;
            try
            {
                // Each unit step above bytes divides by 1024 once more: KB once, MB twice, up to
                // YB eight times. Formats not listed fall to the default and return the input
                // unchanged.
                switch (bytformat)
                {
                    case Structures.BYTES_FORMAT.YB:
                        formattedBytes = bytevalue / 1024 / 1024 / 1024 / 1024 / 1024 / 1024 / 1024 / 1024;
                        break;
                    case Structures.BYTES_FORMAT.ZB:
                        formattedBytes = bytevalue / 1024 / 1024 / 1024 / 1024 / 1024 / 1024 / 1024;
                        break;
                    case Structures.BYTES_FORMAT.EB:
                        formattedBytes = bytevalue / 1024 / 1024 / 1024 / 1024 / 1024 / 1024;
                        break;
                    case Structures.BYTES_FORMAT.PB:
                        formattedBytes = bytevalue / 1024 / 1024 / 1024 / 1024 / 1024;
                        break;
                    case Structures.BYTES_FORMAT.TB:
                        formattedBytes = bytevalue / 1024 / 1024 / 1024 / 1024;
                        break;
                    case Structures.BYTES_FORMAT.GB:
                        formattedBytes = bytevalue / 1024 / 1024 / 1024;
                        break;
                    case Structures.BYTES_FORMAT.MB:
                        formattedBytes = bytevalue / 1024 / 1024;
                        break;
                    case Structures.BYTES_FORMAT.KB:
                        formattedBytes = bytevalue / 1024;
                        break;
                    case Structures.BYTES_FORMAT.B:
                        formattedBytes = bytevalue;
                        break;
                    default:
                        formattedBytes = bytevalue;
                        break;
                }
                // Two-decimal rounding through the current culture, as in the other precision
                // methods; a failure here is logged and leaves the unrounded quotient.
                formattedBytes = double.Parse(formattedBytes.ToString("#0.00"));
            }
            // Log and return original megabyte value if exception 
            catch (Exception ex)
            {
                Log.LogMessage(WrapLogger.LogLevel.ERROR, "{0} - Exception occured - {1}", strLogHeader, ex.Message);
            }
            return;
        }

        /// <summary>
        /// This function converts megabytes to formmated bytes option provided
        /// </summary>
        public static void ConvertMegaBytesToFormatWithPrecision(double megabytevalue, Structures.BYTES_FORMAT bytformat, out double formattedMegabytes)
        {
            string strLogHeader = "HelperClass::ConvertMegaBytesToFormatWithPrecision";
            formattedMegabytes = megabytevalue;
            try
            {
               
                // Input is megabytes, so GB divides once and EB four times. KB, B and units above
                // EB are not listed and go to the default, which returns the megabyte value
                // unchanged rather than scaling it.
                switch (bytformat)
                {
                    case Structures.BYTES_FORMAT.EB:
                        formattedMegabytes = megabytevalue / 1024 / 1024 / 1024 / 1024;
                        break;
                    case Structures.BYTES_FORMAT.PB:
                        formattedMegabytes = megabytevalue / 1024 / 1024 / 1024;
                        break;
                    case Structures.BYTES_FORMAT.TB:
                        formattedMegabytes = megabytevalue / 1024 / 1024;
                        break;
                    case Structures.BYTES_FORMAT.GB:
                        formattedMegabytes = megabytevalue / 1024;
                        break;
                    case Structures.BYTES_FORMAT.MB:
                        formattedMegabytes = megabytevalue;
                        break;
                    default:
                        formattedMegabytes = megabytevalue; 
                        break;
                }
                // Rounds to two decimals in the same way as the other precision methods.
                formattedMegabytes = double.Parse(formattedMegabytes.ToString("#0.00"));
            }
            // Log and return original megabyte value if exception 
            catch (Exception ex)
            {
                Log.LogMessage(WrapLogger.LogLevel.ERROR, "{0} - Exception occured - {1}", strLogHeader, ex.Message);
            }
            return;
        }
        #endregion

        #region Convert BYTES WITH HIGHER PRECISION
        /// <summary>
        /// This function converts bytes to formatted string based on the chosen bytes option
        /// </summary>
        public static void ConvertBytes(ulong bytevalue, out ulong formattedBytes, out Structures.BYTES_FORMAT byteformat)
        {
            // Integer version of ConvertBytesWithPrecision: ulong division truncates, so 1,572,864
            // bytes gives 1 MB rather than 1.5, and 1023 bytes stays 1023 B. Each branch returns
            // at once, so only the largest matching unit is used.
            byteformat = Structures.BYTES_FORMAT.B;
            formattedBytes = bytevalue;
            // Convert From bytes to Base bytes,KB,MB,GB,TB,EB
            // Find which byte format to save bytes in
            if (bytevalue >= 1024UL * 1024 * 1024 * 1024 * 1024)
            {
                // Five divisions by 1024 give units of 1024^5 bytes, that is PB.
                formattedBytes = bytevalue / 1024 / 1024 / 1024 / 1024 / 1024;
                byteformat = Structures.BYTES_FORMAT.PB;
                return;
            }
            // The UL suffix makes the whole product ulong, since 1024 to the fourth power does not
            // fit in int; 1024*1024*1024 below still does.
            if (bytevalue >= 1024UL * 1024 * 1024 * 1024)
            {
                formattedBytes = bytevalue / 1024 / 1024 / 1024 / 1024;
                byteformat = Structures.BYTES_FORMAT.TB;
                return;
            }
            if (bytevalue >= 1024 * 1024 * 1024)
            {
                formattedBytes = bytevalue / 1024 / 1024 / 1024; 
                byteformat = Structures.BYTES_FORMAT.GB;
                return;
            }
            if (bytevalue >= 1024 * 1024)
            {
                formattedBytes = bytevalue / 1024 / 1024; 
                byteformat = Structures.BYTES_FORMAT.MB;
                return;
            }
            if (bytevalue >= 1024)
            {
                //Convert to KB
                formattedBytes = bytevalue / 1024; 
                byteformat = Structures.BYTES_FORMAT.KB;
                return;
            }
            // Every value below 1024 reaches this branch, so it is reported unchanged with unit B.
            if (bytevalue < 1024)
            {
                formattedBytes = bytevalue;
                byteformat = Structures.BYTES_FORMAT.B;
                return;
            }
            return;
        }

        // Converts a bytevalue to user specified format
        public static void ConvertBytesToFormat(ulong bytevalue, Structures.BYTES_FORMAT bytformat, out ulong formattedBytes)
        {
            formattedBytes = bytevalue;
            // Divides once per unit step above bytes, truncating after each division. Example:
            // 5,000,000,000 bytes as GB goes 4,882,812, then 4,768, then 4. A value smaller than
            // the chosen unit gives 0, and formats not listed, such as ZB or YB, return the input
            // unchanged.
            switch (bytformat)
            {
                case Structures.BYTES_FORMAT.EB:
                    formattedBytes = bytevalue / 1024 / 1024 / 1024 / 1024 / 1024 / 1024;
                    break;
                case Structures.BYTES_FORMAT.PB:
                    formattedBytes = bytevalue / 1024 / 1024 / 1024 / 1024 / 1024;
                    break;
                case Structures.BYTES_FORMAT.TB:
                    formattedBytes = bytevalue / 1024 / 1024 / 1024 / 1024;
                    break;
                case Structures.BYTES_FORMAT.GB:
                    formattedBytes = bytevalue / 1024 / 1024 / 1024;
                    break;
                case Structures.BYTES_FORMAT.MB:
                    formattedBytes = bytevalue / 1024 / 1024;
                    break;
                case Structures.BYTES_FORMAT.KB:
                    formattedBytes = bytevalue / 1024;
                    break;
                case Structures.BYTES_FORMAT.B:
                    formattedBytes = bytevalue;
                    break;
                default:
                    formattedBytes = bytevalue;
                    break;
            }
        }

        /// <summary>
        /// This function converts megabytes to formatted string based on the chosen megabytes option
        /// </summary>
        public static void ConvertMegabytes(ulong megabytevalue, out ulong formattedMegabytes, out Structures.BYTES_FORMAT bytformat)
        {
            // Integer counterpart of ConvertMegaBytesWithPrecision with the same thresholds;
            // truncation turns 1536 MB into 1 GB and 2,097,151 MB into 1 TB.
            bytformat = Structures.BYTES_FORMAT.MB;
            formattedMegabytes = megabytevalue;
            // Convert From MB to MB,GB,TB,PB,EB
            // Find which byte format to save bytes in
            if (megabytevalue >= 1024UL * 1024 * 1024 * 1024)
            {
                formattedMegabytes = megabytevalue / 1024 / 1024 / 1024 / 1024;
                bytformat = Structures.BYTES_FORMAT.EB;
                return;
            }
            // 1024*1024*1024 is 2 to the 30th and fits in int, so only the EB limit above needs
            // the UL suffix.
            if (megabytevalue >= 1024 * 1024 * 1024)
            {
                formattedMegabytes = megabytevalue / 1024 / 1024 / 1024;
                bytformat = Structures.BYTES_FORMAT.PB;
                return;
            }
            if (megabytevalue >= 1024 * 1024)
            {
                formattedMegabytes = megabytevalue / 1024 / 1024;
                bytformat = Structures.BYTES_FORMAT.TB;
                return;
            }
            if (megabytevalue >= ( 1024))
            {
                //Convert to GB
                formattedMegabytes = megabytevalue / 1024;
                bytformat = Structures.BYTES_FORMAT.GB;
                return;
            }
            if (megabytevalue < 1024)
            {
                formattedMegabytes = megabytevalue;
                bytformat = Structures.BYTES_FORMAT.MB;
                return;
            }
            return;
        }

        // Converts megabytes to user specified format
        public static void ConvertMegaBytesToFormat(ulong megabytevalue, Structures.BYTES_FORMAT bytformat, out ulong formattedBytes)
        {
            formattedBytes = megabytevalue;
            // Scales a megabyte count both ways: units above MB divide with truncation, while KB
            // and B multiply, so 3 MB gives 3072 KB or 3,145,728 B. Formats not listed fall to the
            // default, which multiplies by 1,048,576 just as B does. Unless overflow checking is
            // enabled for the build, a product beyond ulong's range wraps around instead of
            // throwing.
            switch (bytformat)
            {
                case Structures.BYTES_FORMAT.EB:
                    formattedBytes = megabytevalue / 1024 / 1024 / 1024 / 1024;
                    break;
                case Structures.BYTES_FORMAT.PB:
                    formattedBytes = megabytevalue / 1024 / 1024 / 1024;
                    break;
                case Structures.BYTES_FORMAT.TB:
                    formattedBytes = megabytevalue / 1024 / 1024;
                    break;
                case Structures.BYTES_FORMAT.GB:
                    formattedBytes = megabytevalue / 1024;
                    break;
                case Structures.BYTES_FORMAT.MB:
                    formattedBytes = megabytevalue;
                    break;
                case Structures.BYTES_FORMAT.KB:
                    formattedBytes = megabytevalue * 1024;
                    break;
                case Structures.BYTES_FORMAT.B:
                    formattedBytes = megabytevalue * 1024 * 1024;
                    break;
                default:
                    formattedBytes = megabytevalue * 1024 * 1024;
                    break;
            }
            return;
        }
        /// <summary>
        /// This function takes a string of form 10EB etc.
        /// and converts it to megabytes
        /// </summary>
        public static ulong ConvertToMegabytes(string formatedStr)
        {
            // Reads a number followed by a unit suffix and returns whole megabytes. Example:
            // "1.5TB" gives 1.5*1024*1024 = 1,572,864, and "2GB" gives 2048.
            ulong ResultantBytes = 0;
            string strLogMsg = "HelperClass::ConvertToBytes";
            // Fewer than two characters cannot hold both a number and the B, so the result is 0.
            if (string.IsNullOrEmpty(formatedStr) || formatedStr.Length < 2)
                return 0;

            // Get the last character
            char lastchar = formatedStr[formatedStr.Length - 1];
            // The second-to-last character selects the unit; for plain byte strings such as
            // "2048B" it is a digit, and the default case handles them.
            char secondlast = formatedStr[formatedStr.Length - 2];
            string strVal = formatedStr.Substring(0, formatedStr.Length - 2);

            // First check if the format ends with a B (indicates bytes)
            if (lastchar != 'B')
            {
                // Matching is case-sensitive and exact at the end: "10gb" or "10GB " ends in
                // something other than 'B' and yields 0 without logging.
                return 0;
            }
            try
            {
                // Now strip off the character is it is a PB or an EB
                switch (secondlast)
                {
                    // Each unit step away from MB multiplies or divides by 1024 once: EB
                    // multiplies four times, G once, K divides once, and M passes through.
                    case 'E': // EB type
                        double exabytes = Convert.ToDouble(strVal);
                        ResultantBytes = (ulong)(exabytes * 1024 * 1024 * 1024 * 1024);
                        break;
                    case 'P':
                        double petabytes = Convert.ToDouble(strVal);
                        ResultantBytes = (ulong)(petabytes * 1024 * 1024 * 1024);
                        break;
                    case 'T': // TB type
                        double terabytes = Convert.ToDouble(strVal);
                        ResultantBytes = (ulong)(terabytes * 1024 * 1024);
                        break;
                    case 'G': // gb type
                        double gigabytes = Convert.ToDouble(strVal);
                        ResultantBytes = (ulong)(gigabytes * 1024);
                        break;

                    case 'M':
                        double megabytes = Convert.ToDouble(strVal);
                        ResultantBytes = (ulong)megabytes;
                        break;
                    case 'K': // kb type
                        double kilobytes = Convert.ToDouble(strVal);
                        // Kilobytes divide into megabytes and the cast truncates, so "512KB" gives
                        // 0 and "3072KB" gives 3.
                        ResultantBytes = (ulong)(kilobytes / 1024);
                        break;
                    default:
                        // Format could not be matched., might be a BYTES type
                        strVal = formatedStr.Substring(0, formatedStr.Length - 1);
                        // Plain bytes: "1048576B" leaves "1048576" and gives 1 MB, while "2048B"
                        // gives 0 after truncation. A lowercase unit letter such as "10gB" also
                        // lands here, and "10g" then fails to parse.
                        double bytes = Convert.ToDouble(strVal);
                        ResultantBytes = (ulong)(bytes / (1024 * 1024));
                        break;
                }
            }
            catch (Exception ex)
            {
                ResultantBytes = 0;
                Log.LogMessage(WrapLogger.LogLevel.WARNING, "{0} - Exception occured - {1}", strLogMsg, ex.Message);
            }
            return ResultantBytes;
        }
        #endregion

        #region Convert to various formats

        /// <summary>
        /// This function takes a string of form 10EB etc.
        /// and converts it to bytes
        /// </summary>
        public static ulong ConvertToBytes(string formatedStr)
        {
            // Same parsing as ConvertToMegabytes, but the result is in bytes, so each unit
            // multiplies by 1024 once per step above B. Example: "2GB" gives 2,147,483,648,
            // "1.5KB" gives 1536, and "512B" falls to the default and gives 512.
            ulong ResultantBytes = 0;
            string strLogMsg = "HelperClass::ConvertToBytes";
            // Null, empty or one-character strings return 0 before any parsing.
            if (string.IsNullOrEmpty(formatedStr) || formatedStr.Length < 2)
                return 0;

            // Get the last character
            char lastchar = formatedStr[formatedStr.Length - 1];
            char secondlast = formatedStr[formatedStr.Length - 2];
            // The number is taken as everything before the last two characters; the default case
            // re-cuts it for a bare B suffix.
            string strVal = formatedStr.Substring(0, formatedStr.Length - 2);

            // First check if the format ends with a B (indicates bytes)
            if (lastchar != 'B')
            {
                // Only an uppercase B ending is accepted; anything else returns 0 without logging.
                return 0;
            }
            try
            {
                // Now strip off the character is it is a PB or an EB
                switch (secondlast)
                {
                    case 'E': // EB type
                        double exabytes = Convert.ToDouble(strVal);
                        ResultantBytes = (ulong)(exabytes * 1024 * 1024 * 1024 * 1024 * 1024 * 1024);
                        break;
                    case 'P':
                        double petabytes = Convert.ToDouble(strVal);
                        ResultantBytes = (ulong)(petabytes * 1024 * 1024 * 1024 * 1024 * 1024);
                        break;
                    case 'T': // TB type
                        double terabytes = Convert.ToDouble(strVal);
                        ResultantBytes = (ulong)(terabytes * 1024 * 1024 * 1024 * 1024);
                        break;
                    case 'G': // gb type
                        double gigabytes = Convert.ToDouble(strVal);
                        ResultantBytes = (ulong)(gigabytes * 1024 * 1024 * 1024);
                        break;
                    case 'K': // kb type
                        double kilobytes = Convert.ToDouble(strVal);
                        ResultantBytes = (ulong)(kilobytes * 1024);
                        break;

                    case 'M':
                        double megabytes = Convert.ToDouble(strVal);
                        ResultantBytes = (ulong)(megabytes * 1024 * 1024);
                        break;
                    default:
                        // Format could not be matched., might be a BYTES type
                        strVal = formatedStr.Substring(0, formatedStr.Length - 1);
                        double bytes = Convert.ToDouble(strVal);
                        // The cast to ulong drops the fraction, so "10.7B" gives 10.
                        ResultantBytes = (ulong)(bytes);
                        break;
                }
            }
            catch (Exception ex)
            {
                // Parse failures give 0, matching the other invalid-input results.
                ResultantBytes = 0;
                Log.LogMessage(WrapLogger.LogLevel.WARNING, "{0} - Exception occured - {1}", strLogMsg, ex.Message);
            }
            return ResultantBytes;
        }




        /// <summary>
        /// This method converts MEGABytes to EB/PB/TB/GB/MB
        /// </summary>
        public static string SetMegaBytes(ulong megabytevalue)
        {
            // Picks the largest unit the megabyte count reaches, like ConvertMegabytes, but
            // divides in double so the fraction survives in the text; the decimal separator
            // follows the current culture.
            string strLogHeader = "HelperClass::SetMegaBytes";
            string formatedstring = string.Empty;
            try
            {
                if (megabytevalue >= 1024UL * 1024 * 1024 * 1024)
                {
                    // The division happens in double, so "0.##" keeps up to two decimals.
                    formatedstring = string.Format("{0:0.##} EB", megabytevalue / 1024d / 1024 / 1024 / 1024);
                }
                else if (megabytevalue >= 1024 * 1024 * 1024)
                {
                    // Example: 1,610,612,736 MB is 1.5 times 1024 cubed, so this branch prints
                    // "1.5 PB".
                    formatedstring = string.Format("{0:0.##} PB", megabytevalue / 1024d / 1024 / 1024);
                }
                else if (megabytevalue >= 1024 * 1024)
                {
                    // Example: 1,572,864 MB prints "1.5 TB"; "0.##" drops trailing zeros, so
                    // 2,097,152 MB prints "2 TB".
                    formatedstring = string.Format("{0:0.##} TB", megabytevalue / 1024d / 1024);
                }
                else if (megabytevalue >= (1024))
                {
                    //Convert to GB
                    formatedstring = string.Format("{0:0.##} GB", megabytevalue / 1024d);
                }
                else if (megabytevalue < 1024)
                {
                    // A ulong has no fraction, so values under 1024 print as whole megabytes, e.g.
                    // 1000 gives "1000 MB".
                    formatedstring = string.Format("{0:0.##} MB", megabytevalue);
                }
                else
                {
                    formatedstring = megabytevalue.ToString();
                }
            }
            catch (Exception ex)
            {
                Log.LogMessage(WrapLogger.LogLevel.WARNING, "{0} - Exception occured - {1}", strLogHeader, ex.Message);
            }
            // If formatting threw, the string is still empty here.
            return formatedstring;
        }
        #endregion

        #region Resolve To Names
        /// <summary>
        /// This function checks if the host passed is an IPv4 or IPv6 address
        /// </summary>
        public static bool CheckIPAddress(string ipaddress)
        {
            IPAddress ipAddr;
            bool ret = false;
            // IPAddress.TryParse returns false for null or for text that is not an address,
            // leaving ret false; a parsed address counts only if it is IPv4 or IPv6.
            if (IPAddress.TryParse(ipaddress, out ipAddr))
            {
                switch (ipAddr.AddressFamily)
                {
                    case System.Net.Sockets.AddressFamily.InterNetwork:
                        ret = true;
                        break;
                    case System.Net.Sockets.AddressFamily.InterNetworkV6:
                        ret = true;
                        break;
                    default:
                        break;
                }
            }
            return ret;
        }
        /// <summary>
        /// This function returns hostname for IP
        /// </summary>
        private static string ResolveHostName(string ipaddress)
        {
            string strLogHeader = "HelperClass::ResolveHostName";
            string result = string.Empty;
            try
            {

                // Reverse DNS lookup of the address; if it fails, for example with no reverse
                // record or no network, the catch logs a warning and the empty result is returned.
                IPHostEntry iphostNameEntry = System.Net.Dns.GetHostByAddress(ipaddress);
                return iphostNameEntry.HostName;
            }
            catch (Exception ex)
            {
                Log.LogMessage(WrapLogger.LogLevel.WARNING, "{0} - Exception occured - {1}", strLogHeader, ex.Message);
            }
            return result;
        }
        /// <summary>
        /// This method checks if passed value is local host address or local loopback address
        /// </summary>
        private static bool islocalIpAddress(string host)
        {
            string strLogHeader = "HelperClass::islocalIpAddress";
            Log.LogMessage(WrapLogger.LogLevel.INFO, "{0} - PASSED  - {1}", strLogHeader, host);
            try
            {
                // Resolves the given name or address and compares each result first with loopback,
                // then with every address of this machine's own host name; the first match returns
                // true.
                IPAddress[] hostIPs = System.Net.Dns.GetHostAddresses(host);
                // The local addresses are looked up again on every call, through Dns.GetHostName.
                IPAddress[] localIPs = System.Net.Dns.GetHostAddresses(System.Net.Dns.GetHostName());

                foreach (IPAddress hostIP in hostIPs)
                {
                    Log.LogMessage(WrapLogger.LogLevel.INFO, "{0} - IP found {1}", strLogHeader, hostIP.ToString());
                    // is localhost
                    if (IPAddress.IsLoopback(hostIP))
                    {
                        Log.LogMessage(WrapLogger.LogLevel.INFO, "{0} - Found LoopBack Returned", strLogHeader);
                        return true;
                    }

                    // is local address
                    foreach (IPAddress localIP in localIPs)
                    {
                        if (hostIP.Equals(localIP))
                        {
                            Log.LogMessage(WrapLogger.LogLevel.INFO, "{0} - Found LoopBack Returned", strLogHeader);
                            return true;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Any lookup failure, such as an unresolvable name or a null host, is logged and
                // counted as not local.
                Log.LogMessage(WrapLogger.LogLevel.WARNING, "{0} - exception occured {1}", strLogHeader, ex.Message);
            }
            return false;
        }
        /// <summary>
        /// This function returns hostname for IP if the ip
        /// is resolvable and IsLocalMachine = true if the ipaddress
        /// or the hostname provided is the local address or loopback address
        /// </summary>
        public static void ResolveToName(string host, out string resolve_name, out bool isLocalMachine)
        {
            // Both outputs are set first so they hold empty and false if anything below throws.
            resolve_name = string.Empty;
            isLocalMachine = false;
            string strLogMsg = "HelperClass::ResolveToName";
            Log.LogMessage(WrapLogger.LogLevel.INFO, "{0} - PASSED  - {1}", strLogMsg, host);

            try
            {
                string resolve_addr = string.Empty;
                // IP addresses go through reverse DNS, while names are used as given without a
                // lookup. If the reverse lookup fails, resolve_addr is empty and resolve_name ends
                // up empty too.
                if (CheckIPAddress(host))
                {
                    resolve_addr = ResolveHostName(host);
                }
                else
                {
                    resolve_addr = host;
                }

                // Check if local machine
                isLocalMachine = islocalIpAddress(host);

                // Return the first part before the '.'
                resolve_name = resolve_addr.Split('.')[0];
                // By here resolve_name holds the text before the first dot, so "host.domain" gives
                // "host" and a bare name passes unchanged; the local check used the original host,
                // not the resolved name.
                return;
            }
            catch (Exception ex)
            {
                // A null host ends here: CheckIPAddress returns false, islocalIpAddress logs and
                // returns false, and Split on the null resolve_addr throws, leaving resolve_name
                // empty and isLocalMachine false.
                Log.LogMessage(WrapLogger.LogLevel.WARNING, "{0} - exception occured {1}", strLogMsg, ex.Message);
            }
        }
        #endregion
    }

}
