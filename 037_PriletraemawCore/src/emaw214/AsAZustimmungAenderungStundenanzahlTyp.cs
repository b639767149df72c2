namespace Priletra.emaw.Core.emaw214 {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AsAZustimmungAenderungStundenanzahlTyp : EreignisOhneReaktionTyp {
        
        private string begruendungField;
        
        private EreignisTyp ereignisField;
        
        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AsAZustimmungAenderungStundenanzahl;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string begruendung {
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
}
