namespace Priletra.emaw.Core.emaw212;

[System.Serializable]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
public class PhaseIAblehnungTyp : EreignismitBezugTyp {
    
    private string begruendungField;
    
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public string begruendung {
        get {
            return this.begruendungField;
        }
        set {
            this.begruendungField = value;
        }
    }
}
