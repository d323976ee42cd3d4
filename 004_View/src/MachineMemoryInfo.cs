using System.Xml.Serialization;
/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public partial class MachineMemoryInfo
{

    private string rAMSizeField;

    private MachineMemoryInfoPageFile pageFileField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string RAMSize
    {
        get
        {
            return this.rAMSizeField;
        }
        set
        {
            this.rAMSizeField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public MachineMemoryInfoPageFile PageFile
    {
        get
        {
            return this.pageFileField;
        }
        set
        {
            this.pageFileField = value;
        }
    }
}
