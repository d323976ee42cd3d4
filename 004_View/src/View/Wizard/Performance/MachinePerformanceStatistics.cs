/*
 * Turns one machine's parsed performance result into the pass/fail records the report shows. The
 * constructor fills the machine's identity first, then the environment, hardware, network and
 * software groups. Each group comes from a static helper that turns a raw value into shown text
 * and a pass flag. Missing sub-objects become empty arrays or default objects, so later code never
 * meets null there. The hardware compatibility list is loaded once per construction, and whether
 * that worked is passed to each disk and tape check.
 */
namespace View.Wizard.Performance
{
    using System;
    using System.Globalization;
    using System.Linq;
    using View.Structures;
    using HCL = HCLCompatibilityCheck.HCLCompatibilityCheck;

    /// <summary>
    /// The statistics of one machine whose performance assessment succeeded, built from its
    /// result file. Disks and tapes are checked against the hardware compatibility list. Arrays are
    /// empty, never null, where the result has none.
    /// </summary>
    class MachinePerformanceStatistics
    {
        private const string YES = "Yes";
        private const string NO = "No";

        public MachinePerformanceStatistics(Machine machine)
        {
            Name = machine.Name;
            OS = machine.OS ?? string.Empty;
            IsVirtual = machine.VM ? YES : NO;
            BEDebugKeySet = Status(machine.BEDebugKeySet, false);

            // The list is loaded again for every machine. When the load returns false, every disk
            // and tape is marked unsupported and the HCL date is empty.
            bool hclLoaded = HCL.LoadXMLConfigFile(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Constants.HARDWARE_COMPATIBILITY_FILE));
            EnvironmentPerfStats = GetEnvironmentStatistics(machine);
            HardwarePerfStats = new HardwarePerformanceStatistics
            {
                VolumeList = (machine.DiskInfo ?? new MachineDisk[0]).Select(d => GetVolumeStatistics(d, hclLoaded)).ToArray(),
                TapeList = (machine.TapeInfo ?? new MachineTape[0]).Select(t => GetTapeStatistics(t, hclLoaded)).ToArray(),
                HCLsupportDate = hclLoaded ? HCL.GetHCLDate() : string.Empty
            };

            // Kept in a local because it feeds both the NIC list and the TCP offload check below.
            // A machine with no NICs shows a count of 0, and that count fails.
            NICDetails[] nics = machine.NetworkInfo ?? new NICDetails[0];
            NetworkPerfStats = new NetworkPerformanceStatistics
            {
                NetworkInterfaceCardCount = new AttributeValueStatus(nics.Length.ToString(), nics.Length > 0),
                NetworkInfoList = nics.Select(GetNetworkInformation).ToArray()
            };

            MachineSoftwareInfo software = machine.SoftwareInfo ?? new MachineSoftwareInfo();
            // Antivirus counts only when its entry exists and reports that it is installed. The
            // shown value is its name, or "Yes" when the name is null. The check passes only when
            // no antivirus is present.
            bool antivirus = software.Antivirus != null && software.Antivirus.Installed;
            // One NIC with TCP offload on is enough to fail the offload check.
            bool offload = nics.Any(n => n.TCPOffloadEngineStatus);
            SoftwarePerfStats = new SoftwarePerformanceStatistics
            {
                // Each check passes when the condition that can slow or break backups is absent.
                PresenceOfAntivirus = new AttributeValueStatus(antivirus ? software.Antivirus.Name ?? YES : NO, !antivirus),
                PresenceOfTrendMicroOfficeScan = Status(software.TrendMicroOfficeScan, false),
                IsRebootRequired = Status(software.RebootRequired, false),
                TCPOffloadEngine = Status(offload, false)
            };
        }

        public string Name { get; set; }
        public string OS { get; set; }
        public string IsVirtual { get; set; }
        /// <summary>
        /// The constructor never sets this, so it stays null until a caller assigns it.
        /// </summary>
        public string MacGuid { get; set; }
        public AttributeValueStatus BEDebugKeySet { get; set; }
        public EnvPerformanceStatistics EnvironmentPerfStats { get; set; }
        public HardwarePerformanceStatistics HardwarePerfStats { get; set; }
        public NetworkPerformanceStatistics NetworkPerfStats { get; set; }
        public SoftwarePerformanceStatistics SoftwarePerfStats { get; set; }

        /// <summary>"Yes" or "No" for the value; it passes when it equals the wanted value.</summary>
        private static AttributeValueStatus Status(bool value, bool wanted)
        {
            return new AttributeValueStatus(value ? YES : NO, value == wanted);
        }

