#pragma warning disable 1591

namespace Priletra.emaw.Core.emaw212 {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AGHZusageTraegerTyp : EreignisMitReaktionTyp {
        
        private DatumsbereichTyp foerderdauerField;
        
        private DatumsbereichTyp foerderdauerneuField;
        
        private VorkommaNachkommaTyp individuellewochenstundenField;
        
        private VorkommaNachkommaTyp individuellewochenstundenneuField;
        
        private KundeZeitverteilungTyp zeitverteilungField;
        
        private KundeZeitverteilungTyp zeitverteilungneuField;
        
        private bool zeitverteilungneuFieldSpecified;
        
        private ArbeitszeitFormTyp arbeitszeitformField;
        
        private bool arbeitszeitformFieldSpecified;
        
        private ArbeitszeitFormTyp arbeitszeitformneuField;
        
        private bool arbeitszeitformneuFieldSpecified;
        
        private ZeitbereichTyp regelmaessigearbeitszeitField;
        
        private ZeitbereichTyp regelmaessigearbeitszeitneuField;
        
        private WochentagTyp[] regelmaessigearbeitstageField;
        
        private WochentagTyp[] regelmaessigearbeitstageneuField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public DatumsbereichTyp foerderdauer {
            get {
                return this.foerderdauerField;
            }
            set {
                this.foerderdauerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("foerderdauer-neu", Order=1)]
        public DatumsbereichTyp foerderdauerneu {
            get {
                return this.foerderdauerneuField;
            }
            set {
                this.foerderdauerneuField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public VorkommaNachkommaTyp individuellewochenstunden {
            get {
                return this.individuellewochenstundenField;
            }
            set {
                this.individuellewochenstundenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("individuellewochenstunden-neu", Order=3)]
        public VorkommaNachkommaTyp individuellewochenstundenneu {
            get {
                return this.individuellewochenstundenneuField;
            }
            set {
                this.individuellewochenstundenneuField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public KundeZeitverteilungTyp zeitverteilung {
            get {
                return this.zeitverteilungField;
            }
            set {
                this.zeitverteilungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("zeitverteilung-neu", Order=5)]
        public KundeZeitverteilungTyp zeitverteilungneu {
            get {
                return this.zeitverteilungneuField;
            }
            set {
                this.zeitverteilungneuField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool zeitverteilungneuSpecified {
            get {
                return this.zeitverteilungneuFieldSpecified;
            }
            set {
                this.zeitverteilungneuFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public ArbeitszeitFormTyp arbeitszeitform {
            get {
                return this.arbeitszeitformField;
            }
            set {
                this.arbeitszeitformField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool arbeitszeitformSpecified {
            get {
                return this.arbeitszeitformFieldSpecified;
            }
            set {
                this.arbeitszeitformFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("arbeitszeitform-neu", Order=7)]
        public ArbeitszeitFormTyp arbeitszeitformneu {
            get {
                return this.arbeitszeitformneuField;
            }
            set {
                this.arbeitszeitformneuField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool arbeitszeitformneuSpecified {
            get {
                return this.arbeitszeitformneuFieldSpecified;
            }
            set {
                this.arbeitszeitformneuFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public ZeitbereichTyp regelmaessigearbeitszeit {
            get {
                return this.regelmaessigearbeitszeitField;
            }
            set {
                this.regelmaessigearbeitszeitField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("regelmaessigearbeitszeit-neu", Order=9)]
        public ZeitbereichTyp regelmaessigearbeitszeitneu {
            get {
                return this.regelmaessigearbeitszeitneuField;
            }
            set {
                this.regelmaessigearbeitszeitneuField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=10)]
        [System.Xml.Serialization.XmlArrayItemAttribute("arbeitstag", IsNullable=false)]
        public WochentagTyp[] regelmaessigearbeitstage {
            get {
                return this.regelmaessigearbeitstageField;
            }
            set {
                this.regelmaessigearbeitstageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute("regelmaessigearbeitstage-neu", Order=11)]
        [System.Xml.Serialization.XmlArrayItemAttribute("arbeitstag", IsNullable=false)]
        public WochentagTyp[] regelmaessigearbeitstageneu {
            get {
                return this.regelmaessigearbeitstageneuField;
            }
            set {
                this.regelmaessigearbeitstageneuField = value;
            }
        }
    }
}

#pragma warning restore 1591
