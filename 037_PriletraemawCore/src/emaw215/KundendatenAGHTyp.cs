namespace Priletra.emaw.Core.emaw215
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class KundendatenAGHTyp
    {
        
        private GeburtsDatumTyp geburtsdatumField;
        
        private AdresseTyp adresseField;
        
        private BetreuerdatenTyp betreuerdatenField;
        
        private EinsatzTyp teilnahmeField;
        
        private VorkommaNachkommaTyp individuellewochenstundenField;
        
        private KundeZeitverteilungTyp zeitverteilungField;
        
        private ArbeitszeitFormTyp arbeitszeitformField;
        
        private bool arbeitszeitformFieldSpecified;
        
        private ZeitbereichTyp regelmaessigearbeitszeitField;
        
        private WochentagTyp[] regelmaessigearbeitstageField;
        
        private VorkommaNachkommaTyp individuellemaeField;
        
        private VorkommaNachkommaTyp individuellefahrkostenField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public EinsatzTyp teilnahme
        {
            get
            {
                return this.teilnahmeField;
            }
            set
            {
                this.teilnahmeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public VorkommaNachkommaTyp individuellewochenstunden
        {
            get
            {
                return this.individuellewochenstundenField;
            }
            set
            {
                this.individuellewochenstundenField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public KundeZeitverteilungTyp zeitverteilung
        {
            get
            {
                return this.zeitverteilungField;
            }
            set
            {
                this.zeitverteilungField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public ArbeitszeitFormTyp arbeitszeitform
        {
            get
            {
                return this.arbeitszeitformField;
            }
            set
            {
                this.arbeitszeitformField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool arbeitszeitformSpecified
        {
            get
            {
                return this.arbeitszeitformFieldSpecified;
            }
            set
            {
                this.arbeitszeitformFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public ZeitbereichTyp regelmaessigearbeitszeit
        {
            get
            {
                return this.regelmaessigearbeitszeitField;
            }
            set
            {
                this.regelmaessigearbeitszeitField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=8)]
        [System.Xml.Serialization.XmlArrayItemAttribute("arbeitstag", IsNullable=false)]
        public WochentagTyp[] regelmaessigearbeitstage
        {
            get
            {
                return this.regelmaessigearbeitstageField;
            }
            set
            {
                this.regelmaessigearbeitstageField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public VorkommaNachkommaTyp individuellemae
        {
            get
            {
                return this.individuellemaeField;
            }
            set
            {
                this.individuellemaeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public VorkommaNachkommaTyp individuellefahrkosten
        {
            get
            {
                return this.individuellefahrkostenField;
            }
            set
            {
                this.individuellefahrkostenField = value;
            }
        }
    }
}
