namespace Priletra.emaw.Core.emaw212;

[System.Serializable]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
public class QualifikationsTyp {
    
    private string schulabschlussField;
    
    private string notenField;
    
    private string berufsausbildungField;
    
    private string qualifikationField;
    
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public string schulabschluss {
        get {
            return this.schulabschlussField;
        }
        set {
            this.schulabschlussField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public string noten {
        get {
            return this.notenField;
        }
        set {
            this.notenField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public string berufsausbildung {
        get {
            return this.berufsausbildungField;
        }
        set {
            this.berufsausbildungField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=3)]
    public string qualifikation {
        get {
            return this.qualifikationField;
        }
        set {
            this.qualifikationField = value;
        }
    }
}
