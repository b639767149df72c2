namespace Priletra.emaw.Core.emaw211
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="AGH-Neu-AnforderungMonatsabrechnungTyp", Namespace="http://ba.emaw.types")]
    public partial class AGHNeuAnforderungMonatsabrechnungTyp : AbrechnungAGHTyp
    {

        private AnforderungsArtTyp anforderungsartField;

        private AGHTeilnehmerAnforderungAbrechnungTyp[] teilnehmerField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public AnforderungsArtTyp anforderungsart
        {
            get
            {
                return this.anforderungsartField;
            }
            set
            {
                this.anforderungsartField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("teilnehmer", Order=1)]
        public AGHTeilnehmerAnforderungAbrechnungTyp[] teilnehmer
        {
            get
            {
                return this.teilnehmerField;
            }
            set
            {
                this.teilnehmerField = value;
            }
        }
    }
}
