using Priletra.emaw.Core.emaw212;
namespace Priletra.emaw.Core.emaw211 {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class AustrittBNFTyp : EreignisOhneReaktionTyp {
        
        private DatumTyp letztertagField;

        private BooleanStringTyp zielerreichtField;

        private BeendigungTyp beendigungField;

        private KuendigungTyp kuendigungField;

        private VerbleibTyp verbleibField;

        private ErgebnisAusbildungTyp ergebnisausbildungField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public DatumTyp letztertag {
            get {
                return this.letztertagField;
            }
            set {
                this.letztertagField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public BooleanStringTyp zielerreicht {
            get {
                return this.zielerreichtField;
            }
            set {
                this.zielerreichtField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public BeendigungTyp beendigung {
            get {
                return this.beendigungField;
            }
            set {
                this.beendigungField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public KuendigungTyp kuendigung {
            get {
                return this.kuendigungField;
            }
            set {
                this.kuendigungField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public VerbleibTyp verbleib {
            get {
                return this.verbleibField;
            }
            set {
                this.verbleibField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public ErgebnisAusbildungTyp ergebnisausbildung {
            get {
                return this.ergebnisausbildungField;
            }
            set {
                this.ergebnisausbildungField = value;
            }
        }
    }
}
