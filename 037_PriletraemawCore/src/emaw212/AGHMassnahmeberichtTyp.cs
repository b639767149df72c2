namespace Priletra.emaw.Core.emaw212;

[System.Serializable]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
public class AGHMassnahmeberichtTyp : EreignisOhneReaktionTyp {
    
    private AGHBerichtTyp berichttypField;
    
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public AGHBerichtTyp berichttyp {
        get {
            return this.berichttypField;
        }
        set {
            this.berichttypField = value;
        }
    }
}
