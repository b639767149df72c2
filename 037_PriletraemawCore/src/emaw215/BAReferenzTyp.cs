namespace Priletra.emaw.Core.emaw215
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MassnahmereferenzTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TraegerreferenzTyp))]
    public partial class BAReferenzTyp
    {
        private string quelleField;

        private string arbeitsamtsnummerField;

        private string lfdnrField;


        public override string ToString()
        {
            return $"{this.arbeitsamtsnummer}/{this.lfdnr}/{this.quelle}";
        }


        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public string quelle
        {
            get
            {
                return this.quelleField;
            }
            set
            {
                this.quelleField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string arbeitsamtsnummer
        {
            get
            {
                return this.arbeitsamtsnummerField;
            }
            set
            {
                this.arbeitsamtsnummerField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "nonNegativeInteger", Order = 2)]
        public string lfdnr
        {
            get
            {
                return this.lfdnrField;
            }
            set
            {
                this.lfdnrField = value;
            }
        }
    }
}
