namespace Priletra.emaw.Core.emaw212;

[System.Serializable]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
public class AGHAblehnungAustrittTyp : EreignisOhneReaktionTyp {
    
    private AustrittAblehnungAGHTyp begruendungField;
    
    private EreignisTyp ereignisField;
    
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public AustrittAblehnungAGHTyp begruendung {
        get {
            return this.begruendungField;
        }
        set {
            this.begruendungField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public EreignisTyp ereignis {
        get {
            return this.ereignisField;
        }
        set {
            this.ereignisField = value;
        }
    }
}
