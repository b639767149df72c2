namespace Priletra.emaw.Core.emaw216
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FeststellungFoerderbedarfABHTyp))]
    public partial class FeststellungFoerderbedarfTyp : EreignisMitReaktionTyp
    {
        
        private DatumsbereichTyp foerderdauerField;
        
        private DatumTyp antragstellungbeiagenturField;
        
        private string massnahmezielField;
        
        private string bemerkungcosachField;
        
        private KundendatenTyp kundendatenField;
        
        public override EreignisArtTyp Art
        {
            get
            {
                return EreignisArtTyp.FeststellungFoerderbedarfABH;
            }
        }
        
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
        public DatumTyp antragstellungbeiagentur
        {
            get
            {
                return this.antragstellungbeiagenturField;
            }
            set
            {
                this.antragstellungbeiagenturField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public abstract partial class FeststellungFoerderbedarfABHTyp : FeststellungFoerderbedarfTyp
    {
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
