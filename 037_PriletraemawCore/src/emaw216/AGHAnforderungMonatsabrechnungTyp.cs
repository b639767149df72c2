namespace Priletra.emaw.Core.emaw216
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AGHAnforderungMonatsabrechnungTyp : AbrechnungAGHTyp
    {
        /// <remarks/>
        public override EreignisArtTyp Art
        {
            get
            {
                return EreignisArtTyp.AGHAnforderungMonatsabrechnung;
            }
        }
        
        private TnAnforderungAbrechnungTyp[] teilnehmerField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("teilnehmer", Order=0)]
        public TnAnforderungAbrechnungTyp[] teilnehmer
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
