namespace Priletra.emaw.Core.emaw215
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class KontaktOptionalTyp
    {
        
        private AnredeTyp anredeField;
        
        private bool anredeFieldSpecified;
        
        private string nameField;
        
        private string vornameField;
        
        private KommunikationswegeTyp kommunikationField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public AnredeTyp anrede
        {
            get
            {
                return this.anredeField;
            }
            set
            {
                this.anredeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool anredeSpecified
        {
            get
            {
                return this.anredeFieldSpecified;
            }
            set
            {
                this.anredeFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string vorname
        {
            get
            {
                return this.vornameField;
            }
            set
            {
                this.vornameField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public KommunikationswegeTyp kommunikation
        {
            get
            {
                return this.kommunikationField;
            }
            set
            {
                this.kommunikationField = value;
            }
        }
    }
}
