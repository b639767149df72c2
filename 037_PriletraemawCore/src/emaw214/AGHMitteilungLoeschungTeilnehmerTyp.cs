namespace Priletra.emaw.Core.emaw214 {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AGHMitteilungLoeschungTeilnehmerTyp : EreignisOhneReaktionTyp {
        
        private HinweisTyp hinweisField;
        
        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AGHMitteilungLoeschungTeilnehmer;
            }
        }
        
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
}
