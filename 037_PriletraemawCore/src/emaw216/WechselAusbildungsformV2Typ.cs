namespace Priletra.emaw.Core.emaw216
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class WechselAusbildungsformV2Typ : EreignisMitReaktionTyp
    {
        /// <remarks/>
        public override EreignisArtTyp Art
        {
            get
            {
                return EreignisArtTyp.WechselAusbildungsformV2;
            }
        }
        
        private string betriebField;
        
        private string betriebsnummerField;
        
        private KontaktOptionalTyp ansprechpartnerField;
        
        private AusbildungsformV2Typ ausbildungsformField;
        
        private DatumsbereichTyp zeitraumField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string betrieb
        {
            get
            {
                return this.betriebField;
            }
            set
            {
                this.betriebField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string betriebsnummer
        {
            get
            {
                return this.betriebsnummerField;
            }
            set
            {
                this.betriebsnummerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public KontaktOptionalTyp ansprechpartner
        {
            get
            {
                return this.ansprechpartnerField;
            }
            set
            {
                this.ansprechpartnerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public AusbildungsformV2Typ ausbildungsform
        {
            get
            {
                return this.ausbildungsformField;
            }
            set
            {
                this.ausbildungsformField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public DatumsbereichTyp zeitraum
        {
            get
            {
                return this.zeitraumField;
            }
            set
            {
                this.zeitraumField = value;
            }
        }
    }
}
