namespace Priletra.emaw.Core.emaw215
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public partial class DatumsbereichTyp
    {

        private DatumTyp vonField;

        private DatumTyp bisField;

        public DatumsbereichTyp()
        {
        }

        public DatumsbereichTyp(DatumsbereichTyp Bereich)
        {
            von = new DatumTyp(Bereich.von);
            bis = new DatumTyp(Bereich.bis);
        }

        public DatumsbereichTyp(System.DateTime From, System.DateTime To)
        {
            this.von = new DatumTyp(From);
            this.bis = new DatumTyp(To);
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public DatumTyp von
        {
            get
            {
                return this.vonField;
            }
            set
            {
                this.vonField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public DatumTyp bis
        {
            get
            {
                return this.bisField;
            }
            set
            {
                this.bisField = value;
            }
        }
    }
}
