namespace Priletra.emaw.Core.emaw212;

[System.Serializable]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
public class AGHMitteilungLoeschungTeilnehmerTyp : EreignisOhneReaktionTyp {
    
    private HinweisTyp hinweisField;
    
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public HinweisTyp hinweis {
        get {
            return this.hinweisField;
        }
        set {
            this.hinweisField = value;
        }
    }
}
