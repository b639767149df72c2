namespace Priletra.emaw.Core.emaw215
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public partial class PhaseIZustimmungTyp : EreignismitBezugTyp
    {

        private string begruendungField;

        public override EreignisArtTyp Art
        {
            get
            {
                return EreignisArtTyp.PhaseIZustimmung;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public string begruendung
        {
            get
            {
                return this.begruendungField;
            }
            set
            {
                this.begruendungField = value;
            }
        }
    }
}
