namespace Priletra.emaw.Core.emaw211 {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class GeburtsDatumTyp {
        
        private string tagField;
        
        private string monatField;
        
        private string jahrField;
        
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

        public GeburtsDatumTyp()
        { }

        public GeburtsDatumTyp(System.DateTime RealDate)
        {
            jahr = RealDate.Year.ToString();
            monat = RealDate.Month.ToString();
            tag = RealDate.Day.ToString();
        }

        public override string ToString()
        {
            return (new System.DateTime?(ToDate()))?.ToShortDateString();
        }

        public System.DateTime ToDate()
        {
            int y, m, d;
            if (!int.TryParse(jahr, out y)) return default;
            if (!int.TryParse(monat, out m)) return default;
            if (!int.TryParse(tag, out d)) return default;
            if (y == 0 || m == 0 || d == 0) return default;

            return new System.DateTime(y, m, d);
        }
    }
}
