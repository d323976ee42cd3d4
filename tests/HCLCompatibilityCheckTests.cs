/*
 * Writes a small compatibility list to disk and loads it. It then reads back the version and date,
 * and matches disk and tape model strings against the listed makes by name regardless of case:
 * SEAGATE matches Seagate, and hp matches HP. A missing file makes the load return false and
 * writes an exception message to HCLCompatibilityCheck.log.
 */
using System;
using System.IO;
using Xunit;
using HCL = HCLCompatibilityCheck.HCLCompatibilityCheck;

namespace Tests
{
    public class HCLCompatibilityCheckTests
    {
        private static readonly string Root = TestSystemRoot.Ensure();

        private static string LogText()
        {
            string folder = Environment.GetEnvironmentVariable("SYSTEMROOT") + "\\TEMP\\BEPT_LOGS\\";
            string file = Path.Combine(folder, "HCLCompatibilityCheck.log");
            // Returns empty when the log is absent, so Assert.Contains fails on its own check
            // instead of throwing on the read.
            return File.Exists(file) ? File.ReadAllText(file) : string.Empty;
        }

        [Fact]
        public void ReadsTheListAndMatchesMakesByName()
        {
            string file = Path.Combine(Root, "hcl.xml");
            File.WriteAllText(file, "<HCL><Information><BEVersion>16.0</BEVersion><HCLDate>2016-05-01</HCLDate></Information>"
                + "<DiskManufacturer Name=\"Seagate\"/><TapeManufacturer Name=\"HP\"/></HCL>");

            Assert.True(HCL.LoadXMLConfigFile(file));
            Assert.Equal("16.0", HCL.GetBEVersion());
            Assert.Equal("2016-05-01", HCL.GetHCLDate());
            Assert.True(HCL.IsDiskSupported("SEAGATE ST3000DM001"));
            Assert.False(HCL.IsDiskSupported("WDC WD10EZEX"));
            Assert.True(HCL.IsTapeSupported("hp Ultrium 6-SCSI"));
            Assert.False(HCL.IsTapeSupported("IBM ULT3580"));

            Assert.False(HCL.LoadXMLConfigFile(Path.Combine(Root, "missing.xml")));
            Assert.Contains("Exception occured while Loading XMLConfig File", LogText());
        }
    }
}
