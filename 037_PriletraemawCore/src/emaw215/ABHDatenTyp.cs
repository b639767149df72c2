namespace Priletra.emaw.Core.emaw215
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class ABHDatenTyp
    {
        
        private string ausbildungsberufField;
        
        private string ausbildungsbetriebField;
        
        private string stunden_gesamtField;
        
        private string stunden_foerderbereichField;
        
        private string stunden_lage_verteilungField;
        
        private BooleanStringTyp soz_paed_betreuungField;
        
        private bool soz_paed_betreuungFieldSpecified;
        
        private BooleanStringTyp berufspraktische_inhalteField;
        
        private bool berufspraktische_inhalteFieldSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string ausbildungsberuf
        {
            get
            {
                return this.ausbildungsberufField;
            }
            set
            {
                this.ausbildungsberufField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string ausbildungsbetrieb
        {
            get
            {
                return this.ausbildungsbetriebField;
            }
            set
            {
                this.ausbildungsbetriebField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string stunden_gesamt
        {
            get
            {
                return this.stunden_gesamtField;
            }
            set
            {
                this.stunden_gesamtField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string stunden_foerderbereich
        {
            get
            {
                return this.stunden_foerderbereichField;
            }
            set
            {
                this.stunden_foerderbereichField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string stunden_lage_verteilung
        {
            get
            {
                return this.stunden_lage_verteilungField;
            }
            set
            {
                this.stunden_lage_verteilungField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public BooleanStringTyp soz_paed_betreuung
        {
            get
            {
                return this.soz_paed_betreuungField;
            }
            set
            {
                this.soz_paed_betreuungField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool soz_paed_betreuungSpecified
        {
            get
            {
                return this.soz_paed_betreuungFieldSpecified;
            }
            set
            {
                this.soz_paed_betreuungFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public BooleanStringTyp berufspraktische_inhalte
        {
            get
            {
                return this.berufspraktische_inhalteField;
            }
            set
            {
                this.berufspraktische_inhalteField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool berufspraktische_inhalteSpecified
        {
            get
            {
                return this.berufspraktische_inhalteFieldSpecified;
            }
            set
            {
                this.berufspraktische_inhalteFieldSpecified = value;
            }
        }
    }
}
