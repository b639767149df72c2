using Priletra.emaw.Core.emaw214;
namespace Priletra.emaw.Core.emaw211
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FeststellungFoerderbedarfABHTyp))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class FeststellungFoerderbedarfTyp : EreignisMitReaktionTyp
    {

        private DatumsbereichTyp foerderdauerField;

        private DatumTyp antragstellungbeiagenturField;

        private string massnahmezielField;

        private string bemerkungcosachField;

        private KundendatenTyp kundendatenField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public DatumsbereichTyp foerderdauer
        {
            get
            {
                return this.foerderdauerField;
            }
            set
            {
                this.foerderdauerField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public DatumTyp antragstellungbeiagentur
        {
            get
            {
                return this.antragstellungbeiagenturField;
            }
            set
            {
                this.antragstellungbeiagenturField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string massnahmeziel
        {
            get
            {
                return this.massnahmezielField;
            }
            set
            {
                this.massnahmezielField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string bemerkungcosach
        {
            get
            {
                return this.bemerkungcosachField;
            }
            set
            {
                this.bemerkungcosachField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public KundendatenTyp kundendaten
        {
            get
            {
                return this.kundendatenField;
            }
            set
            {
                this.kundendatenField = value;
            }
        }
    }
}
