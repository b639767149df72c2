namespace Priletra.emaw.Core.emaw212;

[System.Serializable]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
public class AGHErledigungMassnahmeberichtTyp : EreignisOhneReaktionTyp {
    
    private DatumTyp erledigungsdatumField;
    
    private EreignisTyp ereignisField;
    
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public DatumTyp erledigungsdatum {
        get {
            return this.erledigungsdatumField;
        }
        set {
            this.erledigungsdatumField = value;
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
