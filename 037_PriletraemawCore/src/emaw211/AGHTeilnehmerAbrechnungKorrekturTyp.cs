using Priletra.emaw.Core.emaw212;
namespace Priletra.emaw.Core.emaw211 {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class AGHTeilnehmerAbrechnungKorrekturTyp : TnAbrechnungBasisTyp {
        
        private KorrekturDatumTyp eintrittField;
        
        private KorrekturDatumTyp austrittField;
        
        private KorrekturVorkommaNachkommaTyp tnstundenmonatlichField;
        
        private AGHKorrekturTeilnahmeTageTyp tntField;
        
        private KorrekturTageTyp teilnehmerplatz_anerkanntField;
        
        private KorrekturVorkommaNachkommaTyp fahrkostenmonatlichField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public KorrekturDatumTyp eintritt {
            get {
                return this.eintrittField;
            }
            set {
                this.eintrittField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public KorrekturDatumTyp austritt {
            get {
                return this.austrittField;
            }
            set {
                this.austrittField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public KorrekturVorkommaNachkommaTyp tnstundenmonatlich {
            get {
                return this.tnstundenmonatlichField;
            }
            set {
                this.tnstundenmonatlichField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public AGHKorrekturTeilnahmeTageTyp tnt {
            get {
                return this.tntField;
            }
            set {
                this.tntField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public KorrekturTageTyp teilnehmerplatz_anerkannt {
            get {
                return this.teilnehmerplatz_anerkanntField;
            }
            set {
                this.teilnehmerplatz_anerkanntField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public KorrekturVorkommaNachkommaTyp fahrkostenmonatlich {
            get {
                return this.fahrkostenmonatlichField;
            }
            set {
                this.fahrkostenmonatlichField = value;
            }
        }
    }
}
