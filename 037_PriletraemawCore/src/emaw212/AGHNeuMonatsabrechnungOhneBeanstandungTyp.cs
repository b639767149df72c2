namespace Priletra.emaw.Core.emaw212;

[System.Serializable]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(TypeName="AGH-Neu-MonatsabrechnungOhneBeanstandungTyp", Namespace="http://ba.emaw.types")]
public class AGHNeuMonatsabrechnungOhneBeanstandungTyp : EreignisOhneReaktionTyp {
    
    private string jahrField;
    
    private string monatField;
    
    [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=0)]
    public string jahr {
        get {
            return this.jahrField;
        }
        set {
            this.jahrField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=1)]
    public string monat {
        get {
            return this.monatField;
        }
        set {
            this.monatField = value;
        }
    }
}
