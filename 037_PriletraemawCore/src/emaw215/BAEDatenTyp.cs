namespace Priletra.emaw.Core.emaw215
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BVBDatenTyp))]
    public partial class BAEDatenTyp
    {
        
        private string foerderbedarfField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string foerderbedarf
        {
            get
            {
                return this.foerderbedarfField;
            }
            set
            {
                this.foerderbedarfField = value;
            }
        }
    }
}
