using Priletra.emaw.Core.emaw212;
namespace Priletra.emaw.Core.emaw211 {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class AGHTeilnehmerAbrechnungBeanstandungTyp : TnAbrechnungBasisTyp {
        
        private BeanstandungDatumTyp eintrittField;
        
        private BeanstandungDatumTyp austrittField;
        
        private BeanstandungVorkommaNachkommaTyp tnstundenmonatlichField;
        
        private AGHBeanstandungTeilnahmeTageTyp tntField;
        
        private BeanstandungTageTyp teilnehmerplatz_anerkanntField;
        
        private BeanstandungVorkommaNachkommaTyp fahrkostenmonatlichField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public BeanstandungDatumTyp eintritt {
            get {
                return this.eintrittField;
            }
            set {
                this.eintrittField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public BeanstandungDatumTyp austritt {
            get {
                return this.austrittField;
            }
            set {
                this.austrittField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public BeanstandungVorkommaNachkommaTyp tnstundenmonatlich {
            get {
                return this.tnstundenmonatlichField;
            }
            set {
                this.tnstundenmonatlichField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public AGHBeanstandungTeilnahmeTageTyp tnt {
            get {
                return this.tntField;
            }
            set {
                this.tntField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public BeanstandungTageTyp teilnehmerplatz_anerkannt {
            get {
                return this.teilnehmerplatz_anerkanntField;
            }
            set {
                this.teilnehmerplatz_anerkanntField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public BeanstandungVorkommaNachkommaTyp fahrkostenmonatlich {
            get {
                return this.fahrkostenmonatlichField;
            }
            set {
                this.fahrkostenmonatlichField = value;
            }
        }
    }
}
