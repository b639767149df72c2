namespace Priletra.emaw.Core.emaw215
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class KundeKontaktdatenTyp
    {
        
        private BooleanStringTyp allgemeinerteilnehmerField;
        
        private bool allgemeinerteilnehmerFieldSpecified;
        
        private BooleanStringTyp internatField;
        
        private bool internatFieldSpecified;
        
        private AdresseTyp adresseField;
        
        private string adressezusatzField;
        
        private DatumsbereichTyp foerderdauerField;
        
        private KommunikationswegeTyp kommunikationField;
        
        private BetreuerdatenTyp betreuerdatenField;
        
        private BooleanStringTyp statuswartetField;
        
        private DatumTyp warteterfassungsdatumField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public BooleanStringTyp allgemeinerteilnehmer
        {
            get
            {
                return this.allgemeinerteilnehmerField;
            }
            set
            {
                this.allgemeinerteilnehmerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool allgemeinerteilnehmerSpecified
        {
            get
            {
                return this.allgemeinerteilnehmerFieldSpecified;
            }
            set
            {
                this.allgemeinerteilnehmerFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public BooleanStringTyp internat
        {
            get
            {
                return this.internatField;
            }
            set
            {
                this.internatField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool internatSpecified
        {
            get
            {
                return this.internatFieldSpecified;
            }
            set
            {
                this.internatFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public AdresseTyp adresse
        {
            get
            {
                return this.adresseField;
            }
            set
            {
                this.adresseField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string adressezusatz
        {
            get
            {
                return this.adressezusatzField;
            }
            set
            {
                this.adressezusatzField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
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

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public BetreuerdatenTyp betreuerdaten
        {
            get
            {
                return this.betreuerdatenField;
            }
            set
            {
                this.betreuerdatenField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public BooleanStringTyp statuswartet
        {
            get
            {
                return this.statuswartetField;
            }
            set
            {
                this.statuswartetField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public DatumTyp warteterfassungsdatum
        {
            get
            {
                return this.warteterfassungsdatumField;
            }
            set
            {
                this.warteterfassungsdatumField = value;
            }
        }
    }
}
