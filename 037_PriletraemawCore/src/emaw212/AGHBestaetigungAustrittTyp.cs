namespace Priletra.emaw.Core.emaw212;

[System.Serializable]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
public class AGHBestaetigungAustrittTyp : EreignisOhneReaktionTyp {
    
    private EreignisTyp ereignisField;
    
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public EreignisTyp ereignis {
        get {
            return this.ereignisField;
        }
        set {
            this.ereignisField = value;
        }
    }
}
