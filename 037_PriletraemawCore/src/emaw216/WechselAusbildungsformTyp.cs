#pragma warning disable 1591

namespace Priletra.emaw.Core.emaw216 {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class WechselAusbildungsformTyp : EreignisOhneReaktionTyp {
        
        private string betriebField;
        
        private string betriebsnummerField;
        
        private KontaktTyp ansprechpartnerField;
        
        private AusbildungsformTyp ausbildungsformField;
        
        private DatumsbereichTyp zeitraumField;

        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.WechselAusbildungsform;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string betrieb {
            get {
                return this.betriebField;
            }
            set {
                this.betriebField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string betriebsnummer {
            get {
                return this.betriebsnummerField;
            }
            set {
                this.betriebsnummerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public KontaktTyp ansprechpartner {
            get {
                return this.ansprechpartnerField;
            }
            set {
                this.ansprechpartnerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public AusbildungsformTyp ausbildungsform {
            get {
                return this.ausbildungsformField;
            }
            set {
                this.ausbildungsformField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public DatumsbereichTyp zeitraum {
            get {
                return this.zeitraumField;
            }
            set {
                this.zeitraumField = value;
            }
        }
    }
}

#pragma warning restore 1591
