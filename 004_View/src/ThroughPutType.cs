using System.Xml.Serialization;
/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public partial class ThroughPutType
{

    private ulong processedBytesField;

    private ulong elapsedTimeField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public ulong ProcessedBytes
    {
        get
        {
            return this.processedBytesField;
        }
        set
        {
            this.processedBytesField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public ulong ElapsedTime
    {
        get
        {
            return this.elapsedTimeField;
        }
        set
        {
            this.elapsedTimeField = value;
        }
    }
}
