/*
 * Answers hardware-compatibility questions from one XML document that is loaded into a shared
 * static root. LoadXMLConfigFile must succeed before any query. Each query then reads that root,
 * either taking a text value from the Information element or scanning the manufacturer elements
 * for a name match. Every method opens its own logger writing under the SYSTEMROOT TEMP folder,
 * catches every exception, logs it, and returns a default (false or null) instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using WrapLogger;

namespace HCLCompatibilityCheck
{
    public class HCLCompatibilityCheck
    {
        /// <summary>
        /// Shared by every method. It is null until a load succeeds and is replaced by each later
        /// successful load.
        /// </summary>
        private static XElement hclRoot = null;
        
        public static bool LoadXMLConfigFile(string strXMLFile)
        {
            bool retValue = false;
            string functionName = "HCLCompatibilityCheck::LoadXMLConfigFile";
            using (WrapLogger.WrapLogger LogObj = new WrapLogger.WrapLogger("HCLCompatibilityCheck", WrapLogger.LogLevel.DEBUG, System.Environment.GetEnvironmentVariable("SYSTEMROOT")+"\\TEMP\\BEPT_LOGS\\"))
            {
                try
                {
                    // If Load throws (for example on a missing file or malformed XML), retValue
                    // stays false and hclRoot keeps whatever root it held before.
                    hclRoot = XElement.Load(strXMLFile);
                    retValue = true;
                }
                catch (Exception ex)
                {
                    LogObj.WriteLog(LogLevel.ERROR, " {0} Exception occured while Loading XMLConfig File {1} ", functionName, ex.Message);
                }
            }
            return retValue;
        }

        public static string GetBEVersion()
        {
            string BeVersion = null;
            string functionName = "HCLCompatibilityCheck::GetBEVersion";
            using (WrapLogger.WrapLogger LogObj = new WrapLogger.WrapLogger("HCLCompatibilityCheck", WrapLogger.LogLevel.DEBUG, System.Environment.GetEnvironmentVariable("SYSTEMROOT") + "\\TEMP\\BEPT_LOGS\\"))
            {
                try
                {
                    // If no file has loaded, hclRoot is null and this throws; the caught
                    // exception leaves the result null.
                    XElement information = hclRoot.Element("Information");
                    if (information != null)
                    {
                        // A missing BEVersion child makes Element return null, so reading Value
                        // throws; the catch logs it and the method returns null. A missing
                        // Information element instead returns null without logging anything.
                        BeVersion = information.Element("BEVersion").Value;
                    }
                }
                catch (Exception ex)
                {
                    LogObj.WriteLog(LogLevel.ERROR, " {0} Exception occured while getting the BE Version {1} ", functionName, ex.Message);
                }
            }

            return BeVersion;
        }

        public static string GetHCLDate()
        {
            string HCLDate = null;
            string functionName = "HCLCompatibilityCheck::GetHCLDate";
            using (WrapLogger.WrapLogger LogObj = new WrapLogger.WrapLogger("HCLCompatibilityCheck", WrapLogger.LogLevel.DEBUG, System.Environment.GetEnvironmentVariable("SYSTEMROOT") + "\\TEMP\\BEPT_LOGS\\"))
            {
                try
                {
                    // Unlike GetBEVersion, this method logs a debug entry when it starts.
                    LogObj.WriteLog(LogLevel.DEBUG, " {0} - {1} ", functionName, "Started");
                    XElement information = hclRoot.Element("Information");
                    if (information != null)
                    {
                        // Behaves like the BEVersion lookup: a missing HCLDate child throws and is
                        // logged, and the method returns null.
                        HCLDate = information.Element("HCLDate").Value;
                    }
                }
                catch (Exception ex)
                {
                    LogObj.WriteLog(LogLevel.ERROR, " {0} Exception occured while getting the HCL Date {1} ", functionName, ex.Message);
                }
            }
            return HCLDate;
        }

        public static bool IsDiskSupported(string DiskMake)
        {
            bool retValue = false;
            string functionName = "HCLCompatibilityCheck::IsDiskSupported";
            using (WrapLogger.WrapLogger LogObj = new WrapLogger.WrapLogger("HCLCompatibilityCheck", WrapLogger.LogLevel.DEBUG, System.Environment.GetEnvironmentVariable("SYSTEMROOT") + "\\TEMP\\BEPT_LOGS\\"))
            {
                try
                {
                    IEnumerable<XElement> manufactLst = hclRoot.Descendants("DiskManufacturer");
                    // Matching is a case-insensitive substring test of each manufacturer Name
                    // inside the given make. For example, the make "ABC Model 9" lowercases to
                    // "abc model 9", which contains the Name "ABC" lowercased to "abc", so it
                    // matches. A manufacturer element without a Name attribute, or a null
                    // DiskMake, throws, and the method returns false.
                    IEnumerable<XElement> matches = manufactLst.Where(manufacturer => (DiskMake.ToLower().Contains(manufacturer.Attribute("Name").Value.ToLower())));
                    // Where is lazy, so Count is what runs the filter over every manufacturer. Any
                    // exception from the lambda is therefore raised here, inside the try. The
                    // result is true when at least one name matched.
                    if ((matches != null) && (matches.Count()>0))
                    {
                        retValue = true;
                    }
                }
                catch (Exception ex)
                {
                    LogObj.WriteLog(LogLevel.ERROR, " {0} Exception occured while checking for Disk supportability {1} ", functionName, ex.Message);
                }
            }
            return retValue;
        }

        public static bool IsTapeSupported(string TapeMake)
        {
            bool retValue = false;
            string functionName = "HCLCompatibilityCheck::IsTapeSupported";
            using (WrapLogger.WrapLogger LogObj = new WrapLogger.WrapLogger("HCLCompatibilityCheck", WrapLogger.LogLevel.DEBUG, System.Environment.GetEnvironmentVariable("SYSTEMROOT") + "\\TEMP\\BEPT_LOGS\\"))
            {
                try
                {
                    IEnumerable<XElement> manufactLst = hclRoot.Descendants("TapeManufacturer");
                    // Uses the same case-insensitive substring rule as the disk check, applied to
                    // TapeManufacturer elements. A missing Name attribute or a null TapeMake is
                    // logged and gives false.
                    IEnumerable<XElement> matches = manufactLst.Where(manufacturer => (TapeMake.ToLower().Contains(manufacturer.Attribute("Name").Value.ToLower())));
                    if ((matches != null) && (matches.Count()>0))
                        {
                        retValue = true;
                    }
                }
                catch (Exception ex)
                {
                    LogObj.WriteLog(LogLevel.ERROR, " {0} Exception occured while checking for Tape supportability {1} ", functionName, ex.Message);
                }
            }
            return retValue;
        }
    }
}