        private static EnvPerformanceStatistics GetEnvironmentStatistics(Machine machine)
        {
            // A missing CPU section gives a default CPU record. A missing memory section gives a
            // null RAM size, which SizeInGB turns into 0 GB.
            MachineCPUInfo cpu = machine.CPUInfo ?? new MachineCPUInfo();
            string ramSize = machine.MemoryInfo != null ? machine.MemoryInfo.RAMSize : null;
            uint totalGB = SizeInGB(ramSize);
            uint usedByOS = MemoryUsedByOSInGB(machine.OS ?? string.Empty);
            // Architecture falls back to the CPU's only when the machine's is null; an empty
            // string is kept, and BitWidth then returns empty. Available RAM is clamped at 0
            // because the values are unsigned: 2 GB total with 4 GB used by the OS gives 0, not a
            // wrapped huge number. For a VM, MachineType is its virtualization type; otherwise it
            // is its role.
            return new EnvPerformanceStatistics
            {
                OS = machine.OS ?? string.Empty,
                CpuCount = cpu.CpuCount,
                LogicalProcessors = cpu.LogicalProcessors,
                Core = cpu.Core,
                Make = machine.Manufacturer,
                Manufacturer = machine.Manufacturer,
                Model = machine.Model,
                Architecture = BitWidth(machine.Architecture ?? cpu.Architecture),
                MachineType = machine.VM ? machine.VirtualizationType : machine.Role,
                RAMSize = ramSize,
                TotalRAMSizeInGB = totalGB,
                RAMSizeUsedByOSInGB = usedByOS,
                AvailableRAMSizeInGB = totalGB > usedByOS ? totalGB - usedByOS : 0
            };
        }

        /// <summary>
        /// The architecture as the bit-width string the grades compare ("32" or "64"), e.g. "64"
        /// for "x64" or "64-bit", "32" for "x86".
        /// </summary>
        private static string BitWidth(string architecture)
        {
            if (string.IsNullOrEmpty(architecture))
            {
                return string.Empty;
            }
            // "64" is tested first, so a string that holds both numbers, such as "x86_64", counts
            // as 64-bit.
            if (architecture.Contains("64"))
            {
                return EvaluationConstants.BASIC_ARCH_MAX;
            }
            if (architecture.Contains("32") || architecture.Contains("86"))
            {
                return EvaluationConstants.BASIC_ARCH_MIN;
            }
            // Anything not recognised, such as "ARM", is passed through unchanged.
            return architecture;
        }

