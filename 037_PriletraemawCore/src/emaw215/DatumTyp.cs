namespace Priletra.emaw.Core.emaw215
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public partial class DatumTyp
    {
        private string tagField;
        private string monatField;
        private string jahrField;


        public DatumTyp()
        {
        }

        public DatumTyp(System.DateTime Datum)
        {
            this.tag = Datum.Day.ToString();
            this.monat = Datum.Month.ToString();
            this.jahr = Datum.Year.ToString();
        }

        public DatumTyp(DatumTyp Datum)
        {
            this.tag = Datum.tag;
            this.monat = Datum.monat;
            this.jahr = Datum.jahr;
        }


        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "nonNegativeInteger", Order = 0)]
        public string tag
        {
            get
            {
                return this.tagField;
            }
            set
            {
                this.tagField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "nonNegativeInteger", Order = 1)]
        public string monat
        {
            get
            {
                return this.monatField;
            }
            set
            {
                this.monatField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "nonNegativeInteger", Order = 2)]
        public string jahr
        {
            get
            {
                return this.jahrField;
            }
            set
            {
                this.jahrField = value;
            }
        }

        public override string ToString()
        {
            return ToDate().ToShortDateString();
        }

        public System.DateTime ToDate()
        {
            int j;
            int m;
            int t;
            if (!int.TryParse(this.jahr, out j)) return new System.DateTime();
            if (!int.TryParse(this.monat, out m)) return new System.DateTime();
            if (!int.TryParse(this.tag, out t)) return new System.DateTime();
            if (j == 0 || m == 0 || t == 0) return new System.DateTime();
            return new System.DateTime(j, m, t);
        }
    }
}
