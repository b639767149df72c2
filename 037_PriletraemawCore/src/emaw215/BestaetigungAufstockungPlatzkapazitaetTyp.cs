namespace Priletra.emaw.Core.emaw215
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public partial class BestaetigungAufstockungPlatzkapazitaetTyp : EreignismitBezugTyp
    {

        private DatumsbereichTyp fuerzeitraumvonbisField;

        private string gesamtanzahlneuField;

        public override EreignisArtTyp Art
        {
            get
            {
                return EreignisArtTyp.BestaetigungAufstockungPlatzkapazitaet;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public DatumsbereichTyp fuerzeitraumvonbis
        {
            get
            {
                return this.fuerzeitraumvonbisField;
            }
            set
            {
                this.fuerzeitraumvonbisField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "nonNegativeInteger", Order = 1)]
        public string gesamtanzahlneu
        {
            get
            {
                return this.gesamtanzahlneuField;
            }
            set
            {
                this.gesamtanzahlneuField = value;
            }
        }
    }
}
