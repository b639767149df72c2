namespace Priletra.emaw.Core.emaw214 {
    using System.Xml.Serialization;

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    public partial class AGHAnmeldungTyp : EreignisMitReaktionTyp {
        
        private AnmeldedatenAGHTyp anmeldedatenField;
        
        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AGHAnmeldung;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public AnmeldedatenAGHTyp anmeldedaten {
            get {
                return this.anmeldedatenField;
            }
            set {
                this.anmeldedatenField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    public partial class AGHNichtantrittVonTraegerTyp : EreignisMitReaktionTyp {
        
        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AGHNichtantrittVonTraeger;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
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
        
        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AGHZusageTraeger;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public DatumsbereichTyp foerderdauer {
            get {
                return this.foerderdauerField;
            }
            set {
                this.foerderdauerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("foerderdauer-neu", Order = 1)]
        public DatumsbereichTyp foerderdauerneu {
            get {
                return this.foerderdauerneuField;
            }
            set {
                this.foerderdauerneuField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public VorkommaNachkommaTyp individuellewochenstunden {
            get {
                return this.individuellewochenstundenField;
            }
            set {
                this.individuellewochenstundenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("individuellewochenstunden-neu", Order = 3)]
        public VorkommaNachkommaTyp individuellewochenstundenneu {
            get {
                return this.individuellewochenstundenneuField;
            }
            set {
                this.individuellewochenstundenneuField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public KundeZeitverteilungTyp zeitverteilung {
            get {
                return this.zeitverteilungField;
            }
            set {
                this.zeitverteilungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("zeitverteilung-neu", Order = 5)]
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 6)]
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
        
        [System.Xml.Serialization.XmlElementAttribute("arbeitszeitform-neu", Order = 7)]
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 8)]
        public ZeitbereichTyp regelmaessigearbeitszeit {
            get {
                return this.regelmaessigearbeitszeitField;
            }
            set {
                this.regelmaessigearbeitszeitField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("regelmaessigearbeitszeit-neu", Order = 9)]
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
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    public partial class AnmeldungKontaktTyp : EreignisMitReaktionTyp {
        
        private KundeKontaktdatenTyp kundendatenField;
        
        private KontaktTyp ansprechpartnerbaField;
        
        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AnmeldungKontakt;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public KundeKontaktdatenTyp kundendaten {
            get {
                return this.kundendatenField;
            }
            set {
                this.kundendatenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public KontaktTyp ansprechpartnerba {
            get {
                return this.ansprechpartnerbaField;
            }
            set {
                this.ansprechpartnerbaField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    public partial class AsAAblehnungAenderungStundenanzahlTyp : EreignisMitReaktionTyp {
        
        private string begruendungField;
        
        private EreignisTyp ereignisField;
        
        private AufstockungReduzierungTyp stuetzfoerderunterrichtaufstockungreduzierungField;
        
        private bool stuetzfoerderunterrichtaufstockungreduzierungFieldSpecified;
        
        private VorkommaNachkommaTyp stuetzfoerderunterrichtstundenanzahlField;
        
        private AufstockungReduzierungTyp stabilisierungberufaufstockungreduzierungField;
        
        private bool stabilisierungberufaufstockungreduzierungFieldSpecified;
        
        private VorkommaNachkommaTyp stabilisierungberufstundenanzahlField;
        
        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AsAAblehnungAenderungStundenanzahl;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public string begruendung {
            get {
                return this.begruendungField;
            }
            set {
                this.begruendungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public EreignisTyp ereignis {
            get {
                return this.ereignisField;
            }
            set {
                this.ereignisField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public AufstockungReduzierungTyp stuetzfoerderunterrichtaufstockungreduzierung {
            get {
                return this.stuetzfoerderunterrichtaufstockungreduzierungField;
            }
            set {
                this.stuetzfoerderunterrichtaufstockungreduzierungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool stuetzfoerderunterrichtaufstockungreduzierungSpecified {
            get {
                return this.stuetzfoerderunterrichtaufstockungreduzierungFieldSpecified;
            }
            set {
                this.stuetzfoerderunterrichtaufstockungreduzierungFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public VorkommaNachkommaTyp stuetzfoerderunterrichtstundenanzahl {
            get {
                return this.stuetzfoerderunterrichtstundenanzahlField;
            }
            set {
                this.stuetzfoerderunterrichtstundenanzahlField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public AufstockungReduzierungTyp stabilisierungberufaufstockungreduzierung {
            get {
                return this.stabilisierungberufaufstockungreduzierungField;
            }
            set {
                this.stabilisierungberufaufstockungreduzierungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool stabilisierungberufaufstockungreduzierungSpecified {
            get {
                return this.stabilisierungberufaufstockungreduzierungFieldSpecified;
            }
            set {
                this.stabilisierungberufaufstockungreduzierungFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
        public VorkommaNachkommaTyp stabilisierungberufstundenanzahl {
            get {
                return this.stabilisierungberufstundenanzahlField;
            }
            set {
                this.stabilisierungberufstundenanzahlField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    public partial class AsAAblehnungMeldungBegleitungsstundenTyp : EreignisMitReaktionTyp {
        
        private string begruendungField;
        
        private EreignisTyp ereignisField;
        
        private string cosachidField;
        
        private BegleitungsstundenMonatTyp begleitungsmonatvonField;
        
        private BegleitungsstundenMonatTyp begleitungsmonatbisField;
        
        private string begleitungsstundenmonatField;
        
        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AsAAblehnungMeldungBegleitungsstunden;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public string begruendung {
            get {
                return this.begruendungField;
            }
            set {
                this.begruendungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public EreignisTyp ereignis {
            get {
                return this.ereignisField;
            }
            set {
                this.ereignisField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public string cosachid {
            get {
                return this.cosachidField;
            }
            set {
                this.cosachidField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public BegleitungsstundenMonatTyp begleitungsmonatvon {
            get {
                return this.begleitungsmonatvonField;
            }
            set {
                this.begleitungsmonatvonField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public BegleitungsstundenMonatTyp begleitungsmonatbis {
            get {
                return this.begleitungsmonatbisField;
            }
            set {
                this.begleitungsmonatbisField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order = 5)]
        public string begleitungsstundenmonat {
            get {
                return this.begleitungsstundenmonatField;
            }
            set {
                this.begleitungsstundenmonatField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    public partial class AsAAenderungStundenFoerderdauerTyp : EreignisMitReaktionTyp {
        
        private BegleitungsstundenMonatTyp begleitungsmonatvonField;
        
        private BegleitungsstundenMonatTyp begleitungsmonatbisField;
        
        private UnterstuetzungsElementTyp elementField;
        
        private string stundenzahlmonatField;
        
        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AsAAenderungStundenFoerderdauer;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public BegleitungsstundenMonatTyp begleitungsmonatvon {
            get {
                return this.begleitungsmonatvonField;
            }
            set {
                this.begleitungsmonatvonField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public BegleitungsstundenMonatTyp begleitungsmonatbis {
            get {
                return this.begleitungsmonatbisField;
            }
            set {
                this.begleitungsmonatbisField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public UnterstuetzungsElementTyp element {
            get {
                return this.elementField;
            }
            set {
                this.elementField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order = 3)]
        public string stundenzahlmonat {
            get {
                return this.stundenzahlmonatField;
            }
            set {
                this.stundenzahlmonatField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    public partial class AsAMeldungBegleitungsstundenTyp : EreignisMitReaktionTyp {
        
        private string cosachidField;
        
        private string mnjahrField;
        
        private BegleitungsstundenMonatTyp begleitungsmonatvonField;
        
        private BegleitungsstundenMonatTyp begleitungsmonatbisField;
        
        private UnterstuetzungsElementTyp begleitungselementField;
        
        private string begleitungsstundenmonatField;
        
        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AsAMeldungBegleitungsstunden;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public string cosachid {
            get {
                return this.cosachidField;
            }
            set {
                this.cosachidField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string mnjahr {
            get {
                return this.mnjahrField;
            }
            set {
                this.mnjahrField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public BegleitungsstundenMonatTyp begleitungsmonatvon {
            get {
                return this.begleitungsmonatvonField;
            }
            set {
                this.begleitungsmonatvonField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public BegleitungsstundenMonatTyp begleitungsmonatbis {
            get {
                return this.begleitungsmonatbisField;
            }
            set {
                this.begleitungsmonatbisField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public UnterstuetzungsElementTyp begleitungselement {
            get {
                return this.begleitungselementField;
            }
            set {
                this.begleitungselementField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order = 5)]
        public string begleitungsstundenmonat {
            get {
                return this.begleitungsstundenmonatField;
            }
            set {
                this.begleitungsstundenmonatField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    public partial class AsAMitteilungAenderungStundenanzahlTyp : EreignisMitReaktionTyp {
        
        private string stuetzfoerderunterrichtmnjahrField;
        
        private AufstockungReduzierungTyp stuetzfoerderunterrichtaufstockungreduzierungField;
        
        private bool stuetzfoerderunterrichtaufstockungreduzierungFieldSpecified;
        
        private VorkommaNachkommaTyp stuetzfoerderunterrichtstundenanzahlField;
        
        private string stabilisierungberufmnjahrField;
        
        private AufstockungReduzierungTyp stabilisierungberufaufstockungreduzierungField;
        
        private bool stabilisierungberufaufstockungreduzierungFieldSpecified;
        
        private VorkommaNachkommaTyp stabilisierungberufstundenanzahlField;
        
        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AsAMitteilungAenderungStundenanzahl;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public string stuetzfoerderunterrichtmnjahr {
            get {
                return this.stuetzfoerderunterrichtmnjahrField;
            }
            set {
                this.stuetzfoerderunterrichtmnjahrField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public AufstockungReduzierungTyp stuetzfoerderunterrichtaufstockungreduzierung {
            get {
                return this.stuetzfoerderunterrichtaufstockungreduzierungField;
            }
            set {
                this.stuetzfoerderunterrichtaufstockungreduzierungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool stuetzfoerderunterrichtaufstockungreduzierungSpecified {
            get {
                return this.stuetzfoerderunterrichtaufstockungreduzierungFieldSpecified;
            }
            set {
                this.stuetzfoerderunterrichtaufstockungreduzierungFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public VorkommaNachkommaTyp stuetzfoerderunterrichtstundenanzahl {
            get {
                return this.stuetzfoerderunterrichtstundenanzahlField;
            }
            set {
                this.stuetzfoerderunterrichtstundenanzahlField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public string stabilisierungberufmnjahr {
            get {
                return this.stabilisierungberufmnjahrField;
            }
            set {
                this.stabilisierungberufmnjahrField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public AufstockungReduzierungTyp stabilisierungberufaufstockungreduzierung {
            get {
                return this.stabilisierungberufaufstockungreduzierungField;
            }
            set {
                this.stabilisierungberufaufstockungreduzierungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool stabilisierungberufaufstockungreduzierungSpecified {
            get {
                return this.stabilisierungberufaufstockungreduzierungFieldSpecified;
            }
            set {
                this.stabilisierungberufaufstockungreduzierungFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
        public VorkommaNachkommaTyp stabilisierungberufstundenanzahl {
            get {
                return this.stabilisierungberufstundenanzahlField;
            }
            set {
                this.stabilisierungberufstundenanzahlField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    public partial class BeurteilungTyp : EreignisMitReaktionTyp {
        
        private AnlassTyp anlassField;
        
        private DatumsbereichTyp zeitraumField;
        
        private string entscheidungsvorschlagField;
        
        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.Beurteilung;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public AnlassTyp anlass {
            get {
                return this.anlassField;
            }
            set {
                this.anlassField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public DatumsbereichTyp zeitraum {
            get {
                return this.zeitraumField;
            }
            set {
                this.zeitraumField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public string entscheidungsvorschlag {
            get {
                return this.entscheidungsvorschlagField;
            }
            set {
                this.entscheidungsvorschlagField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    public partial class FragebogenESFTyp : EreignisMitReaktionTyp {
        
        private BooleanStringTyp arbeitssuchendField;
        
        private BooleanStringTyp bildungField;
        
        private BooleanStringTyp qualifizierungField;
        
        private BooleanStringTyp arbeitField;
        
        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.FragebogenESF;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public BooleanStringTyp arbeitssuchend {
            get {
                return this.arbeitssuchendField;
            }
            set {
                this.arbeitssuchendField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public BooleanStringTyp bildung {
            get {
                return this.bildungField;
            }
            set {
                this.bildungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public BooleanStringTyp qualifizierung {
            get {
                return this.qualifizierungField;
            }
            set {
                this.qualifizierungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public BooleanStringTyp arbeit {
            get {
                return this.arbeitField;
            }
            set {
                this.arbeitField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    public partial class PhaseIVerlaengerungTyp : EreignisMitReaktionTyp {
        
        private PhaseIGrundTyp grundField;
        
        private System.DateTime bisField;
        
        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.PhaseIVerlaengerung;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public PhaseIGrundTyp grund {
            get {
                return this.grundField;
            }
            set {
                this.grundField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order = 1)]
        public System.DateTime bis {
            get {
                return this.bisField;
            }
            set {
                this.bisField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    public partial class VerlaengerungTyp : EreignisMitReaktionTyp {
        
        private GrundTyp grundField;
        
        private DatumTyp bisField;
        
        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.Verlaengerung;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public GrundTyp grund {
            get {
                return this.grundField;
            }
            set {
                this.grundField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public DatumTyp bis {
            get {
                return this.bisField;
            }
            set {
                this.bisField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    public partial class WechselAusbildungsformV2Typ : EreignisMitReaktionTyp {
        
        private string betriebField;
        
        private string betriebsnummerField;
        
        private KontaktOptionalTyp ansprechpartnerField;
        
        private AusbildungsformV2Typ ausbildungsformField;
        
        private DatumsbereichTyp zeitraumField;
        
        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.WechselAusbildungsformV2;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public string betrieb {
            get {
                return this.betriebField;
            }
            set {
                this.betriebField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string betriebsnummer {
            get {
                return this.betriebsnummerField;
            }
            set {
                this.betriebsnummerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public KontaktOptionalTyp ansprechpartner {
            get {
                return this.ansprechpartnerField;
            }
            set {
                this.ansprechpartnerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public AusbildungsformV2Typ ausbildungsform {
            get {
                return this.ausbildungsformField;
            }
            set {
                this.ausbildungsformField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public DatumsbereichTyp zeitraum {
            get {
                return this.zeitraumField;
            }
            set {
                this.zeitraumField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FeststellungFoerderbedarfABHTyp))]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    public partial class FeststellungFoerderbedarfTyp : EreignisMitReaktionTyp {
        
        private DatumsbereichTyp foerderdauerField;
        
        private DatumTyp antragstellungbeiagenturField;
        
        private string massnahmezielField;
        
        private string bemerkungcosachField;
        
        private KundendatenTyp kundendatenField;
        
        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.FeststellungFoerderbedarfABH;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public DatumsbereichTyp foerderdauer {
            get {
                return this.foerderdauerField;
            }
            set {
                this.foerderdauerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public DatumTyp antragstellungbeiagentur {
            get {
                return this.antragstellungbeiagenturField;
            }
            set {
                this.antragstellungbeiagenturField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public string massnahmeziel {
            get {
                return this.massnahmezielField;
            }
            set {
                this.massnahmezielField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public string bemerkungcosach {
            get {
                return this.bemerkungcosachField;
            }
            set {
                this.bemerkungcosachField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public KundendatenTyp kundendaten {
            get {
                return this.kundendatenField;
            }
            set {
                this.kundendatenField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    public abstract partial class FeststellungFoerderbedarfABHTyp : FeststellungFoerderbedarfTyp {
        
        private ABHDatenTyp abhdatenField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public ABHDatenTyp abhdaten {
            get {
                return this.abhdatenField;
            }
            set {
                this.abhdatenField = value;
            }
        }
    }
}
