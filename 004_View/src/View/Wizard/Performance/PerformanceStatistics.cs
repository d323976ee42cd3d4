namespace View.Wizard.Performance
{
    using System.Windows;
    using System.Windows.Media;

    /// <summary>
    /// Represents Attribute (AttributeValueStatus) value and status
    /// </summary>
    class AttributeValueStatus
    {
        /// <summary>
        /// Initializes a new instance of the AttributeValueStatus class.
        /// </summary>
        public AttributeValueStatus()
        {
            Value = string.Empty;
            // A null Status means no pass or fail verdict was reached. Grade checks treat it the
            // same as false, because they test HasValue before Value.
            Status = null;
        }

        /// <summary>
        /// Initializes a new instance of the AttributeValueStatus class.
        /// </summary>
        /// <param name="value">
        /// <paramref name="value"/>. string
        /// </param>
        /// <param name="status">
        /// <paramref name="Asterisk"/>.bool?
        /// </param>
        public AttributeValueStatus(string value, bool? status)
        {
            Value = value;
            Status = status;
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Gets or sets the Asterisk.
        /// </summary>
        public bool? Status { get; set; }
    }

    /// <summary>
    /// Represents Attribute (AttributeTextValue) value and status
    /// </summary>
    class AttributeValueText
    {
        /// <summary>
        /// Initializes a new instance of the AttributeValueText class.
        /// </summary>
        public AttributeValueText()
        {
            Text = string.Empty;
            // Value is left null, so no status is attached to the text.
            Value = null;
        }

        /// <summary>
        /// Initializes a new instance of the AttributeValueText class.
        /// </summary>
        /// <param name="text">
        /// <paramref name="text"/>. string
        /// </param>
        /// <param name="value">
        /// <paramref name="Asterisk"/>bool?
        /// </param>
        public AttributeValueText(string text, bool? value)
        {
            Value = value;
            Text = text;
        }

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Gets or sets the Asterisk.
        /// </summary>
        public bool? Value { get; set; }
    }

    /// <summary>
    /// Class object used to represent Volume Statistics
    /// </summary>
    class VolumePerformanceStatistics
    {
        /// <summary>
        /// Gets or sets the Name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the Make.
        /// </summary>
        public string Make { get; set; }

        /// <summary>
        /// Gets or sets the FreeSpace.
        /// </summary>
        public string FreeSpace { get; set; }

        /// <summary>
        /// Gets or sets the TotalSpace.
        /// </summary>
        public string TotalSpace { get; set; }

        /// <summary>
        /// Gets or sets the Supportability.
        /// </summary>
        public AttributeValueStatus IsSupportedByHCL { get; set; }

        /// <summary>
        /// Gets or sets the DiskType.
        /// </summary>
        public string DiskType { get; set; }

        /// <summary>
        /// Gets or sets the Compression.
        /// </summary>
        public AttributeValueStatus Compression { get; set; }

        /// <summary>
        /// Gets or sets the Encryption.
        /// </summary>
        public AttributeValueStatus Encryption { get; set; }

        /// <summary>
        /// Gets or sets the RAIDLevels.
        /// </summary>
        public AttributeValueStatus RAIDLevels { get; set; }

        /// <summary>
        /// Gets or sets the DefragmentationLevels.
        /// </summary>
        public AttributeValueStatus DefragmentationLevels { get; set; }
        
        /// <summary>
        /// Gets or sets the DiskWriteCache.
        /// </summary>
        public AttributeValueStatus DiskWriteCache { get; set; }

        /// <summary>
        /// Gets or sets the BlockSize.
        /// </summary>
        public string BlockSize { get; set; }

        /// <summary>
        /// Gets or sets the NumberOfFiles.
        /// </summary>
        public string NumberOfFiles { get; set; }

        /// <summary>
        /// Gets or sets the DedupBackupSupport.
        /// </summary>
        public AttributeValueStatus DedupBackupSupport { get; set; }

        /// <summary>
        /// Gets or sets the DedupInstallSupport.
        /// </summary>
        public AttributeValueStatus DedupInstallSupport { get; set; }

        /// <summary>
        /// Gets or sets the VM_GRT_Supported.
        /// </summary>
        public AttributeValueStatus GRTBakcupSupport { get; set; }

        /// <summary>
        /// Gets or sets the Volume_LargeFileSupported.
        /// </summary>
        public AttributeValueStatus SupportForRandomIO { get; set; }

        /// <summary>
        /// Gets or sets the AvgSeqReadThroughputInMBsSec.
        /// </summary>
        public string AvgSeqDiskBytesReadPerSec { get; set; }

        /// <summary>
        /// Gets or sets the AvgSeqDiskBytesWritePerSec.
        /// </summary>
        public string AvgSeqDiskBytesWritePerSec { get; set; }

        /// <summary>
        /// Gets or sets the AvgRandomDiskBytesReadPerSec.
        /// </summary>
        public string AvgRandomDiskBytesReadPerSec { get; set; }

        /// <summary>
        /// Gets or sets the AvgRandomDiskBytesWritePerSec.
        /// </summary>
        public string AvgRandomDiskBytesWritePerSec { get; set; }

        /// <summary>
        /// Gets or sets the SecsPerSequentialRead.
        /// </summary>
        public string SecsPerSequentialRead { get; set; }

        /// <summary>
        /// Gets or sets the SecsPerSequentialWrite.
        /// </summary>
        public string SecsPerSequentialWrite { get; set; }

        /// <summary>
        /// Gets or sets the SecsPerRandomRead.
        /// </summary>
        public string SecsPerRandomRead { get; set; }

        /// <summary>
        /// Gets or sets the SecsPerRandomWrite.
        /// </summary>
        public string SecsPerRandomWrite { get; set; }
        
        /// <summary>
        /// Gets or sets the Disk_DevID from the Name.
        /// </summary>
        public string Disk_DevID { get; set; }

        /// <summary>
        /// Gets or sets the Model.
        /// </summary>
        public string Model { get; set; }

        /// <summary>
        /// Gets or sets the InterfaceType.
        /// </summary>
        public string InterfaceType { get; set; }
        
        /// <summary>
        /// Gets or sets the IsDirtyBitSet.
        /// </summary>
        public AttributeValueStatus IsDirtyBitSet { get; set; }

        /// <summary>
        /// Gets or sets the EventType array.
        /// </summary>
        public EventType[] Events { get; set; }

        /// <summary>
        /// Gets the IsEventsPanelVisible.
        /// </summary>
        public string IsEventsPanelVisible
        {
            get
            {
                // Events must not be null; a null array throws here. The panel is collapsed when
                // events exist and is visible when the array is empty, so it works as the
                // placeholder shown when there are no events.
                if (this.Events.GetLength(0) > 0)
                {
                    return Resources.Strings.Text_Collapsed;
                }

                return Resources.Strings.Text_Visible;
            }
        }

        /// <summary>
        /// Gets the IsEventsGridVisible.
        /// </summary>
        public string IsEventsGridVisible
        {
            get
            {
                // This is the inverse of IsEventsPanelVisible, so exactly one of the panel and the
                // grid is visible at a time.
                if (this.Events.GetLength(0) == 0)
                {
                    return Resources.Strings.Text_Collapsed;
                }

                return Resources.Strings.Text_Visible;
            }
        }
    }

    /// <summary>
    /// Class object used to represent Tape Statistics
    /// </summary>
    class TapePerformanceStatistics
    {
        /// <summary>
        /// Gets or sets the Name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the Model.
        /// </summary>
        public string Model { get; set; }

        /// <summary>
        /// Gets or sets the Supportability.
        /// </summary>
        public AttributeValueStatus Supportability { get; set; }
        
        /// <summary>
        /// Gets or sets the Compression.
        /// </summary>
        public AttributeValueText compression { get; set; }

        /// <summary>
        /// Gets or sets the supportability for Block Transfer Size
        /// </summary>
        public AttributeValueStatus BlockTransferSize { get; set; }

        /// <summary>
        /// Gets or sets the ECC.
        /// </summary>
        public AttributeValueText ECC { get; set; }

        /// <summary>
        /// Gets or sets the MinBlockSize.
        /// </summary>
        public string MinBlockSize { get; set; }

        /// <summary>
        /// Gets or sets the MaxBlockSize.
        /// </summary>
        public string MaxBlockSize { get; set; }

        /// <summary>
        /// Gets or sets the MaxPartitionCount.
        /// </summary>
        public ulong MaxPartitionCount { get; set; }

        /// <summary>
        /// Gets or sets the EventType array.
        /// </summary>
        public EventType[] Events { get; set; }

        /// <summary>
        /// Gets the IsEventsPanelVisible.
        /// </summary>
        public string IsEventsPanelVisible
        {
            get
            {
                // Events must be assigned before binding; a null array throws here. The panel
                // shows only when there are no events.
                if (this.Events.GetLength(0) > 0)
                {
                    return Resources.Strings.Text_Collapsed;
                }

                return Resources.Strings.Text_Visible;
            }
        }

        /// <summary>
        /// Gets the IsEventsGridVisible.
        /// </summary>
        public string IsEventsGridVisible
        {
            get
            {
                // This is the inverse of the panel check, so the grid shows only when there are
                // events.
                if (this.Events.GetLength(0) == 0)
                {
                    return Resources.Strings.Text_Collapsed;
                }

                return Resources.Strings.Text_Visible;
            }
        }
    }

    /// <summary>
    /// Represents NetworkInterfaceConfiguration
    /// </summary>
    class NetworkPerformanceStatistics
    {
        /// <summary>
        /// Gets or sets the NetworkInterfaceCardCount.
        /// </summary>
        public AttributeValueStatus NetworkInterfaceCardCount{ get; set; }

        /// <summary>
        /// Gets or sets the NetworkInformation array.
        /// </summary>
        public NetworkInformation[] NetworkInfoList { get; set; }

        /// <summary>
        /// Gets the IsNetworkPanelVisible.
        /// </summary>
        public string IsNetworkPanelVisible
        {
            get
            {
                // NetworkInfoList must not be null. The panel is visible only when no adapters are
                // listed.
                if (this.NetworkInfoList.GetLength(0) > 0)
                {
                    return Resources.Strings.Text_Collapsed;
                }

                return Resources.Strings.Text_Visible;
            }
        }

        /// <summary>
        /// Gets the IsNetworkGridVisible.
        /// </summary>
        public string IsNetworkGridVisible
        {
            get
            {
                // This is the inverse of IsNetworkPanelVisible, so the adapter grid shows only
                // when at least one adapter is listed.
                if (this.NetworkInfoList.GetLength(0) == 0)
                {
                    return Resources.Strings.Text_Collapsed;
                }

                return Resources.Strings.Text_Visible;
            }
        }
    }
 
    /// <summary>
    /// Represents Network Card details
    /// </summary>
    class NetworkInformation
    {
        /// <summary>
        /// Gets or sets the Index.
        /// </summary>
        public uint Index { get; set; }

        /// <summary>
        /// Gets or sets the Win2K3_ScalableNetworkPack.
        /// </summary>
        public AttributeValueStatus Win2K3ScalableNetworkPack { get; set; }

        /// <summary>
        /// Gets or sets the LinkSpeed.
        /// </summary>
        public string LinkSpeed { get; set; }
        
        /// <summary>
        /// Gets or sets the MacAddress.
        /// </summary>
        public string MacAddress { get; set; }

        /// <summary>
        /// Gets or sets the AdapterType.
        /// </summary>
        public string AdapterType { get; set; }
        
        /// <summary>
        /// Gets or sets the ProductName.
        /// </summary>
        public string ProductName { get; set; }
        
        /// <summary>
        /// Gets or sets the PhysicalAdapter.
        /// </summary>
        public string PhysicalAdapter { get; set; }
        
        /// <summary>
        /// Gets or sets the PowerManagementSupported.
        /// </summary>
        public string PowerManagementSupported { get; set; }

        /// <summary>
        /// Gets or sets the Manufacturer.
        /// </summary>
        public string Manufacturer { get; set; }
        
        /// <summary>
        /// Gets or sets the Name.
        /// </summary>
        public string Name { get; set; }
        
        /// <summary>
        /// Gets or sets the IpAddress.
        /// </summary>
        public string IPAddress { get; set; }
    }

    /// <summary>
    /// Represents SoftwarePerformanceStatistics
    /// </summary>
    class SoftwarePerformanceStatistics
    {
        /// <summary>
        /// Gets or sets the PresenceOfAntivirus.
        /// </summary>
        public AttributeValueStatus PresenceOfAntivirus { get; set; }

        /// <summary>
        /// Gets or sets the Is Trend Micro Present.
        /// </summary>
        public AttributeValueStatus PresenceOfTrendMicroOfficeScan { get; set; }

        /// <summary>
        /// Gets or sets the IsReactivationRequired.
        /// </summary>
        public AttributeValueStatus IsRebootRequired { get; set; }

        /// <summary>
        /// Gets or sets the TCPOffloadEngine.
        /// </summary>
        public AttributeValueStatus TCPOffloadEngine { get; set; }
    }

    /// <summary>
    /// Represents Environmnetal parameters
    /// </summary>
    class EnvPerformanceStatistics
    {
        /// <summary>
        /// Gets the Cpu Core Count.
        /// </summary>
        public uint CpuCore
        {
            get
            {
                // The logical processor count is preferred. When it is 0, CpuCount is used
                // instead, so a machine reporting 8 logical processors and 2 CPUs counts as 8.
                if (this.LogicalProcessors > 0)
                {
                    return this.LogicalProcessors;
                }

                return this.CpuCount;
            }
        }

        /// <summary>
        /// Gets or sets the OS.
        /// </summary>
        public string OS { get; set; }

        /// <summary>
        /// Gets or sets the CpuCount.
        /// </summary>
        public uint CpuCount { get; set; }
        
        /// <summary>
        /// Gets or sets the LogicalProcessors.
        /// </summary>
        public uint LogicalProcessors { get; set; }
        
        /// <summary>
        /// Gets or sets the Core.
        /// </summary>
        public uint Core { get; set; }

        /// <summary>
        /// Gets or sets the Make.
        /// </summary>
        public string Make { get; set; }

        /// <summary>
        /// Gets or sets the Model.
        /// </summary>
        public string Model { get; set; }

        /// <summary>
        /// Gets or sets the Manufacturer.
        /// </summary>
        public string Manufacturer { get; set; }

        /// <summary>
        /// Gets or sets the Architecture.
        /// </summary>
        public string Architecture { get; set; }

        /// <summary>
        /// Gets or sets the MachineType.
        /// </summary>
        public string MachineType { get; set; }

        /// <summary>
        /// Gets or sets the RamSize.
        /// </summary>
        public string RAMSize { get; set; }
        
        /// <summary>
        /// Gets or sets the AvailableRamSizeInGB.
        /// </summary>
        public uint AvailableRAMSizeInGB { get; set; }

        /// <summary>
        /// Gets or sets the TotalRamSizeInGB.
        /// </summary>
        public uint TotalRAMSizeInGB { get; set; }
        
        /// <summary>
        /// Gets or sets the RamSizeUsedByOSInGB.
        /// </summary>
        public uint RAMSizeUsedByOSInGB { get; set; }

        /// <summary>
        /// Gets or sets the GRT_compatibility_support.
        /// </summary>
        public AttributeValueStatus BE_compatibility_support
        {
            get
            {
                // The result starts as not recommended and is raised only when every nested
                // condition holds.
                AttributeValueStatus attributeValueStatus = new AttributeValueStatus();
                attributeValueStatus.Value = Resources.Strings.Text_NotRecommended;
                attributeValueStatus.Status = false;

                /*
                Recommended for Architecture type of x32 and x64 (both included in a logic below.
                (Recommended no of core >=2 and RAM size >= 4 GB)
                */
                if (this.SupportedOS.Status.HasValue && this.SupportedOS.Status.Value)
                {
                    // Architecture is compared as the exact strings "32" or "64". Any other
                    // spelling, such as "x64", is rejected.
                    if (("32" == this.Architecture) || ("64" == this.Architecture))
                    {
                        // The thresholds use available RAM, not total RAM. For example, 4 cores
                        // with 3 GB available still gives not recommended.
                        if ((this.CpuCore >= 2) && (this.AvailableRAMSizeInGB >= 4))
                        {
                            attributeValueStatus.Value = Resources.Strings.Text_Recommended;
                            attributeValueStatus.Status = true;
                        }
                    }
                }

                return attributeValueStatus;
            }
        }

        /// <summary>
        /// Gets or sets the GRT_withDedup_compatibility_support.
        /// </summary>
        public AttributeValueStatus BEwithDedup_compatibility_support
        {
            get
            {
                AttributeValueStatus attributeValueStatus = new AttributeValueStatus();
                attributeValueStatus.Value = Resources.Strings.Text_NotRecommended;
                attributeValueStatus.Status = false;

                /*
                Only Recommended for Architecture type of x64 only.  x32 is not supported for Dedup installation.
                x32 will show Not Recommended in GradeField.
                (Recommended no of core >=4 and RAM size >= 8 GB)
                */
                if (this.SupportedOS.Status.HasValue && this.SupportedOS.Status.Value)
                {
                    if ((Architecture == "64") || (Architecture == "64"))
                    {
                        // The thresholds here are higher than the plain check: at least 4 cores
                        // and at least 8 GB of available RAM.
                        if ((this.CpuCore >= 4) && (this.AvailableRAMSizeInGB >= 8))
                        {
                            attributeValueStatus.Value = Resources.Strings.Text_Recommended;
                            attributeValueStatus.Status = true;
                        }
                    }
                }

                return attributeValueStatus;
            }
        }

        /// <summary>
        /// Gets the BEwithCASO_compatibility_support.
        /// </summary>
        public AttributeValueStatus BEwithCASO_compatibility_support
        {
            get
            {
                AttributeValueStatus attributeValueStatus = new AttributeValueStatus();
                attributeValueStatus.Value = Resources.Strings.Text_NotRecommended;
                attributeValueStatus.Status = false;

                /*
                Only Recommended for Architecture type of x64 only.
                x32 will show Not Recommended in GradeField.
                (Recommended no of core >=2 and RAM size >= 4 GB)                
                 */
                if (this.SupportedOS.Status.HasValue && this.SupportedOS.Status.Value)
                {
                    // Recommended for x64
                    if ((Architecture == "64") || (Architecture == "64"))
                    {
                        // The thresholds match BE_compatibility_support, but only the "64"
                        // architecture passes here.
                        if ((this.CpuCore >= 2) && (this.AvailableRAMSizeInGB >= 4))
                        {
                            attributeValueStatus.Value = Resources.Strings.Text_Recommended;
                            attributeValueStatus.Status = true;
                        }
                    }
                }

                return attributeValueStatus;
            }
        }

        /// <summary>
        /// Gets the DedupStorageSupport.
        /// Data = AvailRAM / 1.5 in TB
        /// </summary>
        public string DedupStorageSupport
        {
            get
            {
                string result = string.Empty;
                if (this.AvailableRAMSizeInGB > 0)
                {
                    // The uint is promoted to double before dividing, so no integer truncation
                    // happens. For example, 8 GB gives 5.333, shown as "5.33 TB ".
                    double Couldbe = this.AvailableRAMSizeInGB / 1.5;

                    // Need to convert this into string with 2 decimal digits
                    result = string.Format("{0:0.##} TB ", Couldbe);
                }

                // With 0 GB available the result is an empty string rather than "0 TB".
                return result;
            }
        }

        /// <summary>
        /// Gets the IsDedupStorageSupportVisible.
        /// </summary>
        public string IsDedupStorageSupportVisible
        {
            get
            {
                // This recomputes the whole dedup check each time it is read, so visibility
                // follows the current OS, architecture, core count and RAM values.
                if (this.BEwithDedup_compatibility_support.Status.HasValue && this.BEwithDedup_compatibility_support.Status.Value)
                {
                    return Resources.Strings.Text_Visible;
                }

                return Resources.Strings.Text_Collapsed;
            }
        }

        /// <summary>
        /// Gets the CPU_Grade.
        /// </summary>
        public Grade CPU_grade
        {
            get
            {
                Grade grade = Grade.NOT_SUITABLE;
                // Core bands are: below 2 not suitable, 2–3 good, 4–15 very good, 16 or more
                // excellent.
                if (this.CpuCore < 2)
                {
                    grade = Grade.NOT_SUITABLE;
                }
                else if (this.CpuCore < 4)
                {
                    grade = Grade.GOOD;
                }
                else if (this.CpuCore < 16)
                {
                    grade = Grade.VERY_GOOD;
                }
                else
                {
                    grade = Grade.EXCELLENT;
                }

                return grade;
            }
        }

        /// <summary>
        /// Gets the CPU_GradeColor
        /// </summary>
        public Brush CPU_GradeColor
        {
            get
            {
                Color fillcolor = GetGradeColor(this.CPU_grade);
                return new SolidColorBrush(fillcolor);
            }
        }

        /// <summary>
        /// Gets the RAM_Grade.
        /// </summary>
        public Grade RAM_grade
        {
            get
            {
                Grade grade = Grade.NOT_SUITABLE;

                // Available RAM bands are: below 4 GB not suitable, 4–7 good, 8–47 very good, 48
                // or more excellent.
                if (this.AvailableRAMSizeInGB < 4)
                {
                    grade = Grade.NOT_SUITABLE;
                }
                else if (this.AvailableRAMSizeInGB < 8)
                {
                    grade = Grade.GOOD;
                }
                else if (this.AvailableRAMSizeInGB < 48)
                {
                    grade = Grade.VERY_GOOD;
                }
                else
                {
                    grade = Grade.EXCELLENT;
                }

                return grade;
            }
        }

        /// <summary>
        /// Gets the RAM_GradeColor.
        /// </summary>
        public Brush RAM_GradeColor
        {
            get
            {
                Color fillcolor = GetGradeColor(this.RAM_grade);
                return new SolidColorBrush(fillcolor);
            }
        }

        /// <summary>
        /// Gets the SupportedOS.
        /// </summary>
        public AttributeValueStatus SupportedOS
        {
            get
            {
                AttributeValueStatus supportedOS = new AttributeValueStatus();
                supportedOS.Value = this.OS;

                // The OS counts as supported when its name contains "server" in any case. OS must
                // not be null.
                if (this.OS.ToLower().Contains("server"))
                {
                    supportedOS.Status = true;
                }
                else
                {
                    supportedOS.Status = false;
                }

                return supportedOS;
            }
        }
        #region Machine_Grade
        /// <summary>
        /// Gets the Machine_Grade.
        /// - Logic behind Grading is 
        ///   1) OS is Supported ==> Grade can be Possible else NotSuitable
        ///   2) Grading is minium of CPU Grade and RAM Grade.
        /// </summary>
        public Grade Machine_grade
        {
            get
            {
                Grade machineGrade = Grade.NOT_SUITABLE;
                if (this.SupportedOS.Status.HasValue && this.SupportedOS.Status.Value)
                {
                    // This picks the lower of the two grades by their integer order, so it relies
                    // on the Grade enum rising from NOT_SUITABLE to EXCELLENT. For example, CPU
                    // excellent and RAM good gives good.
                    machineGrade = (int)this.CPU_grade <= (int)this.RAM_grade ? this.CPU_grade : this.RAM_grade;
                }

                return machineGrade;
            }
        }

        /// <summary>
        /// Gets the Machine_GradeColor.
        /// </summary>
        public Brush MachineGradeColor
        {
            get
            {
                Color fillcolor = GetGradeColor(this.Machine_grade);
                return new SolidColorBrush(fillcolor);
            }
        }
        #endregion

        /// <summary>
        /// Function to determine the grade for CPU/RAM/Machine - are passed as parameter.
        /// </summary>
        /// <param name="grade">
        /// <paramref name="grade"/>.Grade
        /// </param>
        /// <returns>
        /// color - Color
        /// </returns>
        private Color GetGradeColor(Grade grade)
        {
            // Red is the default, so any grade not listed below is drawn as not suitable.
            Color color = Color.FromRgb(255, 0, 0);
            switch (grade)
            {
                case Grade.NOT_SUITABLE:
                    color = Color.FromRgb(255, 0, 0);
                    break;
                case Grade.GOOD:
                    color = Color.FromRgb(0, 102, 255);
                    break;
                case Grade.VERY_GOOD:
                    color = Color.FromRgb(164, 200, 78);
                    break;
                case Grade.EXCELLENT:
                    color = Color.FromRgb(0, 153, 51);
                    break;
            }

            return color;
        }
    }

    /// <summary>
    /// Represents Hardware Performance Statistics
    /// </summary>
    class HardwarePerformanceStatistics
    {
        /// <summary>
        /// Gets or sets the Volume_Array.
        /// </summary>
        public VolumePerformanceStatistics[] VolumeList { get; set; }

        /// <summary>
        /// Gets or sets the Tape_Array.
        /// </summary>
        public TapePerformanceStatistics[] TapeList { get; set; }

        /// <summary>
        /// Gets or sets the HCLsupportDate.
        /// </summary>
        public string HCLsupportDate { get; set; }

        /// <summary>
        /// Gets the IsTapePanelVisible.
        /// </summary>
        public string IsTapePanelVisible
        {
            get
            {
                if (this.TapeList.GetLength(0) > 0)
                {
                    return Resources.Strings.Text_Collapsed;
                }

                return Resources.Strings.Text_Visible;
            }
        }

        /// <summary>
        /// Gets the IsTapeGridVisible.
        /// </summary>
        public string IsTapeGridVisible
        {
            get
            {
                if (this.TapeList.GetLength(0) == 0)
                {
                    return Resources.Strings.Text_Collapsed;
                }

                return Resources.Strings.Text_Visible;
            }
        }

        /// <summary>
        /// Gets the IsVolumePanelVisible.
        /// </summary>
        public string IsVolumePanelVisible
        {
            get
            {
                if (this.VolumeList.GetLength(0) > 0)
                {
                    return Resources.Strings.Text_Collapsed;
                }

                return Resources.Strings.Text_Visible;
            }
        }

        /// <summary>
        /// Gets the IsVolumeGridVisible.
        /// </summary>
        public string IsVolumeGridVisible
        {
            get
            {
                if (this.VolumeList.GetLength(0) == 0)
                {
                    return Resources.Strings.Text_Collapsed;
                }

                return Resources.Strings.Text_Visible;
            }
        }
    }
}
