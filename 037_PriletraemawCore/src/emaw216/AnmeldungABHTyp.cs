namespace Priletra.emaw.Core.emaw216
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AnmeldungABHTyp : AnmeldungBeiTraegerTyp
    {
        /// <remarks/>
        public override EreignisArtTyp Art
        {
            get
            {
                return EreignisArtTyp.AnmeldungABH;
            }
        }
        
        private ABHDatenTyp abhdatenField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public ABHDatenTyp abhdaten
        {
            get
            {
                return this.abhdatenField;
            }
            set
            {
                this.abhdatenField = value;
            }
        }
    }
}
