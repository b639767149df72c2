namespace Priletra.emaw.Core.emaw215
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class KundendatenTyp
    {
        
        private BooleanStringTyp allgemeinerteilnehmerField;
        
        private bool allgemeinerteilnehmerFieldSpecified;
        
        private GeburtsDatumTyp geburtsdatumField;
        
        private string referenznrField;
        
        private AdresseTyp adresseField;
        
        private string adressezusatzField;
        
        private KommunikationswegeTyp kommunikationField;
        
        private BooleanStringTyp betreuerField;
        
        private BetreuerdatenTyp betreuerdatenField;
        
        private QualifikationsTyp qualifikationField;
        
        private RechtskreisTyp rechtskreisField;
        
        private bool rechtskreisFieldSpecified;
        
        private string svnummerField;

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
        public GeburtsDatumTyp geburtsdatum
        {
            get
            {
                return this.geburtsdatumField;
            }
            set
            {
                this.geburtsdatumField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string referenznr
        {
            get
            {
                return this.referenznrField;
            }
            set
            {
                this.referenznrField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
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
        public BooleanStringTyp betreuer
        {
            get
            {
                return this.betreuerField;
            }
            set
            {
                this.betreuerField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public QualifikationsTyp qualifikation
        {
            get
            {
                return this.qualifikationField;
            }
            set
            {
                this.qualifikationField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public RechtskreisTyp rechtskreis
        {
            get
            {
                return this.rechtskreisField;
            }
            set
            {
                this.rechtskreisField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool rechtskreisSpecified
        {
            get
            {
                return this.rechtskreisFieldSpecified;
            }
            set
            {
                this.rechtskreisFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string svnummer
        {
            get
            {
                return this.svnummerField;
            }
            set
            {
                this.svnummerField = value;
            }
        }
    }
}
