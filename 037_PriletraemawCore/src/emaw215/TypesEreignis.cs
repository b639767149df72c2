namespace Priletra.emaw.Core.emaw215 {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(Namespace="http://ba.emaw.types")]
    [System.Xml.Serialization.XmlInclude(typeof(AbrechnungAGHTyp))]
    [System.Xml.Serialization.XmlInclude(typeof(AGHNeuKorrekturMonatsabrechnungTyp))]
    [System.Xml.Serialization.XmlInclude(typeof(AGHNeuBeanstandungMonatsabrechnungTyp))]
    [System.Xml.Serialization.XmlInclude(typeof(AGHNeuMonatsabrechnungTyp))]
    [System.Xml.Serialization.XmlInclude(typeof(AGHNeuAnforderungMonatsabrechnungTyp))]
    [System.Xml.Serialization.XmlInclude(typeof(AGHKorrekturMonatsabrechnungTyp))]
    [System.Xml.Serialization.XmlInclude(typeof(AGHBeanstandungMonatsabrechnungTyp))]
    [System.Xml.Serialization.XmlInclude(typeof(AGHMonatsabrechnungTyp))]
    [System.Xml.Serialization.XmlInclude(typeof(AGHAnforderungMonatsabrechnungTyp))]
    [System.Xml.Serialization.XmlInclude(typeof(AGHAnforderungMassnahmeberichtTyp))]
    [System.Xml.Serialization.XmlInclude(typeof(AGHNichtantrittVonTraegerTyp))]
    [System.Xml.Serialization.XmlInclude(typeof(AGHZusageTraegerTyp))]
    [System.Xml.Serialization.XmlInclude(typeof(AGHAnmeldungTyp))]
    [System.Xml.Serialization.XmlInclude(typeof(AsAAenderungStundenFoerderdauerTyp))]
    [System.Xml.Serialization.XmlInclude(typeof(AsAAblehnungMeldungBegleitungsstundenTyp))]
    [System.Xml.Serialization.XmlInclude(typeof(AblehnungAufstockungPlatzkapazitaetTyp))]
    [System.Xml.Serialization.XmlInclude(typeof(AsAAblehnungAenderungStundenanzahlTyp))]
    [System.Xml.Serialization.XmlInclude(typeof(FragebogenESFTyp))]
    [System.Xml.Serialization.XmlInclude(typeof(WechselAusbildungsformV2Typ))]
    [System.Xml.Serialization.XmlInclude(typeof(PhaseIVerlaengerungTyp))]
    [System.Xml.Serialization.XmlInclude(typeof(VerlaengerungTyp))]
    [System.Xml.Serialization.XmlInclude(typeof(BeurteilungTyp))]
    [System.Xml.Serialization.XmlInclude(typeof(FeststellungFoerderbedarfTyp))]
    [System.Xml.Serialization.XmlInclude(typeof(FeststellungFoerderbedarfABHTyp))]
    [System.Xml.Serialization.XmlInclude(typeof(AsAMeldungBegleitungsstundenTyp))]
    [System.Xml.Serialization.XmlInclude(typeof(AsAMitteilungAenderungStundenanzahlTyp))]
    [System.Xml.Serialization.XmlInclude(typeof(BegleitungsstundenTyp))]
    [System.Xml.Serialization.XmlInclude(typeof(AsABegleitungsstundenTyp))]
    [System.Xml.Serialization.XmlInclude(typeof(AsAAufforderungBegleitungsstundenTyp))]
    [System.Xml.Serialization.XmlInclude(typeof(AblehnungTyp))]
    [System.Xml.Serialization.XmlInclude(typeof(AnmeldungKontaktTyp))]
    [System.Xml.Serialization.XmlInclude(typeof(AnmeldungTyp))]
    [System.Xml.Serialization.XmlInclude(typeof(AnmeldungBeiTraegerTyp))]
    [System.Xml.Serialization.XmlInclude(typeof(AnmeldungREHATyp))]
    [System.Xml.Serialization.XmlInclude(typeof(AnmeldungAMPTyp))]
    [System.Xml.Serialization.XmlInclude(typeof(AnmeldungABHTyp))]
    [System.Xml.Serialization.XmlInclude(typeof(AnmeldungBVBTyp))]
    [System.Xml.Serialization.XmlInclude(typeof(AnmeldungBAETyp))]
    public abstract class EreignisMitReaktionTyp : EreignisTyp {
        
        private string bezugsidField;
        
        private string bemerkungField;
        
        private JaTyp erfordertreaktionField;
        
        public EreignisMitReaktionTyp() {
            this.erfordertreaktion = JaTyp.J;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string bezugsid {
            get {
                return this.bezugsidField;
            }
            set {
                this.bezugsidField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string bemerkung {
            get {
                return this.bemerkungField;
            }
            set {
                this.bemerkungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public JaTyp erfordertreaktion {
            get {
                return this.erfordertreaktionField;
            }
            set {
                this.erfordertreaktionField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(Namespace="http://ba.emaw.types")]
    public class AblehnungAufstockungPlatzkapazitaetTyp : EreignisMitReaktionTyp {
        
        private string begruendungField;
        
        private EreignisTyp ereignisField;
        
        private DatumTyp vonField;
        
        private DatumTyp bisField;
        
        private string platzkapazitaetneuField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string begruendung {
            get {
                return this.begruendungField;
            }
            set {
                this.begruendungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public EreignisTyp ereignis {
            get {
                return this.ereignisField;
            }
            set {
                this.ereignisField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public DatumTyp von {
            get {
                return this.vonField;
            }
            set {
                this.vonField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public DatumTyp bis {
            get {
                return this.bisField;
            }
            set {
                this.bisField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=4)]
        public string platzkapazitaetneu {
            get {
                return this.platzkapazitaetneuField;
            }
            set {
                this.platzkapazitaetneuField = value;
            }
        }
        
        public override Priletra.emaw.Core.emaw215.EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AblehnungAufstockungPlatzkapazitaet;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(Namespace="http://ba.emaw.types")]
    public class AblehnungTyp : EreignisMitReaktionTyp {
        
        private string begruendungField;
        
        private EreignisTyp ereignisField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string begruendung {
            get {
                return this.begruendungField;
            }
            set {
                this.begruendungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public EreignisTyp ereignis {
            get {
                return this.ereignisField;
            }
            set {
                this.ereignisField = value;
            }
        }
        
        public override Priletra.emaw.Core.emaw215.EreignisArtTyp Art {
            get {
                return EreignisArtTyp.Ablehnung;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(Namespace="http://ba.emaw.types")]
    public class AGHAnforderungMassnahmeberichtTyp : EreignisMitReaktionTyp {
        
        private AGHBerichtTyp berichttypField;
        
        private DatumTyp terminbisField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public AGHBerichtTyp berichttyp {
            get {
                return this.berichttypField;
            }
            set {
                this.berichttypField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public DatumTyp terminbis {
            get {
                return this.terminbisField;
            }
            set {
                this.terminbisField = value;
            }
        }
        
        public override Priletra.emaw.Core.emaw215.EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AGHAnforderungMassnahmebericht;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(Namespace="http://ba.emaw.types")]
    public class AGHAnmeldungTyp : EreignisMitReaktionTyp {
        
        private AnmeldedatenAGHTyp anmeldedatenField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public AnmeldedatenAGHTyp anmeldedaten {
            get {
                return this.anmeldedatenField;
            }
            set {
                this.anmeldedatenField = value;
            }
        }
        
        public override Priletra.emaw.Core.emaw215.EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AGHAnmeldung;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(Namespace="http://ba.emaw.types")]
    public class AGHNichtantrittVonTraegerTyp : EreignisMitReaktionTyp {
        
        public override Priletra.emaw.Core.emaw215.EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AGHNichtantrittVonTraeger;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(Namespace="http://ba.emaw.types")]
    public class AGHZusageTraegerTyp : EreignisMitReaktionTyp {
        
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
        
        public override Priletra.emaw.Core.emaw215.EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AGHZusageTraeger;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(Namespace="http://ba.emaw.types")]
    public class AnmeldungKontaktTyp : EreignisMitReaktionTyp {
        
        private KundeKontaktdatenTyp kundendatenField;
        
        private KontaktTyp ansprechpartnerbaField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public KundeKontaktdatenTyp kundendaten {
            get {
                return this.kundendatenField;
            }
            set {
                this.kundendatenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public KontaktTyp ansprechpartnerba {
            get {
                return this.ansprechpartnerbaField;
            }
            set {
                this.ansprechpartnerbaField = value;
            }
        }
        
        public override Priletra.emaw.Core.emaw215.EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AnmeldungKontakt;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(Namespace="http://ba.emaw.types")]
    public class AsAAblehnungAenderungStundenanzahlTyp : EreignisMitReaktionTyp {
        
        private string begruendungField;
        
        private EreignisTyp ereignisField;
        
        private AufstockungReduzierungTyp stuetzfoerderunterrichtaufstockungreduzierungField;

        private bool stuetzfoerderunterrichtaufstockungreduzierungFieldSpecified;

        private VorkommaNachkommaTyp stuetzfoerderunterrichtstundenanzahlField;

        private AufstockungReduzierungTyp stabilisierungberufaufstockungreduzierungField;

        private bool stabilisierungberufaufstockungreduzierungFieldSpecified;

        private VorkommaNachkommaTyp stabilisierungberufstundenanzahlField;

        private AufstockungReduzierungTyp unterstuetzungsbudgetaufstockungreduzierungField;

        private bool unterstuetzungsbudgetaufstockungreduzierungFieldSpecified;

        private VorkommaNachkommaTyp unterstuetzungsbudgetstundenanzahlField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string begruendung {
            get {
                return this.begruendungField;
            }
            set {
                this.begruendungField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public EreignisTyp ereignis {
            get {
                return this.ereignisField;
            }
            set {
                this.ereignisField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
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

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public VorkommaNachkommaTyp stuetzfoerderunterrichtstundenanzahl {
            get {
                return this.stuetzfoerderunterrichtstundenanzahlField;
            }
            set {
                this.stuetzfoerderunterrichtstundenanzahlField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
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

        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public VorkommaNachkommaTyp stabilisierungberufstundenanzahl {
            get {
                return this.stabilisierungberufstundenanzahlField;
            }
            set {
                this.stabilisierungberufstundenanzahlField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public AufstockungReduzierungTyp unterstuetzungsbudgetaufstockungreduzierung {
            get {
                return this.unterstuetzungsbudgetaufstockungreduzierungField;
            }
            set {
                this.unterstuetzungsbudgetaufstockungreduzierungField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool unterstuetzungsbudgetaufstockungreduzierungSpecified {
            get {
                return this.unterstuetzungsbudgetaufstockungreduzierungFieldSpecified;
            }
            set {
                this.unterstuetzungsbudgetaufstockungreduzierungFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public VorkommaNachkommaTyp unterstuetzungsbudgetstundenanzahl {
            get {
                return this.unterstuetzungsbudgetstundenanzahlField;
            }
            set {
                this.unterstuetzungsbudgetstundenanzahlField = value;
            }
        }

        public override Priletra.emaw.Core.emaw215.EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AsAAblehnungAenderungStundenanzahl;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(Namespace="http://ba.emaw.types")]
    public class AsAAblehnungMeldungBegleitungsstundenTyp : EreignisMitReaktionTyp {
        
        private string begruendungField;
        
        private EreignisTyp ereignisField;
        
        private string cosachidField;
        
        private BegleitungsstundenMonatTyp begleitungsmonatvonField;
        
        private BegleitungsstundenMonatTyp begleitungsmonatbisField;
        
        private string begleitungsstundenmonatField;
        
        private VorkommaNachkomma025SchritteTyp unterstuetzungsbudgetgesamtField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string begruendung {
            get {
                return this.begruendungField;
            }
            set {
                this.begruendungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public EreignisTyp ereignis {
            get {
                return this.ereignisField;
            }
            set {
                this.ereignisField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string cosachid {
            get {
                return this.cosachidField;
            }
            set {
                this.cosachidField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public BegleitungsstundenMonatTyp begleitungsmonatvon {
            get {
                return this.begleitungsmonatvonField;
            }
            set {
                this.begleitungsmonatvonField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public BegleitungsstundenMonatTyp begleitungsmonatbis {
            get {
                return this.begleitungsmonatbisField;
            }
            set {
                this.begleitungsmonatbisField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=5)]
        public string begleitungsstundenmonat {
            get {
                return this.begleitungsstundenmonatField;
            }
            set {
                this.begleitungsstundenmonatField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public VorkommaNachkomma025SchritteTyp unterstuetzungsbudgetgesamt {
            get {
                return this.unterstuetzungsbudgetgesamtField;
            }
            set {
                this.unterstuetzungsbudgetgesamtField = value;
            }
        }
        
        public override Priletra.emaw.Core.emaw215.EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AsAAblehnungMeldungBegleitungsstunden;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(Namespace="http://ba.emaw.types")]
    public class AsAAenderungStundenFoerderdauerTyp : EreignisMitReaktionTyp {
        
        private BegleitungsstundenMonatTyp begleitungsmonatvonField;
        
        private BegleitungsstundenMonatTyp begleitungsmonatbisField;
        
        private UnterstuetzungsElementTyp elementField;

        private bool elementFieldSpecified;

        private string stundenzahlmonatField;
        
        private VorkommaNachkomma025SchritteTyp unterstuetzungsbudgetgesamtField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public BegleitungsstundenMonatTyp begleitungsmonatvon {
            get {
                return this.begleitungsmonatvonField;
            }
            set {
                this.begleitungsmonatvonField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public BegleitungsstundenMonatTyp begleitungsmonatbis {
            get {
                return this.begleitungsmonatbisField;
            }
            set {
                this.begleitungsmonatbisField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public UnterstuetzungsElementTyp element {
            get {
                return this.elementField;
            }
            set {
                this.elementField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool elementSpecified {
            get {
                return this.elementFieldSpecified;
            }
            set {
                this.elementFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=3)]
        public string stundenzahlmonat {
            get {
                return this.stundenzahlmonatField;
            }
            set {
                this.stundenzahlmonatField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public VorkommaNachkomma025SchritteTyp unterstuetzungsbudgetgesamt {
            get {
                return this.unterstuetzungsbudgetgesamtField;
            }
            set {
                this.unterstuetzungsbudgetgesamtField = value;
            }
        }

        public override Priletra.emaw.Core.emaw215.EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AsAAenderungStundenFoerderdauer;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(Namespace="http://ba.emaw.types")]
    public class AsAMeldungBegleitungsstundenTyp : EreignisMitReaktionTyp {
        
        private string cosachidField;
        
        private string mnjahrField;
        
        private BegleitungsstundenMonatTyp begleitungsmonatvonField;
        
        private BegleitungsstundenMonatTyp begleitungsmonatbisField;
        
        private UnterstuetzungsElementTyp begleitungselementField;

        private bool begleitungselementFieldSpecified;

        private string begleitungsstundenmonatField;
        
        private VorkommaNachkomma025SchritteTyp unterstuetzungsbudgetgesamtField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string cosachid {
            get {
                return this.cosachidField;
            }
            set {
                this.cosachidField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string mnjahr {
            get {
                return this.mnjahrField;
            }
            set {
                this.mnjahrField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public BegleitungsstundenMonatTyp begleitungsmonatvon {
            get {
                return this.begleitungsmonatvonField;
            }
            set {
                this.begleitungsmonatvonField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public BegleitungsstundenMonatTyp begleitungsmonatbis {
            get {
                return this.begleitungsmonatbisField;
            }
            set {
                this.begleitungsmonatbisField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public UnterstuetzungsElementTyp begleitungselement {
            get {
                return this.begleitungselementField;
            }
            set {
                this.begleitungselementField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool begleitungselementSpecified {
            get {
                return this.begleitungselementFieldSpecified;
            }
            set {
                this.begleitungselementFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=5)]
        public string begleitungsstundenmonat {
            get {
                return this.begleitungsstundenmonatField;
            }
            set {
                this.begleitungsstundenmonatField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public VorkommaNachkomma025SchritteTyp unterstuetzungsbudgetgesamt {
            get {
                return this.unterstuetzungsbudgetgesamtField;
            }
            set {
                this.unterstuetzungsbudgetgesamtField = value;
            }
        }

        public override Priletra.emaw.Core.emaw215.EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AsAMeldungBegleitungsstunden;
            }
        }
    }
}
