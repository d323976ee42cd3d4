using System.Xml.Serialization;
/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public partial class NICDetails
{

    private string nICSettingField;

    private uint allocatedPortsCountField;

    private bool allocatedPortsCountFieldSpecified;

    private uint indexField;

    private bool indexFieldSpecified;

    private string speedField;

    private bool tCPOffloadEngineStatusField;

    private bool tCPOffloadEngineStatusFieldSpecified;

    private bool win2K3ScalableNetworkPackField;

    private bool win2K3ScalableNetworkPackFieldSpecified;

    private string adapterTypeField;

    private string productNameField;

    private bool physicalAdapterField;

    private bool physicalAdapterFieldSpecified;

    private bool powerManagementSupportedField;

    private bool powerManagementSupportedFieldSpecified;

    private string macAddressField;

    private string manufacturerField;

    private string nameField;

    private string iPAddressField;

    private ThroughPutType networkThroughputField;

    private EventType[] eventsField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string NICSetting
    {
        get
        {
            return this.nICSettingField;
        }
        set
        {
            this.nICSettingField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public uint AllocatedPortsCount
    {
        get
        {
            return this.allocatedPortsCountField;
        }
        set
        {
            this.allocatedPortsCountField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool AllocatedPortsCountSpecified
    {
        get
        {
            return this.allocatedPortsCountFieldSpecified;
        }
        set
        {
            this.allocatedPortsCountFieldSpecified = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public uint Index
    {
        get
        {
            return this.indexField;
        }
        set
        {
            this.indexField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool IndexSpecified
    {
        get
        {
            return this.indexFieldSpecified;
        }
        set
        {
            this.indexFieldSpecified = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string Speed
    {
        get
        {
            return this.speedField;
        }
        set
        {
            this.speedField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool TCPOffloadEngineStatus
    {
        get
        {
            return this.tCPOffloadEngineStatusField;
        }
        set
        {
            this.tCPOffloadEngineStatusField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool TCPOffloadEngineStatusSpecified
    {
        get
        {
            return this.tCPOffloadEngineStatusFieldSpecified;
        }
        set
        {
            this.tCPOffloadEngineStatusFieldSpecified = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool Win2K3ScalableNetworkPack
    {
        get
        {
            return this.win2K3ScalableNetworkPackField;
        }
        set
        {
            this.win2K3ScalableNetworkPackField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool Win2K3ScalableNetworkPackSpecified
    {
        get
        {
            return this.win2K3ScalableNetworkPackFieldSpecified;
        }
        set
        {
            this.win2K3ScalableNetworkPackFieldSpecified = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string AdapterType
    {
        get
        {
            return this.adapterTypeField;
        }
        set
        {
            this.adapterTypeField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string ProductName
    {
        get
        {
            return this.productNameField;
        }
        set
        {
            this.productNameField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool PhysicalAdapter
    {
        get
        {
            return this.physicalAdapterField;
        }
        set
        {
            this.physicalAdapterField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool PhysicalAdapterSpecified
    {
        get
        {
            return this.physicalAdapterFieldSpecified;
        }
        set
        {
            this.physicalAdapterFieldSpecified = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool PowerManagementSupported
    {
        get
        {
            return this.powerManagementSupportedField;
        }
        set
        {
            this.powerManagementSupportedField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool PowerManagementSupportedSpecified
    {
        get
        {
            return this.powerManagementSupportedFieldSpecified;
        }
        set
        {
            this.powerManagementSupportedFieldSpecified = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string MacAddress
    {
        get
        {
            return this.macAddressField;
        }
        set
        {
            this.macAddressField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string Manufacturer
    {
        get
        {
            return this.manufacturerField;
        }
        set
        {
            this.manufacturerField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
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

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string IPAddress
    {
        get
        {
            return this.iPAddressField;
        }
        set
        {
            this.iPAddressField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public ThroughPutType NetworkThroughput
    {
        get
        {
            return this.networkThroughputField;
        }
        set
        {
            this.networkThroughputField = value;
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
}
