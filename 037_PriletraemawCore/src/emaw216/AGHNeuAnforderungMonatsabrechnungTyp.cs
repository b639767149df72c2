namespace Priletra.emaw.Core.emaw216
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="AGH-Neu-AnforderungMonatsabrechnungTyp", Namespace="http://ba.emaw.types")]
    public partial class AGHNeuAnforderungMonatsabrechnungTyp : AbrechnungAGHTyp
    {
        /// <remarks/>
        public override EreignisArtTyp Art
        {
            get
            {
                return EreignisArtTyp.AGHNeuAnforderungMonatsabrechnung;
            }
        }
        
        private AnforderungsArtTyp anforderungsartField;
        
        private AGHTeilnehmerAnforderungAbrechnungTyp[] teilnehmerField;
        
        /// <remarks/>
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
        
        /// <remarks/>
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
