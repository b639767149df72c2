namespace Priletra.openQcat.Models.V1_1;

using System.Xml.Serialization;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public partial class typeEMAILS {
    
    private string[] eMAILField;
    
    private string[] pUBLIC_KEYField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("EMAIL")]
    public string[] EMAIL {
        get {
            return this.eMAILField;
        }
        set {
            this.eMAILField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("PUBLIC_KEY")]
    public string[] PUBLIC_KEY {
        get {
            return this.pUBLIC_KEYField;
        }
        set {
            this.pUBLIC_KEYField = value;
        }
    }
}
