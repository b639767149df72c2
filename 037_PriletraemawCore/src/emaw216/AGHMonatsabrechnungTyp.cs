namespace Priletra.emaw.Core.emaw216
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AGHMonatsabrechnungTyp : AbrechnungAGHTyp
    {
        /// <remarks/>
        public override EreignisArtTyp Art
        {
            get
            {
                return EreignisArtTyp.AGHMonatsabrechnung;
            }
        }
        
        private TnAbrechnungTyp[] teilnehmerField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("teilnehmer", Order=0)]
        public TnAbrechnungTyp[] teilnehmer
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
