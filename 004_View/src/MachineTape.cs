using System.Xml.Serialization;

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public class MachineTape
{
    private string makeField;
    
    private string modelField;
    
    private ulong tapeBlockTransferSizeField;
    
    private bool tapeBlockTransferSizeFieldSpecified;
    
    private ulong minBlockSizeField;
    
    private bool minBlockSizeFieldSpecified;
    
    private ulong maxBlockSizeField;
    
    private bool maxBlockSizeFieldSpecified;
    
    private ulong maxPartitionCountField;
    
    private bool maxPartitionCountFieldSpecified;
    
    private bool compressionField;
    
    private bool compressionFieldSpecified;
    
    private bool eCCField;
    
    private bool eCCFieldSpecified;
    
    private ThroughPutType readThroughputField;
    
    private ThroughPutType writeThroughputField;
    
    private EventType[] eventsField;
    
    private string tapeIdField;

    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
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

    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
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

    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public ulong TapeBlockTransferSize
    {
        get
        {
            return this.tapeBlockTransferSizeField;
        }
        set
        {
            this.tapeBlockTransferSizeField = value;
        }
    }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool TapeBlockTransferSizeSpecified
    {
        get
        {
            return this.tapeBlockTransferSizeFieldSpecified;
        }
        set
        {
            this.tapeBlockTransferSizeFieldSpecified = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public ulong MinBlockSize
    {
        get
        {
            return this.minBlockSizeField;
        }
        set
        {
            this.minBlockSizeField = value;
        }
    }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool MinBlockSizeSpecified
    {
        get
        {
            return this.minBlockSizeFieldSpecified;
        }
        set
        {
            this.minBlockSizeFieldSpecified = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public ulong MaxBlockSize
    {
        get
        {
            return this.maxBlockSizeField;
        }
        set
        {
            this.maxBlockSizeField = value;
        }
    }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool MaxBlockSizeSpecified
    {
        get
        {
            return this.maxBlockSizeFieldSpecified;
        }
        set
        {
            this.maxBlockSizeFieldSpecified = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public ulong MaxPartitionCount
    {
        get
        {
            return this.maxPartitionCountField;
        }
        set
        {
            this.maxPartitionCountField = value;
        }
    }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool MaxPartitionCountSpecified
    {
        get
        {
            return this.maxPartitionCountFieldSpecified;
        }
        set
        {
            this.maxPartitionCountFieldSpecified = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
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

    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool ECC
    {
        get
        {
            return this.eCCField;
        }
        set
        {
            this.eCCField = value;
        }
    }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool ECCSpecified
    {
        get
        {
            return this.eCCFieldSpecified;
        }
        set
        {
            this.eCCFieldSpecified = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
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

    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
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

    [System.Xml.Serialization.XmlArrayItemAttribute("Event", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
    [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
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

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string TapeId
    {
        get
        {
            return this.tapeIdField;
        }
        set
        {
            this.tapeIdField = value;
        }
    }
}
