namespace Priletra.emaw.Core.emaw218 {
    using System.Xml.Serialization;


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AsAAblehnungAenderungStundenanzahlTyp : EreignisMitReaktionTyp {
        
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
        
        public override EreignisArtTyp Art { get { return EreignisArtTyp.AsAAblehnungAenderungStundenanzahl; } }

        /// <remarks/>
        public string begruendung {
            get {
                return this.begruendungField;
            }
            set {
                this.begruendungField = value;
            }
        }
        
        /// <remarks/>
        public EreignisTyp ereignis {
            get {
                return this.ereignisField;
            }
            set {
                this.ereignisField = value;
            }
        }
        
        /// <remarks/>
        public AufstockungReduzierungTyp stuetzfoerderunterrichtaufstockungreduzierung {
            get {
                return this.stuetzfoerderunterrichtaufstockungreduzierungField;
            }
            set {
                this.stuetzfoerderunterrichtaufstockungreduzierungField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool stuetzfoerderunterrichtaufstockungreduzierungSpecified {
            get {
                return this.stuetzfoerderunterrichtaufstockungreduzierungFieldSpecified;
            }
            set {
                this.stuetzfoerderunterrichtaufstockungreduzierungFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public VorkommaNachkommaTyp stuetzfoerderunterrichtstundenanzahl {
            get {
                return this.stuetzfoerderunterrichtstundenanzahlField;
            }
            set {
                this.stuetzfoerderunterrichtstundenanzahlField = value;
            }
        }
        
        /// <remarks/>
        public AufstockungReduzierungTyp stabilisierungberufaufstockungreduzierung {
            get {
                return this.stabilisierungberufaufstockungreduzierungField;
            }
            set {
                this.stabilisierungberufaufstockungreduzierungField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool stabilisierungberufaufstockungreduzierungSpecified {
            get {
                return this.stabilisierungberufaufstockungreduzierungFieldSpecified;
            }
            set {
                this.stabilisierungberufaufstockungreduzierungFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public VorkommaNachkommaTyp stabilisierungberufstundenanzahl {
            get {
                return this.stabilisierungberufstundenanzahlField;
            }
            set {
                this.stabilisierungberufstundenanzahlField = value;
            }
        }
        
        /// <remarks/>
        public AufstockungReduzierungTyp unterstuetzungsbudgetaufstockungreduzierung {
            get {
                return this.unterstuetzungsbudgetaufstockungreduzierungField;
            }
            set {
                this.unterstuetzungsbudgetaufstockungreduzierungField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool unterstuetzungsbudgetaufstockungreduzierungSpecified {
            get {
                return this.unterstuetzungsbudgetaufstockungreduzierungFieldSpecified;
            }
            set {
                this.unterstuetzungsbudgetaufstockungreduzierungFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public VorkommaNachkommaTyp unterstuetzungsbudgetstundenanzahl {
            get {
                return this.unterstuetzungsbudgetstundenanzahlField;
            }
            set {
                this.unterstuetzungsbudgetstundenanzahlField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AsAAblehnungMeldungBegleitungsstundenTyp : EreignisMitReaktionTyp {
        
        private string begruendungField;
        
        private EreignisTyp ereignisField;
        
        private string cosachidField;
        
        private BegleitungsstundenMonatTyp begleitungsmonatvonField;
        
        private BegleitungsstundenMonatTyp begleitungsmonatbisField;
        
        private string begleitungsstundenmonatField;
        
        private VorkommaNachkomma025SchritteTyp unterstuetzungsbudgetgesamtField;
        
        public override EreignisArtTyp Art { get { return EreignisArtTyp.AsAAblehnungMeldungBegleitungsstunden; } }

        /// <remarks/>
        public string begruendung {
            get {
                return this.begruendungField;
            }
            set {
                this.begruendungField = value;
            }
        }
        
        /// <remarks/>
        public EreignisTyp ereignis {
            get {
                return this.ereignisField;
            }
            set {
                this.ereignisField = value;
            }
        }
        
        /// <remarks/>
        public string cosachid {
            get {
                return this.cosachidField;
            }
            set {
                this.cosachidField = value;
            }
        }
        
        /// <remarks/>
        public BegleitungsstundenMonatTyp begleitungsmonatvon {
            get {
                return this.begleitungsmonatvonField;
            }
            set {
                this.begleitungsmonatvonField = value;
            }
        }
        
        /// <remarks/>
        public BegleitungsstundenMonatTyp begleitungsmonatbis {
            get {
                return this.begleitungsmonatbisField;
            }
            set {
                this.begleitungsmonatbisField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string begleitungsstundenmonat {
            get {
                return this.begleitungsstundenmonatField;
            }
            set {
                this.begleitungsstundenmonatField = value;
            }
        }
        
        /// <remarks/>
        public VorkommaNachkomma025SchritteTyp unterstuetzungsbudgetgesamt {
            get {
                return this.unterstuetzungsbudgetgesamtField;
            }
            set {
                this.unterstuetzungsbudgetgesamtField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AsAAenderungStundenFoerderdauerTyp : EreignisMitReaktionTyp {
        
        private BegleitungsstundenMonatTyp begleitungsmonatvonField;
        
        private BegleitungsstundenMonatTyp begleitungsmonatbisField;
        
        private UnterstuetzungsElementTyp elementField;
        
        private bool elementFieldSpecified;
        
        private string stundenzahlmonatField;
        
        private VorkommaNachkomma025SchritteTyp unterstuetzungsbudgetgesamtField;
        
        public override EreignisArtTyp Art { get { return EreignisArtTyp.AsAAenderungStundenFoerderdauer; } }

        /// <remarks/>
        public BegleitungsstundenMonatTyp begleitungsmonatvon {
            get {
                return this.begleitungsmonatvonField;
            }
            set {
                this.begleitungsmonatvonField = value;
            }
        }
        
        /// <remarks/>
        public BegleitungsstundenMonatTyp begleitungsmonatbis {
            get {
                return this.begleitungsmonatbisField;
            }
            set {
                this.begleitungsmonatbisField = value;
            }
        }
        
        /// <remarks/>
        public UnterstuetzungsElementTyp element {
            get {
                return this.elementField;
            }
            set {
                this.elementField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool elementSpecified {
            get {
                return this.elementFieldSpecified;
            }
            set {
                this.elementFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string stundenzahlmonat {
            get {
                return this.stundenzahlmonatField;
            }
            set {
                this.stundenzahlmonatField = value;
            }
        }
        
        /// <remarks/>
        public VorkommaNachkomma025SchritteTyp unterstuetzungsbudgetgesamt {
            get {
                return this.unterstuetzungsbudgetgesamtField;
            }
            set {
                this.unterstuetzungsbudgetgesamtField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AsAMeldungBegleitungsstundenTyp : EreignisMitReaktionTyp {
        
        private string cosachidField;
        
        private string mnjahrField;
        
        private BegleitungsstundenMonatTyp begleitungsmonatvonField;
        
        private BegleitungsstundenMonatTyp begleitungsmonatbisField;
        
        private UnterstuetzungsElementTyp begleitungselementField;
        
        private bool begleitungselementFieldSpecified;
        
        private string begleitungsstundenmonatField;
        
        private VorkommaNachkomma025SchritteTyp unterstuetzungsbudgetgesamtField;
        
        public override EreignisArtTyp Art { get { return EreignisArtTyp.AsAMeldungBegleitungsstunden; } }

        /// <remarks/>
        public string cosachid {
            get {
                return this.cosachidField;
            }
            set {
                this.cosachidField = value;
            }
        }
        
        /// <remarks/>
        public string mnjahr {
            get {
                return this.mnjahrField;
            }
            set {
                this.mnjahrField = value;
            }
        }
        
        /// <remarks/>
        public BegleitungsstundenMonatTyp begleitungsmonatvon {
            get {
                return this.begleitungsmonatvonField;
            }
            set {
                this.begleitungsmonatvonField = value;
            }
        }
        
        /// <remarks/>
        public BegleitungsstundenMonatTyp begleitungsmonatbis {
            get {
                return this.begleitungsmonatbisField;
            }
            set {
                this.begleitungsmonatbisField = value;
            }
        }
        
        /// <remarks/>
        public UnterstuetzungsElementTyp begleitungselement {
            get {
                return this.begleitungselementField;
            }
            set {
                this.begleitungselementField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool begleitungselementSpecified {
            get {
                return this.begleitungselementFieldSpecified;
            }
            set {
                this.begleitungselementFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string begleitungsstundenmonat {
            get {
                return this.begleitungsstundenmonatField;
            }
            set {
                this.begleitungsstundenmonatField = value;
            }
        }
        
        /// <remarks/>
        public VorkommaNachkomma025SchritteTyp unterstuetzungsbudgetgesamt {
            get {
                return this.unterstuetzungsbudgetgesamtField;
            }
            set {
                this.unterstuetzungsbudgetgesamtField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AsAMitteilungAenderungStundenanzahlTyp : EreignisMitReaktionTyp {
        
        private string stuetzfoerderunterrichtmnjahrField;
        
        private AufstockungReduzierungTyp stuetzfoerderunterrichtaufstockungreduzierungField;
        
        private bool stuetzfoerderunterrichtaufstockungreduzierungFieldSpecified;
        
        private VorkommaNachkommaTyp stuetzfoerderunterrichtstundenanzahlField;
        
        private string stabilisierungberufmnjahrField;
        
        private AufstockungReduzierungTyp stabilisierungberufaufstockungreduzierungField;
        
        private bool stabilisierungberufaufstockungreduzierungFieldSpecified;
        
        private VorkommaNachkommaTyp stabilisierungberufstundenanzahlField;
        
        private string unterstuetzungsbudgetmnjahrField;
        
        private AufstockungReduzierungTyp unterstuetzungsbudgetaufstockungreduzierungField;
        
        private bool unterstuetzungsbudgetaufstockungreduzierungFieldSpecified;
        
        private VorkommaNachkommaTyp unterstuetzungsbudgetstundenanzahlField;
        
        public override EreignisArtTyp Art { get { return EreignisArtTyp.AsAMitteilungAenderungStundenanzahl; } }

        /// <remarks/>
        public string stuetzfoerderunterrichtmnjahr {
            get {
                return this.stuetzfoerderunterrichtmnjahrField;
            }
            set {
                this.stuetzfoerderunterrichtmnjahrField = value;
            }
        }
        
        /// <remarks/>
        public AufstockungReduzierungTyp stuetzfoerderunterrichtaufstockungreduzierung {
            get {
                return this.stuetzfoerderunterrichtaufstockungreduzierungField;
            }
            set {
                this.stuetzfoerderunterrichtaufstockungreduzierungField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool stuetzfoerderunterrichtaufstockungreduzierungSpecified {
            get {
                return this.stuetzfoerderunterrichtaufstockungreduzierungFieldSpecified;
            }
            set {
                this.stuetzfoerderunterrichtaufstockungreduzierungFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public VorkommaNachkommaTyp stuetzfoerderunterrichtstundenanzahl {
            get {
                return this.stuetzfoerderunterrichtstundenanzahlField;
            }
            set {
                this.stuetzfoerderunterrichtstundenanzahlField = value;
            }
        }
        
        /// <remarks/>
        public string stabilisierungberufmnjahr {
            get {
                return this.stabilisierungberufmnjahrField;
            }
            set {
                this.stabilisierungberufmnjahrField = value;
            }
        }
        
        /// <remarks/>
        public AufstockungReduzierungTyp stabilisierungberufaufstockungreduzierung {
            get {
                return this.stabilisierungberufaufstockungreduzierungField;
            }
            set {
                this.stabilisierungberufaufstockungreduzierungField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool stabilisierungberufaufstockungreduzierungSpecified {
            get {
                return this.stabilisierungberufaufstockungreduzierungFieldSpecified;
            }
            set {
                this.stabilisierungberufaufstockungreduzierungFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public VorkommaNachkommaTyp stabilisierungberufstundenanzahl {
            get {
                return this.stabilisierungberufstundenanzahlField;
            }
            set {
                this.stabilisierungberufstundenanzahlField = value;
            }
        }
        
        /// <remarks/>
        public string unterstuetzungsbudgetmnjahr {
            get {
                return this.unterstuetzungsbudgetmnjahrField;
            }
            set {
                this.unterstuetzungsbudgetmnjahrField = value;
            }
        }
        
        /// <remarks/>
        public AufstockungReduzierungTyp unterstuetzungsbudgetaufstockungreduzierung {
            get {
                return this.unterstuetzungsbudgetaufstockungreduzierungField;
            }
            set {
                this.unterstuetzungsbudgetaufstockungreduzierungField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool unterstuetzungsbudgetaufstockungreduzierungSpecified {
            get {
                return this.unterstuetzungsbudgetaufstockungreduzierungFieldSpecified;
            }
            set {
                this.unterstuetzungsbudgetaufstockungreduzierungFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public VorkommaNachkommaTyp unterstuetzungsbudgetstundenanzahl {
            get {
                return this.unterstuetzungsbudgetstundenanzahlField;
            }
            set {
                this.unterstuetzungsbudgetstundenanzahlField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class BeurteilungTyp : EreignisMitReaktionTyp {
        
        private AnlassTyp anlassField;
        
        private DatumsbereichTyp zeitraumField;
        
        private string entscheidungsvorschlagField;
        
        public override EreignisArtTyp Art { get { return EreignisArtTyp.Beurteilung; } }

        /// <remarks/>
        public AnlassTyp anlass {
            get {
                return this.anlassField;
            }
            set {
                this.anlassField = value;
            }
        }
        
        /// <remarks/>
        public DatumsbereichTyp zeitraum {
            get {
                return this.zeitraumField;
            }
            set {
                this.zeitraumField = value;
            }
        }
        
        /// <remarks/>
        public string entscheidungsvorschlag {
            get {
                return this.entscheidungsvorschlagField;
            }
            set {
                this.entscheidungsvorschlagField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class FragebogenESFTyp : EreignisMitReaktionTyp {
        
        private BooleanStringTyp arbeitssuchendField;
        
        private BooleanStringTyp bildungField;
        
        private BooleanStringTyp qualifizierungField;
        
        private BooleanStringTyp arbeitField;
        
        public override EreignisArtTyp Art { get { return EreignisArtTyp.FragebogenESF; } }

        /// <remarks/>
        public BooleanStringTyp arbeitssuchend {
            get {
                return this.arbeitssuchendField;
            }
            set {
                this.arbeitssuchendField = value;
            }
        }
        
        /// <remarks/>
        public BooleanStringTyp bildung {
            get {
                return this.bildungField;
            }
            set {
                this.bildungField = value;
            }
        }
        
        /// <remarks/>
        public BooleanStringTyp qualifizierung {
            get {
                return this.qualifizierungField;
            }
            set {
                this.qualifizierungField = value;
            }
        }
        
        /// <remarks/>
        public BooleanStringTyp arbeit {
            get {
                return this.arbeitField;
            }
            set {
                this.arbeitField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class PhaseIVerlaengerungTyp : EreignisMitReaktionTyp {
        
        private PhaseIGrundTyp grundField;
        
        private System.DateTime bisField;
        
        public override EreignisArtTyp Art { get { return EreignisArtTyp.PhaseIVerlaengerung; } }

        /// <remarks/>
        public PhaseIGrundTyp grund {
            get {
                return this.grundField;
            }
            set {
                this.grundField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime bis {
            get {
                return this.bisField;
            }
            set {
                this.bisField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class VerlaengerungTyp : EreignisMitReaktionTyp {
        
        private GrundTyp grundField;
        
        private DatumTyp bisField;
        
        public override EreignisArtTyp Art { get { return EreignisArtTyp.Verlaengerung; } }

        /// <remarks/>
        public GrundTyp grund {
            get {
                return this.grundField;
            }
            set {
                this.grundField = value;
            }
        }
        
        /// <remarks/>
        public DatumTyp bis {
            get {
                return this.bisField;
            }
            set {
                this.bisField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class WechselAusbildungsformV2Typ : EreignisMitReaktionTyp {
        
        private string betriebField;
        
        private string betriebsnummerField;
        
        private KontaktOptionalTyp ansprechpartnerField;
        
        private AusbildungsformV2Typ ausbildungsformField;
        
        private DatumsbereichTyp zeitraumField;
        
        public override EreignisArtTyp Art { get { return EreignisArtTyp.WechselAusbildungsformV2; } }

        /// <remarks/>
        public string betrieb {
            get {
                return this.betriebField;
            }
            set {
                this.betriebField = value;
            }
        }
        
        /// <remarks/>
        public string betriebsnummer {
            get {
                return this.betriebsnummerField;
            }
            set {
                this.betriebsnummerField = value;
            }
        }
        
        /// <remarks/>
        public KontaktOptionalTyp ansprechpartner {
            get {
                return this.ansprechpartnerField;
            }
            set {
                this.ansprechpartnerField = value;
            }
        }
        
        /// <remarks/>
        public AusbildungsformV2Typ ausbildungsform {
            get {
                return this.ausbildungsformField;
            }
            set {
                this.ausbildungsformField = value;
            }
        }
        
        /// <remarks/>
        public DatumsbereichTyp zeitraum {
            get {
                return this.zeitraumField;
            }
            set {
                this.zeitraumField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public abstract partial class FeststellungFoerderbedarfABHTyp : FeststellungFoerderbedarfTyp {
        
        private ABHDatenTyp abhdatenField;
        
        /// <remarks/>
        public ABHDatenTyp abhdaten {
            get {
                return this.abhdatenField;
            }
            set {
                this.abhdatenField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FeststellungFoerderbedarfABHTyp))]
    public partial class FeststellungFoerderbedarfTyp : EreignisMitReaktionTyp {
        
        private DatumsbereichTyp foerderdauerField;
        
        private DatumTyp antragstellungbeiagenturField;
        
        private string massnahmezielField;
        
        private string bemerkungcosachField;
        
        private KundendatenTyp kundendatenField;
        
        public override EreignisArtTyp Art { get { return EreignisArtTyp.FeststellungFoerderbedarfABH; } }

        /// <remarks/>
        public DatumsbereichTyp foerderdauer {
            get {
                return this.foerderdauerField;
            }
            set {
                this.foerderdauerField = value;
            }
        }
        
        /// <remarks/>
        public DatumTyp antragstellungbeiagentur {
            get {
                return this.antragstellungbeiagenturField;
            }
            set {
                this.antragstellungbeiagenturField = value;
            }
        }
        
        /// <remarks/>
        public string massnahmeziel {
            get {
                return this.massnahmezielField;
            }
            set {
                this.massnahmezielField = value;
            }
        }
        
        /// <remarks/>
        public string bemerkungcosach {
            get {
                return this.bemerkungcosachField;
            }
            set {
                this.bemerkungcosachField = value;
            }
        }
        
        /// <remarks/>
        public KundendatenTyp kundendaten {
            get {
                return this.kundendatenField;
            }
            set {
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
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AsABegleitungsstundenTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AsAAufforderungBegleitungsstundenTyp))]
    public abstract partial class BegleitungsstundenTyp : EreignisMitReaktionTyp {
        
        private string massnahmejahrField;
        
        private string begleitungsjahrField;
        
        private string begleitungsmonatField;
        
        private VorkommaNachkommaTyp stuetzufoerderunterrichtstundenField;
        
        private VorkommaNachkommaTyp unterstuetzungsbudgetvontraegerField;
        
        /// <remarks/>
        public string massnahmejahr {
            get {
                return this.massnahmejahrField;
            }
            set {
                this.massnahmejahrField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string begleitungsjahr {
            get {
                return this.begleitungsjahrField;
            }
            set {
                this.begleitungsjahrField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string begleitungsmonat {
            get {
                return this.begleitungsmonatField;
            }
            set {
                this.begleitungsmonatField = value;
            }
        }
        
        /// <remarks/>
        public VorkommaNachkommaTyp stuetzufoerderunterrichtstunden {
            get {
                return this.stuetzufoerderunterrichtstundenField;
            }
            set {
                this.stuetzufoerderunterrichtstundenField = value;
            }
        }
        
        /// <remarks/>
        public VorkommaNachkommaTyp unterstuetzungsbudgetvontraeger {
            get {
                return this.unterstuetzungsbudgetvontraegerField;
            }
            set {
                this.unterstuetzungsbudgetvontraegerField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AsAAufforderungBegleitungsstundenTyp : BegleitungsstundenTyp {
        
        private TnBegleitungsstundenTyp[] teilnehmerField;
        
        public override EreignisArtTyp Art { get { return EreignisArtTyp.AsAAufforderungBegleitungsstunden; } }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("teilnehmer")]
        public TnBegleitungsstundenTyp[] teilnehmer {
            get {
                return this.teilnehmerField;
            }
            set {
                this.teilnehmerField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AsABegleitungsstundenTyp : BegleitungsstundenTyp {
        
        private TnBegleitungsstundenTyp[] teilnehmerField;
        
        public override EreignisArtTyp Art { get { return EreignisArtTyp.AsABegleitungsstunden; } }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("teilnehmer")]
        public TnBegleitungsstundenTyp[] teilnehmer {
            get {
                return this.teilnehmerField;
            }
            set {
                this.teilnehmerField = value;
            }
        }
    }
    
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
    public abstract partial class AnmeldungTyp : EreignisMitReaktionTyp {
        
        private DatumsbereichTyp foerderdauerField;
        
        private string massnahmezielField;
        
        private FoerderzielABHTyp foerderzielABHField;
        
        private bool foerderzielABHFieldSpecified;
        
        private string bemerkungcosachField;
        
        private KundendatenTyp kundendatenField;
        
        /// <remarks/>
        public DatumsbereichTyp foerderdauer {
            get {
                return this.foerderdauerField;
            }
            set {
                this.foerderdauerField = value;
            }
        }
        
        /// <remarks/>
        public string massnahmeziel {
            get {
                return this.massnahmezielField;
            }
            set {
                this.massnahmezielField = value;
            }
        }
        
        /// <remarks/>
        public FoerderzielABHTyp foerderzielABH {
            get {
                return this.foerderzielABHField;
            }
            set {
                this.foerderzielABHField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool foerderzielABHSpecified {
            get {
                return this.foerderzielABHFieldSpecified;
            }
            set {
                this.foerderzielABHFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string bemerkungcosach {
            get {
                return this.bemerkungcosachField;
            }
            set {
                this.bemerkungcosachField = value;
            }
        }
        
        /// <remarks/>
        public KundendatenTyp kundendaten {
            get {
                return this.kundendatenField;
            }
            set {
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
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungREHATyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungAMPTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungABHTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungBVBTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungBAETyp))]
    public abstract partial class AnmeldungBeiTraegerTyp : AnmeldungTyp {
        
        private KontaktTyp ansprechpartnerbaField;
        
        /// <remarks/>
        public KontaktTyp ansprechpartnerba {
            get {
                return this.ansprechpartnerbaField;
            }
            set {
                this.ansprechpartnerbaField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AnmeldungABHTyp : AnmeldungBeiTraegerTyp {
        
        private ABHDatenTyp abhdatenField;
        
        public override EreignisArtTyp Art { get { return EreignisArtTyp.AnmeldungABH; } }

        /// <remarks/>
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
