#pragma warning disable 1591

namespace Priletra.emaw.Core.emaw216 {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class KooperationBetriebV2Typ : EreignisOhneReaktionTyp {
        
        private string betriebField;
        
        private string betriebsnummerField;
        
        private KooperationBetriebDokumentTyp artDokumentField;
        
        private KontaktOptionalTyp ansprechpartnerField;
        
        private DatumsbereichTyp zeitraumField;

        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.KooperationBetriebV2;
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
        public KooperationBetriebDokumentTyp artDokument {
            get {
                return this.artDokumentField;
            }
            set {
                this.artDokumentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public KontaktOptionalTyp ansprechpartner {
            get {
                return this.ansprechpartnerField;
            }
            set {
                this.ansprechpartnerField = value;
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
