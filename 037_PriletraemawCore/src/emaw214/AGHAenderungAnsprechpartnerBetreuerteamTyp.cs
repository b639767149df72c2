namespace Priletra.emaw.Core.emaw214 {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AGHAenderungAnsprechpartnerBetreuerteamTyp : EreignisOhneReaktionTyp {
        
        private AGHKontaktTyp kontaktbetreuerteamField;
        
        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AGHAenderungAnsprechpartnerBetreuerteam;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public AGHKontaktTyp kontaktbetreuerteam {
            get {
                return this.kontaktbetreuerteamField;
            }
            set {
                this.kontaktbetreuerteamField = value;
            }
        }
    }
}
