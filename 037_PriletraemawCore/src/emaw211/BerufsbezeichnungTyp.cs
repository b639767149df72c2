namespace Priletra.emaw.Core.emaw211;

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
public partial class BerufsbezeichnungTyp {
    
    private string dkzField;
    
    private string berufField;
    
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public string dkz {
        get {
            return this.dkzField;
        }
        set {
            this.dkzField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public string beruf {
        get {
            return this.berufField;
        }
        set {
            this.berufField = value;
        }
    }
}
