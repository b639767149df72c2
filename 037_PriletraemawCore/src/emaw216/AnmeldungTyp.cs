namespace Priletra.emaw.Core.emaw216
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungBeiTraegerTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungREHATyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungAMPTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungABHTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungBVBTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungBAETyp))]
    public abstract partial class AnmeldungTyp : EreignisMitReaktionTyp
    {
        
        private DatumsbereichTyp foerderdauerField;
        
        private string massnahmezielField;
        
        private FoerderzielABHTyp foerderzielABHField;
        private bool foerderzielABHFieldSpecified;
        
        private string bemerkungcosachField;
        
        private KundendatenTyp kundendatenField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public DatumsbereichTyp foerderdauer
        {
            get
            {
                return this.foerderdauerField;
            }
            set
            {
                this.foerderdauerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string massnahmeziel
        {
            get
            {
                return this.massnahmezielField;
            }
            set
            {
                this.massnahmezielField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public FoerderzielABHTyp foerderzielABH
        {
            get
            {
                return this.foerderzielABHField;
            }
            set
            {
                this.foerderzielABHField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool foerderzielABHSpecified
        {
            get
            {
                return this.foerderzielABHFieldSpecified;
            }
            set
            {
                this.foerderzielABHFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string bemerkungcosach
        {
            get
            {
                return this.bemerkungcosachField;
            }
            set
            {
                this.bemerkungcosachField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public KundendatenTyp kundendaten
        {
            get
            {
                return this.kundendatenField;
            }
            set
            {
                this.kundendatenField = value;
            }
        }
    }
}
