namespace Priletra.emaw.Core.emaw216 {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class DatumTyp {
        
        private string tagField;
        
        private string monatField;
        
        private string jahrField;


        public DatumTyp() { }

        public DatumTyp(System.DateTime Datum) {
            tag = Datum.Day.ToString();
            monat = Datum.Month.ToString();
            jahr = Datum.Year.ToString();
        }

        public DatumTyp(DatumTyp Datum) {
            tag = Datum.tag;
            monat = Datum.monat;
            jahr = Datum.jahr;
        }

        public override string ToString() {
            return ToDate().ToShortDateString();
        }

        public System.DateTime ToDate() {
            if (!int.TryParse(jahr, out int iYear)) {
                return new System.DateTime();
            }
            if (!int.TryParse(monat, out int iMonth)) {
                return new System.DateTime();
            }
            if (!int.TryParse(tag, out int iDay)) {
                return new System.DateTime();
            }
            if (iYear == 0 | iMonth == 0 | iDay == 0) {
                return new System.DateTime();
            }
            return new(iYear, iMonth, iDay);
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=0)]
        public string tag {
            get {
                return this.tagField;
            }
            set {
                this.tagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=1)]
        public string monat {
            get {
                return this.monatField;
            }
            set {
                this.monatField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=2)]
        public string jahr {
            get {
                return this.jahrField;
            }
            set {
                this.jahrField = value;
            }
        }
    }
}
