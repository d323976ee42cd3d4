using System.Xml.Serialization;
/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public partial class MachineDisk
{

    private string freeSpaceField;

    private string totalSpaceField;

    private string avgSeqDiskBytesReadPerSecField;

    private string avgSeqDiskBytesWritePerSecField;

    private string avgRandomDiskBytesReadPerSecField;

    private string avgRandomDiskBytesWritePerSecField;

    private string secsPerSequentialReadField;

    private string secsPerSequentialWriteField;

    private string secsPerRandomReadField;

    private string secsPerRandomWriteField;

    private string blockSizeField;

    private string makeField;

    private string disk_DevIDField;

    private string modelField;

    private string interfaceTypeField;

    private string driveTypeField;

    private bool compressionField;

    private bool compressionFieldSpecified;

    private bool dirtyBitSetField;

    private bool dirtyBitSetFieldSpecified;

    private bool encryptionField;

    private bool encryptionFieldSpecified;

    private uint rAIDLevelField;

    private bool rAIDLevelFieldSpecified;

    private bool defragmentationField;

    private bool defragmentationFieldSpecified;

    private bool diskWriteCacheField;

    private bool diskWriteCacheFieldSpecified;

    private bool diskReadCacheField;

    private bool diskReadCacheFieldSpecified;

    private string fileCountField;

    private EventType[] eventsField;

    private ThroughPutType readThroughputField;

    private ThroughPutType writeThroughputField;

    private bool dedupeTestField;

    private bool dedupeTestFieldSpecified;

    private bool pathValidationField;

    private bool pathValidationFieldSpecified;

    private bool createDirectoryField;

    private bool createDirectoryFieldSpecified;

    private bool diskSpaceField;

    private bool diskSpaceFieldSpecified;

    private bool volumeInformationField;

    private bool volumeInformationFieldSpecified;

    private bool queryDOSdevicesField;

    private bool queryDOSdevicesFieldSpecified;

    private bool traverseVolumeInfoField;

    private bool traverseVolumeInfoFieldSpecified;

    private bool memoryMappedFilesField;

    private bool memoryMappedFilesFieldSpecified;

    private bool reparsePointsField;

    private bool reparsePointsFieldSpecified;

    private bool sparseFilesField;

    private bool sparseFilesFieldSpecified;

    private bool b2DPreallocationField;

    private bool b2DPreallocationFieldSpecified;

    private bool randomIOField;

    private bool randomIOFieldSpecified;

    private bool defaultB2DconfigurationField;

    private bool defaultB2DconfigurationFieldSpecified;

    private bool readBufferB2DconfigurationField;

    private bool readBufferB2DconfigurationFieldSpecified;

    private bool noWriteBufferingB2DconfigurationField;

    private bool noWriteBufferingB2DconfigurationFieldSpecified;

    private bool fileHandlesField;

    private bool fileHandlesFieldSpecified;

    private bool cleanupDirectoryField;

    private bool cleanupDirectoryFieldSpecified;

    private string nameField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string FreeSpace
    {
        get
        {
            return this.freeSpaceField;
        }
        set
        {
            this.freeSpaceField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string TotalSpace
    {
        get
        {
            return this.totalSpaceField;
        }
        set
        {
            this.totalSpaceField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string AvgSeqDiskBytesReadPerSec
    {
        get
        {
            return this.avgSeqDiskBytesReadPerSecField;
        }
        set
        {
            this.avgSeqDiskBytesReadPerSecField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string AvgSeqDiskBytesWritePerSec
    {
        get
        {
            return this.avgSeqDiskBytesWritePerSecField;
        }
        set
        {
            this.avgSeqDiskBytesWritePerSecField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string AvgRandomDiskBytesReadPerSec
    {
        get
        {
            return this.avgRandomDiskBytesReadPerSecField;
        }
        set
        {
            this.avgRandomDiskBytesReadPerSecField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string AvgRandomDiskBytesWritePerSec
    {
        get
        {
            return this.avgRandomDiskBytesWritePerSecField;
        }
        set
        {
            this.avgRandomDiskBytesWritePerSecField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string SecsPerSequentialRead
    {
        get
        {
            return this.secsPerSequentialReadField;
        }
        set
        {
            this.secsPerSequentialReadField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string SecsPerSequentialWrite
    {
        get
        {
            return this.secsPerSequentialWriteField;
        }
        set
        {
            this.secsPerSequentialWriteField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string SecsPerRandomRead
    {
        get
        {
            return this.secsPerRandomReadField;
        }
        set
        {
            this.secsPerRandomReadField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string SecsPerRandomWrite
    {
        get
        {
            return this.secsPerRandomWriteField;
        }
        set
        {
            this.secsPerRandomWriteField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string BlockSize
    {
        get
        {
            return this.blockSizeField;
        }
        set
        {
            this.blockSizeField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string Make
    {
        get
        {
            return this.makeField;
        }
        set
        {
            this.makeField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string Disk_DevID
    {
        get
        {
            return this.disk_DevIDField;
        }
        set
        {
            this.disk_DevIDField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string Model
    {
        get
        {
            return this.modelField;
        }
        set
        {
            this.modelField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string InterfaceType
    {
        get
        {
            return this.interfaceTypeField;
        }
        set
        {
            this.interfaceTypeField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string DriveType
    {
        get
        {
            return this.driveTypeField;
        }
        set
        {
            this.driveTypeField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool Compression
    {
        get
        {
            return this.compressionField;
        }
        set
        {
            this.compressionField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool CompressionSpecified
    {
        get
        {
            return this.compressionFieldSpecified;
        }
        set
        {
            this.compressionFieldSpecified = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool DirtyBitSet
    {
        get
        {
            return this.dirtyBitSetField;
        }
        set
        {
            this.dirtyBitSetField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool DirtyBitSetSpecified
    {
        get
        {
            return this.dirtyBitSetFieldSpecified;
        }
        set
        {
            this.dirtyBitSetFieldSpecified = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool Encryption
    {
        get
        {
            return this.encryptionField;
        }
        set
        {
            this.encryptionField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool EncryptionSpecified
    {
        get
        {
            return this.encryptionFieldSpecified;
        }
        set
        {
            this.encryptionFieldSpecified = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public uint RAIDLevel
    {
        get
        {
            return this.rAIDLevelField;
        }
        set
        {
            this.rAIDLevelField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool RAIDLevelSpecified
    {
        get
        {
            return this.rAIDLevelFieldSpecified;
        }
        set
        {
            this.rAIDLevelFieldSpecified = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool Defragmentation
    {
        get
        {
            return this.defragmentationField;
        }
        set
        {
            this.defragmentationField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool DefragmentationSpecified
    {
        get
        {
            return this.defragmentationFieldSpecified;
        }
        set
        {
            this.defragmentationFieldSpecified = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool DiskWriteCache
    {
        get
        {
            return this.diskWriteCacheField;
        }
        set
        {
            this.diskWriteCacheField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool DiskWriteCacheSpecified
    {
        get
        {
            return this.diskWriteCacheFieldSpecified;
        }
        set
        {
            this.diskWriteCacheFieldSpecified = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool DiskReadCache
    {
        get
        {
            return this.diskReadCacheField;
        }
        set
        {
            this.diskReadCacheField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool DiskReadCacheSpecified
    {
        get
        {
            return this.diskReadCacheFieldSpecified;
        }
        set
        {
            this.diskReadCacheFieldSpecified = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string FileCount
    {
        get
        {
            return this.fileCountField;
        }
        set
        {
            this.fileCountField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    [System.Xml.Serialization.XmlArrayItemAttribute("Event", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
    public EventType[] Events
    {
        get
        {
            return this.eventsField;
        }
        set
        {
            this.eventsField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public ThroughPutType ReadThroughput
    {
        get
        {
            return this.readThroughputField;
        }
        set
        {
            this.readThroughputField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public ThroughPutType WriteThroughput
    {
        get
        {
            return this.writeThroughputField;
        }
        set
        {
            this.writeThroughputField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool DedupeTest
    {
        get
        {
            return this.dedupeTestField;
        }
        set
        {
            this.dedupeTestField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool DedupeTestSpecified
    {
        get
        {
            return this.dedupeTestFieldSpecified;
        }
        set
        {
            this.dedupeTestFieldSpecified = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool PathValidation
    {
        get
        {
            return this.pathValidationField;
        }
        set
        {
            this.pathValidationField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool PathValidationSpecified
    {
        get
        {
            return this.pathValidationFieldSpecified;
        }
        set
        {
            this.pathValidationFieldSpecified = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool CreateDirectory
    {
        get
        {
            return this.createDirectoryField;
        }
        set
        {
            this.createDirectoryField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool CreateDirectorySpecified
    {
        get
        {
            return this.createDirectoryFieldSpecified;
        }
        set
        {
            this.createDirectoryFieldSpecified = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool DiskSpace
    {
        get
        {
            return this.diskSpaceField;
        }
        set
        {
            this.diskSpaceField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool DiskSpaceSpecified
    {
        get
        {
            return this.diskSpaceFieldSpecified;
        }
        set
        {
            this.diskSpaceFieldSpecified = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool VolumeInformation
    {
        get
        {
            return this.volumeInformationField;
        }
        set
        {
            this.volumeInformationField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool VolumeInformationSpecified
    {
        get
        {
            return this.volumeInformationFieldSpecified;
        }
        set
        {
            this.volumeInformationFieldSpecified = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool QueryDOSdevices
    {
        get
        {
            return this.queryDOSdevicesField;
        }
        set
        {
            this.queryDOSdevicesField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool QueryDOSdevicesSpecified
    {
        get
        {
            return this.queryDOSdevicesFieldSpecified;
        }
        set
        {
            this.queryDOSdevicesFieldSpecified = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool TraverseVolumeInfo
    {
        get
        {
            return this.traverseVolumeInfoField;
        }
        set
        {
            this.traverseVolumeInfoField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool TraverseVolumeInfoSpecified
    {
        get
        {
            return this.traverseVolumeInfoFieldSpecified;
        }
        set
        {
            this.traverseVolumeInfoFieldSpecified = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool MemoryMappedFiles
    {
        get
        {
            return this.memoryMappedFilesField;
        }
        set
        {
            this.memoryMappedFilesField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool MemoryMappedFilesSpecified
    {
        get
        {
            return this.memoryMappedFilesFieldSpecified;
        }
        set
        {
            this.memoryMappedFilesFieldSpecified = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool ReparsePoints
    {
        get
        {
            return this.reparsePointsField;
        }
        set
        {
            this.reparsePointsField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool ReparsePointsSpecified
    {
        get
        {
            return this.reparsePointsFieldSpecified;
        }
        set
        {
            this.reparsePointsFieldSpecified = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool SparseFiles
    {
        get
        {
            return this.sparseFilesField;
        }
        set
        {
            this.sparseFilesField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool SparseFilesSpecified
    {
        get
        {
            return this.sparseFilesFieldSpecified;
        }
        set
        {
            this.sparseFilesFieldSpecified = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool B2DPreallocation
    {
        get
        {
            return this.b2DPreallocationField;
        }
        set
        {
            this.b2DPreallocationField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool B2DPreallocationSpecified
    {
        get
        {
            return this.b2DPreallocationFieldSpecified;
        }
        set
        {
            this.b2DPreallocationFieldSpecified = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool RandomIO
    {
        get
        {
            return this.randomIOField;
        }
        set
        {
            this.randomIOField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool RandomIOSpecified
    {
        get
        {
            return this.randomIOFieldSpecified;
        }
        set
        {
            this.randomIOFieldSpecified = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool DefaultB2Dconfiguration
    {
        get
        {
            return this.defaultB2DconfigurationField;
        }
        set
        {
            this.defaultB2DconfigurationField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool DefaultB2DconfigurationSpecified
    {
        get
        {
            return this.defaultB2DconfigurationFieldSpecified;
        }
        set
        {
            this.defaultB2DconfigurationFieldSpecified = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool ReadBufferB2Dconfiguration
    {
        get
        {
            return this.readBufferB2DconfigurationField;
        }
        set
        {
            this.readBufferB2DconfigurationField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool ReadBufferB2DconfigurationSpecified
    {
        get
        {
            return this.readBufferB2DconfigurationFieldSpecified;
        }
        set
        {
            this.readBufferB2DconfigurationFieldSpecified = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool NoWriteBufferingB2Dconfiguration
    {
        get
        {
            return this.noWriteBufferingB2DconfigurationField;
        }
        set
        {
            this.noWriteBufferingB2DconfigurationField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool NoWriteBufferingB2DconfigurationSpecified
    {
        get
        {
            return this.noWriteBufferingB2DconfigurationFieldSpecified;
        }
        set
        {
            this.noWriteBufferingB2DconfigurationFieldSpecified = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool FileHandles
    {
        get
        {
            return this.fileHandlesField;
        }
        set
        {
            this.fileHandlesField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool FileHandlesSpecified
    {
        get
        {
            return this.fileHandlesFieldSpecified;
        }
        set
        {
            this.fileHandlesFieldSpecified = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool CleanupDirectory
    {
        get
        {
            return this.cleanupDirectoryField;
        }
        set
        {
            this.cleanupDirectoryField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool CleanupDirectorySpecified
    {
        get
        {
            return this.cleanupDirectoryFieldSpecified;
        }
        set
        {
            this.cleanupDirectoryFieldSpecified = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string Name
    {
        get
        {
            return this.nameField;
        }
        set
        {
            this.nameField = value;
        }
    }
}
