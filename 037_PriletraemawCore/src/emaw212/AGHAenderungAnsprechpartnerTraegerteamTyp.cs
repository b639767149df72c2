namespace Priletra.emaw.Core.emaw212;

[System.Serializable]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
public class AGHAenderungAnsprechpartnerTraegerteamTyp : EreignisOhneReaktionTyp {
    
    private AGHKontaktTyp kontaktagtraegerteamField;
    
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public AGHKontaktTyp kontaktagtraegerteam {
        get {
            return this.kontaktagtraegerteamField;
        }
        set {
            this.kontaktagtraegerteamField = value;
        }
    }
}
