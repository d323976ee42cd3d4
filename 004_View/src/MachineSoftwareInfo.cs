using System.Xml.Serialization;

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public class MachineSoftwareInfo
{
    private MachineSoftwareInfoAntivirus antivirusField;
    
    private bool trendMicroOfficeScanField;
    
    private bool trendMicroOfficeScanFieldSpecified;
    
    private bool rebootRequiredField;
    
    private bool rebootRequiredFieldSpecified;
    
    private EventType[] eventsField;

    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public MachineSoftwareInfoAntivirus Antivirus
    {
        get
        {
            return this.antivirusField;
        }
        set
        {
            this.antivirusField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool TrendMicroOfficeScan
    {
        get
        {
            return this.trendMicroOfficeScanField;
        }
        set
        {
            this.trendMicroOfficeScanField = value;
        }
    }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool TrendMicroOfficeScanSpecified
    {
        get
        {
            return this.trendMicroOfficeScanFieldSpecified;
        }
        set
        {
            this.trendMicroOfficeScanFieldSpecified = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool RebootRequired
    {
        get
        {
            return this.rebootRequiredField;
        }
        set
        {
            this.rebootRequiredField = value;
        }
    }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool RebootRequiredSpecified
    {
        get
        {
            return this.rebootRequiredFieldSpecified;
        }
        set
        {
            this.rebootRequiredFieldSpecified = value;
        }
    }

    [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    [System.Xml.Serialization.XmlArrayItemAttribute("Event", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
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

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public class MachineSoftwareInfoAntivirus
{
    private bool installedField;
    
    private string nameField;

    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool Installed
    {
        get
        {
            return this.installedField;
        }
        set
        {
            this.installedField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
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