        /// <summary>
        /// A size such as "8192", "8192 MB" or "16 GB" in whole GB; a size without a unit is in MB.
        /// </summary>
        private static uint SizeInGB(string size)
        {
            if (string.IsNullOrWhiteSpace(size))
            {
                return 0;
            }
            // Only the first two space-separated tokens are read, so "16 GB extra" reads as 16 GB.
            string[] parts = size.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            double value;
            BYTES_FORMAT unit = BYTES_FORMAT.MB;
            // A number that will not parse, or a unit that BYTES_FORMAT does not name, gives 0
            // instead of a guess. The unit is matched ignoring case, so "gb" works.
            if (!double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out value)
                || (parts.Length > 1 && !Enum.TryParse(parts[1], true, out unit)))
            {
                return 0;
            }
            // The exponent is the unit's enum distance from GB. With units one apart, "8192"
            // (taken as MB) becomes 8192 × 1024^-1 = 8. Math.Round rounds halves to even, so "2560
            // MB" gives 2, and "1536 MB" also gives 2.
            return (uint)Math.Round(value * Math.Pow(1024, (int)unit - (int)BYTES_FORMAT.GB));
        }

        /// <summary>The memory the machine's OS sets aside, by its name.</summary>
        private static uint MemoryUsedByOSInGB(string os)
        {
            // Order matters here: "2008 R2" must be tested before "2008". Every name containing
            // "2012", R2 included, takes the 2012 figure.
            if (os.Contains("2012")) return OS_Memory_Requirements_GB.Win2012x64;
            if (os.Contains("2008 R2")) return OS_Memory_Requirements_GB.Win2008R2;
            if (os.Contains("2008")) return OS_Memory_Requirements_GB.Win2008;
            if (os.Contains("2003")) return OS_Memory_Requirements_GB.Win2003;
            if (os.Contains("Windows 7")) return OS_Memory_Requirements_GB.Win7;
            if (os.Contains("Vista")) return OS_Memory_Requirements_GB.WinVista;
            if (os.Contains("XP")) return OS_Memory_Requirements_GB.WinXP;
            return OS_Memory_Requirements_GB.Win_UnknownOS;
        }

        private static VolumePerformanceStatistics GetVolumeStatistics(MachineDisk disk, bool hclLoaded)
        {
            // A disk with no make is never supported, even when the list loaded.
            bool supported = hclLoaded && disk.Make != null && HCL.IsDiskSupported(disk.Make);
            // The backup-to-disk checks that a deduplication storage folder needs on the volume.
            bool dedupInstall = disk.PathValidation && disk.CreateDirectory && disk.DiskSpace && disk.VolumeInformation
                && disk.QueryDOSdevices && disk.TraverseVolumeInfo && disk.MemoryMappedFiles && disk.ReparsePoints
                && disk.SparseFiles && disk.B2DPreallocation && disk.FileHandles && disk.CleanupDirectory;
            // The RAID check fails only for the RAID 5 level constant. The write cache check
            // passes when the cache is on. GRT backup needs both sparse files and reparse points.
            return new VolumePerformanceStatistics
            {
                Name = disk.Name,
                Make = disk.Make,
                Model = disk.Model,
                InterfaceType = disk.InterfaceType,
                Disk_DevID = disk.Disk_DevID,
                DiskType = disk.DriveType,
                FreeSpace = disk.FreeSpace,
                TotalSpace = disk.TotalSpace,
                IsSupportedByHCL = Status(supported, true),
                Compression = Status(disk.Compression, false),
                Encryption = Status(disk.Encryption, false),
                IsDirtyBitSet = Status(disk.DirtyBitSet, false),
                RAIDLevels = new AttributeValueStatus(disk.RAIDLevel.ToString(), disk.RAIDLevel != EvaluationConstants.RAIDLEVEL5),
                DefragmentationLevels = Status(disk.Defragmentation, false),
                DiskWriteCache = Status(disk.DiskWriteCache, true),
                BlockSize = disk.BlockSize,
                NumberOfFiles = disk.FileCount,
                DedupBackupSupport = Status(disk.DedupeTest, true),
                DedupInstallSupport = Status(dedupInstall, true),
                GRTBakcupSupport = Status(disk.SparseFiles && disk.ReparsePoints, true),
                SupportForRandomIO = Status(disk.RandomIO, true),
                AvgSeqDiskBytesReadPerSec = disk.AvgSeqDiskBytesReadPerSec,
                AvgSeqDiskBytesWritePerSec = disk.AvgSeqDiskBytesWritePerSec,
                AvgRandomDiskBytesReadPerSec = disk.AvgRandomDiskBytesReadPerSec,
                AvgRandomDiskBytesWritePerSec = disk.AvgRandomDiskBytesWritePerSec,
                SecsPerSequentialRead = disk.SecsPerSequentialRead,
                SecsPerSequentialWrite = disk.SecsPerSequentialWrite,
                SecsPerRandomRead = disk.SecsPerRandomRead,
                SecsPerRandomWrite = disk.SecsPerRandomWrite,
                Events = disk.Events ?? new EventType[0]
            };
        }

        private static TapePerformanceStatistics GetTapeStatistics(MachineTape tape, bool hclLoaded)
        {
            bool supported = hclLoaded && tape.Make != null && HCL.IsTapeSupported(tape.Make);
            // Block transfer size passes at or above the minimum constant. Compression and ECC
            // carry their flag alongside Yes/No text rather than as a pass status.
            return new TapePerformanceStatistics
            {
                Name = tape.TapeId,
                Model = tape.Model,
                Supportability = Status(supported, true),
                compression = new AttributeValueText(tape.Compression ? YES : NO, tape.Compression),
                BlockTransferSize = new AttributeValueStatus(tape.TapeBlockTransferSize.ToString(),
                    tape.TapeBlockTransferSize >= EvaluationConstants.TAPE_BLOCK_TRANSFER_SIZE),
                ECC = new AttributeValueText(tape.ECC ? YES : NO, tape.ECC),
                MinBlockSize = tape.MinBlockSize.ToString(),
                MaxBlockSize = tape.MaxBlockSize.ToString(),
                MaxPartitionCount = tape.MaxPartitionCount,
                Events = tape.Events ?? new EventType[0]
            };
        }

        private static NetworkInformation GetNetworkInformation(NICDetails nic)
        {
            // Only the scalable network pack gets a pass status, and it passes when the pack is
            // absent. The other fields are copied as they are or shown as Yes/No.
            return new NetworkInformation
            {
                Index = nic.Index,
                Win2K3ScalableNetworkPack = Status(nic.Win2K3ScalableNetworkPack, false),
                LinkSpeed = nic.Speed,
                MacAddress = nic.MacAddress,
                AdapterType = nic.AdapterType,
                ProductName = nic.ProductName,
                PhysicalAdapter = nic.PhysicalAdapter ? YES : NO,
                PowerManagementSupported = nic.PowerManagementSupported ? YES : NO,
                Manufacturer = nic.Manufacturer,
                Name = nic.Name,
                IPAddress = nic.IPAddress
            };
        }
    }
}
