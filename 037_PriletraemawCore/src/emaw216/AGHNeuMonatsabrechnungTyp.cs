namespace Priletra.emaw.Core.emaw216
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="AGH-Neu-MonatsabrechnungTyp", Namespace="http://ba.emaw.types")]
    public partial class AGHNeuMonatsabrechnungTyp : AbrechnungAGHTyp
    {
        /// <remarks/>
        public override EreignisArtTyp Art
        {
            get
            {
                return EreignisArtTyp.AGHNeuMonatsabrechnung;
            }
        }
        
        private AGHTeilnehmerAbrechnungTyp[] teilnehmerField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("teilnehmer", Order=0)]
        public AGHTeilnehmerAbrechnungTyp[] teilnehmer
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
