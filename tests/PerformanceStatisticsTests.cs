/*
 * Deserializes a machine result XML into Machine with XmlSerializer, wraps it in
 * MachinePerformanceStatistics, and checks the hardware, environment, software and network views
 * built from it. The static constructor runs TestSystemRoot first, so SYSTEMROOT points at a temp
 * folder before any code under test runs. One test uses a full result, the other a result with
 * almost nothing in it.
 */
using System.IO;
using System.Xml.Serialization;
using View.Wizard.Performance;
using Xunit;

namespace Tests
{
    public class PerformanceStatisticsTests
    {
        /// <summary>
        /// Single quotes keep the verbatim string readable, and Build swaps them for double quotes
        /// before parsing, so no text in here may contain an apostrophe.
        /// </summary>
        private const string Result = @"<Machine Name='SRV1' OS='Microsoft Windows Server 2008 R2 Standard' Architecture='64-bit' VM='false' Manufacturer='Dell Inc.' RunStatus='0'>
  <CPUInfo><CpuCount>2</CpuCount><Core>4</Core><LogicalProcessors>8</LogicalProcessors></CPUInfo>
  <MemoryInfo><RAMSize>16384</RAMSize></MemoryInfo>
  <DiskInfo>
    <Disk Name='C:'><Make>HP LOGICAL VOLUME</Make><Compression>true</Compression><RAIDLevel>5</RAIDLevel></Disk>
    <Disk Name='D:'><Make>WDC WD10EZEX</Make><DedupeTest>true</DedupeTest>
      <Events><Event><EventId>7</EventId><Level>Error</Level></Event></Events></Disk>
  </DiskInfo>
  <TapeInfo><Tape TapeId='Tape0'><Make>IBM ULT3580</Make><TapeBlockTransferSize>65536</TapeBlockTransferSize></Tape></TapeInfo>
  <SoftwareInfo><Antivirus><Installed>true</Installed><Name>AV</Name></Antivirus><RebootRequired>false</RebootRequired></SoftwareInfo>
</Machine>";

        static PerformanceStatisticsTests()
        {
            // Calling Ensure forces TestSystemRoot's static constructor to run, which sets
            // SYSTEMROOT.
            TestSystemRoot.Ensure();
        }

        private static MachinePerformanceStatistics Build(string xml)
        {
            var machine = (Machine)new XmlSerializer(typeof(Machine)).Deserialize(new StringReader(xml.Replace('\'', '"')));
            return new MachinePerformanceStatistics(machine);
        }

        [Fact]
        public void GradesTheMachineAndChecksItsHardwareAgainstTheList()
        {
            MachinePerformanceStatistics stats = Build(Result);

            VolumePerformanceStatistics[] volumes = stats.HardwarePerfStats.VolumeList;
            // The two Disk elements become volumes in document order, so index 0 is C: and index 1
            // is D:.
            Assert.Equal(2, volumes.Length);
            Assert.True(volumes[0].IsSupportedByHCL.Status);
            Assert.False(volumes[1].IsSupportedByHCL.Status);
            // A Status reads as the check passing, not as the raw value: Compression true and
            // RAIDLevel 5 on C: both give false.
            Assert.False(volumes[0].Compression.Status);
            Assert.False(volumes[0].RAIDLevels.Status);
            Assert.True(volumes[1].DedupBackupSupport.Status);
            Assert.Empty(volumes[0].Events);
            Assert.Single(volumes[1].Events);
            Assert.True(stats.HardwarePerfStats.TapeList[0].Supportability.Status);
            Assert.True(stats.HardwarePerfStats.TapeList[0].BlockTransferSize.Status);
            Assert.False(string.IsNullOrEmpty(stats.HardwarePerfStats.HCLsupportDate));

            EnvPerformanceStatistics env = stats.EnvironmentPerfStats;
            Assert.Equal("64", env.Architecture);
            // The expected 8 matches both LogicalProcessors and CpuCount times Core (2 × 4) in the
            // sample.
            Assert.Equal(8u, env.CpuCore);
            // With RAMSize 16384, the test expects 14 GB to be reported as available.
            Assert.Equal(14u, env.AvailableRAMSizeInGB);
            Assert.Equal(Grade.VERY_GOOD, env.Machine_grade);
            Assert.True(env.BEwithDedup_compatibility_support.Status);
            // The expected text ends in a space and must match exactly.
            Assert.Equal("9.33 TB ", env.DedupStorageSupport);

            // An installed antivirus fails the check, and RebootRequired false passes it.
            Assert.False(stats.SoftwarePerfStats.PresenceOfAntivirus.Status);
            Assert.True(stats.SoftwarePerfStats.IsRebootRequired.Status);
            // VM='false' is expected to show as "No".
            Assert.Equal("No", stats.IsVirtual);
        }

        [Fact]
        public void AResultWithoutHardwareGivesEmptyListsAndAnUnsuitableGrade()
        {
            // This result has only the machine attributes and a single CPU count: no memory,
            // disks, tapes, network or software sections.
            MachinePerformanceStatistics stats = Build("<Machine Name='PC1' OS='Microsoft Windows 7 Professional' RunStatus='0'><CPUInfo><CpuCount>1</CpuCount></CPUInfo></Machine>");

            Assert.Empty(stats.HardwarePerfStats.VolumeList);
            Assert.Empty(stats.HardwarePerfStats.TapeList);
            Assert.Empty(stats.NetworkPerfStats.NetworkInfoList);
            // With no volumes, the volume panel stays "Visible", while the empty network grid is
            // "Collapsed".
            Assert.Equal("Visible", stats.HardwarePerfStats.IsVolumePanelVisible);
            Assert.Equal("Collapsed", stats.NetworkPerfStats.IsNetworkGridVisible);
            Assert.Equal(Grade.NOT_SUITABLE, stats.EnvironmentPerfStats.Machine_grade);
            Assert.False(stats.EnvironmentPerfStats.BE_compatibility_support.Status);
        }
    }
}
