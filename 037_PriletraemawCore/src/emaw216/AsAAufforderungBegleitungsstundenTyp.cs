namespace Priletra.emaw.Core.emaw216
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AsAAufforderungBegleitungsstundenTyp : BegleitungsstundenTyp
    {
        /// <remarks/>
        public override EreignisArtTyp Art
        {
            get
            {
                return EreignisArtTyp.AsAAufforderungBegleitungsstunden;
            }
        }
        
        private TnBegleitungsstundenTyp[] teilnehmerField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("teilnehmer", Order=0)]
        public TnBegleitungsstundenTyp[] teilnehmer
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
