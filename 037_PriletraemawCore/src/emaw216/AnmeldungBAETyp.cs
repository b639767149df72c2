namespace Priletra.emaw.Core.emaw216
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AnmeldungBAETyp : AnmeldungBeiTraegerTyp
    {
        /// <remarks/>
        public override EreignisArtTyp Art
        {
            get
            {
                return EreignisArtTyp.AnmeldungBAE;
            }
        }
        
        private BAEDatenTyp baedatenField;
        
        private BerufsbezeichnungTyp berufsbezeichnungField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public BAEDatenTyp baedaten
        {
            get
            {
                return this.baedatenField;
            }
            set
            {
                this.baedatenField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public BerufsbezeichnungTyp berufsbezeichnung
        {
            get
            {
                return this.berufsbezeichnungField;
            }
            set
            {
                this.berufsbezeichnungField = value;
            }
        }
    }
}
