namespace Priletra.emaw.Core.emaw214 {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AGHVerlaengerungTeilnahmeTyp : EreignisOhneReaktionTyp {
        
        private DatumsbereichTyp foerderdauerbisherField;
        
        private DatumTyp verlaengerungbisField;
        
        private KundendatenAGHTyp kundendatenField;
        
        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AGHVerlaengerungTeilnahme;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("foerderdauer-bisher", Order=0)]
        public DatumsbereichTyp foerderdauerbisher {
            get {
                return this.foerderdauerbisherField;
            }
            set {
                this.foerderdauerbisherField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("verlaengerung-bis", Order=1)]
        public DatumTyp verlaengerungbis {
            get {
                return this.verlaengerungbisField;
            }
            set {
                this.verlaengerungbisField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public KundendatenAGHTyp kundendaten {
            get {
                return this.kundendatenField;
            }
            set {
                this.kundendatenField = value;
            }
        }
    }
}
