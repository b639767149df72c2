// Written for this project: the classes of emaw211 that 2.12 uses but lacks, copied into emaw212's namespace so that they refer to emaw212's own types;
// joined to emaw211 itself they bring emaw211's own types along, which XmlSerializer refuses beside emaw212's types of the same XML name.
// emaw212's EreignisTyp carries art as an element and has no Art to override: the copies leave out their Art override.
using Priletra.emaw.Core.emaw214;
using System.Xml.Serialization;

namespace Priletra.emaw.Core.emaw212
{
    using Priletra.emaw.Core.emaw211;

    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class AGHAenderungTeilnehmerdatenTyp : EreignisOhneReaktionTyp {
        
        private string nameField;

        private string vornameField;

        private AdresseTyp adresseField;

        private string adressezusatzField;

        private BetreuerdatenTyp betreuerdatenField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string vorname {
            get {
                return this.vornameField;
            }
            set {
                this.vornameField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public AdresseTyp adresse {
            get {
                return this.adresseField;
            }
            set {
                this.adresseField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string adressezusatz {
            get {
                return this.adressezusatzField;
            }
            set {
                this.adressezusatzField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public BetreuerdatenTyp betreuerdaten {
            get {
                return this.betreuerdatenField;
            }
            set {
                this.betreuerdatenField = value;
            }
        }
    }

    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class AGHAustrittVorzeitigVonTraegerTyp : EreignisOhneReaktionTyp {
        
        private DatumsbereichTyp foerderdauerbisherField;

        private DatumTyp austrittsdatumField;

        private AustrittsgrundAGHTyp austrittsgrundField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("foerderdauer-bisher", Order=0)]
        public DatumsbereichTyp foerderdauerbisher {
            get {
                return this.foerderdauerbisherField;
            }
            set {
                this.foerderdauerbisherField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public DatumTyp austrittsdatum {
            get {
                return this.austrittsdatumField;
            }
            set {
                this.austrittsdatumField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public AustrittsgrundAGHTyp austrittsgrund {
            get {
                return this.austrittsgrundField;
            }
            set {
                this.austrittsgrundField = value;
            }
        }
    }

    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class AGHVerlaengerungTeilnahmeTyp : EreignisOhneReaktionTyp {
        
        private DatumsbereichTyp foerderdauerbisherField;

        private DatumTyp verlaengerungbisField;

        private KundendatenAGHTyp kundendatenField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("foerderdauer-bisher", Order=0)]
        public DatumsbereichTyp foerderdauerbisher {
            get {
                return this.foerderdauerbisherField;
            }
            set {
                this.foerderdauerbisherField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("verlaengerung-bis", Order=1)]
        public DatumTyp verlaengerungbis {
            get {
                return this.verlaengerungbisField;
            }
            set {
                this.verlaengerungbisField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public KundendatenAGHTyp kundendaten {
            get {
                return this.kundendatenField;
            }
            set {
                this.kundendatenField = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungREHATyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungAMPTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungABHTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungBVBTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungBAETyp))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AnmeldungBeiTraegerTyp : AnmeldungTyp {
        
        private KontaktTyp ansprechpartnerbaField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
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
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungBeiTraegerTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungREHATyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungAMPTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungABHTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungBVBTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungBAETyp))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AnmeldungTyp : EreignisMitReaktionTyp {
        
        private DatumsbereichTyp foerderdauerField;
        
        private string massnahmezielField;
        
        private FoerderzielABHTyp foerderzielABHField;
        
        private bool foerderzielABHFieldSpecified;
        
        private string bemerkungcosachField;
        
        private KundendatenTyp kundendatenField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public DatumsbereichTyp foerderdauer {
            get {
                return this.foerderdauerField;
            }
            set {
                this.foerderdauerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string massnahmeziel {
            get {
                return this.massnahmezielField;
            }
            set {
                this.massnahmezielField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string bemerkungcosach {
            get {
                return this.bemerkungcosachField;
            }
            set {
                this.bemerkungcosachField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class AustrittBNFTyp : EreignisOhneReaktionTyp {
        
        private DatumTyp letztertagField;

        private BooleanStringTyp zielerreichtField;

        private BeendigungTyp beendigungField;

        private KuendigungTyp kuendigungField;

        private VerbleibTyp verbleibField;

        private ErgebnisAusbildungTyp ergebnisausbildungField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public DatumTyp letztertag {
            get {
                return this.letztertagField;
            }
            set {
                this.letztertagField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public BooleanStringTyp zielerreicht {
            get {
                return this.zielerreichtField;
            }
            set {
                this.zielerreichtField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public BeendigungTyp beendigung {
            get {
                return this.beendigungField;
            }
            set {
                this.beendigungField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public KuendigungTyp kuendigung {
            get {
                return this.kuendigungField;
            }
            set {
                this.kuendigungField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public VerbleibTyp verbleib {
            get {
                return this.verbleibField;
            }
            set {
                this.verbleibField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public ErgebnisAusbildungTyp ergebnisausbildung {
            get {
                return this.ergebnisausbildungField;
            }
            set {
                this.ergebnisausbildungField = value;
            }
        }
    }

    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class AustrittBVBTyp : EreignisOhneReaktionTyp {
        
        private DatumTyp letztertagField;

        private BooleanStringTyp zielerreichtField;

        private BeendigungTyp beendigungField;

        private KuendigungTyp kuendigungField;

        private VerbleibTyp verbleibField;

        private HSAZielTyp hsazielField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public DatumTyp letztertag {
            get {
                return this.letztertagField;
            }
            set {
                this.letztertagField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public BooleanStringTyp zielerreicht {
            get {
                return this.zielerreichtField;
            }
            set {
                this.zielerreichtField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public BeendigungTyp beendigung {
            get {
                return this.beendigungField;
            }
            set {
                this.beendigungField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public KuendigungTyp kuendigung {
            get {
                return this.kuendigungField;
            }
            set {
                this.kuendigungField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public VerbleibTyp verbleib {
            get {
                return this.verbleibField;
            }
            set {
                this.verbleibField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public HSAZielTyp hsaziel {
            get {
                return this.hsazielField;
            }
            set {
                this.hsazielField = value;
            }
        }
    }

    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class AustrittTyp : EreignisOhneReaktionTyp {
        
        private DatumTyp letztertagField;

        private BooleanStringTyp zielerreichtField;

        private BeendigungTyp beendigungField;

        private KuendigungTyp kuendigungField;

        private VerbleibTyp verbleibField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public DatumTyp letztertag {
            get {
                return this.letztertagField;
            }
            set {
                this.letztertagField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public BooleanStringTyp zielerreicht {
            get {
                return this.zielerreichtField;
            }
            set {
                this.zielerreichtField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public BeendigungTyp beendigung {
            get {
                return this.beendigungField;
            }
            set {
                this.beendigungField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public KuendigungTyp kuendigung {
            get {
                return this.kuendigungField;
            }
            set {
                this.kuendigungField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public VerbleibTyp verbleib {
            get {
                return this.verbleibField;
            }
            set {
                this.verbleibField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FeststellungFoerderbedarfABHTyp))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class FeststellungFoerderbedarfTyp : EreignisMitReaktionTyp
    {

        private DatumsbereichTyp foerderdauerField;

        private DatumTyp antragstellungbeiagenturField;

        private string massnahmezielField;

        private string bemerkungcosachField;

        private KundendatenTyp kundendatenField;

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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class KooperationBetriebTyp : EreignisOhneReaktionTyp {
        
        private string betriebField;

        private string betriebsnummerField;

        private AdresseTyp betriebsanschriftField;

        private KontaktTyp ansprechpartnerField;

        private DatumsbereichTyp zeitraumField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string betrieb {
            get {
                return this.betriebField;
            }
            set {
                this.betriebField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string betriebsnummer {
            get {
                return this.betriebsnummerField;
            }
            set {
                this.betriebsnummerField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public AdresseTyp betriebsanschrift {
            get {
                return this.betriebsanschriftField;
            }
            set {
                this.betriebsanschriftField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public KontaktTyp ansprechpartner {
            get {
                return this.ansprechpartnerField;
            }
            set {
                this.ansprechpartnerField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class KundeTyp {
        
        private string kundennummerField;
        
        private string cosachidField;
        
        private string nameField;
        
        private string vornameField;
        
        private GeschlTyp geschlechtField;
        
        private bool geschlechtFieldSpecified;
        
        private string arbeitsamtsnummerField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kundennummer {
            get {
                return this.kundennummerField;
            }
            set {
                this.kundennummerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string cosachid {
            get {
                return this.cosachidField;
            }
            set {
                this.cosachidField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string vorname {
            get {
                return this.vornameField;
            }
            set {
                this.vornameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public GeschlTyp geschlecht {
            get {
                return this.geschlechtField;
            }
            set {
                this.geschlechtField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool geschlechtSpecified {
            get {
                return this.geschlechtFieldSpecified;
            }
            set {
                this.geschlechtFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string arbeitsamtsnummer {
            get {
                return this.arbeitsamtsnummerField;
            }
            set {
                this.arbeitsamtsnummerField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class MassnahmeTyp {
        
        private string bezeichnungField;
        
        private MassnahmereferenzTyp massnahmenummerField;
        
        private string mcosachidField;
        
        private string losnummerField;
        
        private string losnummerlfdnrField;
        
        private string vergabenummerField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string bezeichnung {
            get {
                return this.bezeichnungField;
            }
            set {
                this.bezeichnungField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public MassnahmereferenzTyp massnahmenummer {
            get {
                return this.massnahmenummerField;
            }
            set {
                this.massnahmenummerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string mcosachid {
            get {
                return this.mcosachidField;
            }
            set {
                this.mcosachidField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=3)]
        public string losnummer {
            get {
                return this.losnummerField;
            }
            set {
                this.losnummerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=4)]
        public string losnummerlfdnr {
            get {
                return this.losnummerlfdnrField;
            }
            set {
                this.losnummerlfdnrField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string vergabenummer {
            get {
                return this.vergabenummerField;
            }
            set {
                this.vergabenummerField = value;
            }
        }
    }

    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class RueckmeldungKontaktTyp : EreignisOhneReaktionTyp {
        
        private ZusageAbsageTyp teilnahmeField;

        private NichtantrittGrundTyp grundField;

        private bool grundFieldSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public ZusageAbsageTyp teilnahme {
            get {
                return this.teilnahmeField;
            }
            set {
                this.teilnahmeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public NichtantrittGrundTyp grund {
            get {
                return this.grundField;
            }
            set {
                this.grundField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool grundSpecified {
            get {
                return this.grundFieldSpecified;
            }
            set {
                this.grundFieldSpecified = value;
            }
        }
    }

    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class WechselAusbildungsformTyp : EreignisOhneReaktionTyp {
        
        private string betriebField;

        private string betriebsnummerField;

        private KontaktTyp ansprechpartnerField;

        private AusbildungsformTyp ausbildungsformField;

        private DatumsbereichTyp zeitraumField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string betrieb {
            get {
                return this.betriebField;
            }
            set {
                this.betriebField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string betriebsnummer {
            get {
                return this.betriebsnummerField;
            }
            set {
                this.betriebsnummerField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public KontaktTyp ansprechpartner {
            get {
                return this.ansprechpartnerField;
            }
            set {
                this.ansprechpartnerField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public AusbildungsformTyp ausbildungsform {
            get {
                return this.ausbildungsformField;
            }
            set {
                this.ausbildungsformField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public DatumsbereichTyp zeitraum {
            get {
                return this.zeitraumField;
            }
            set {
                this.zeitraumField = value;
            }
        }
    }
}
