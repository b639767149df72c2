namespace Priletra.emaw.Core.emaw214 {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class KundeKontaktdatenTyp {
        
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

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public BooleanStringTyp allgemeinerteilnehmer {
            get {
                return this.allgemeinerteilnehmerField;
            }
            set {
                this.allgemeinerteilnehmerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool allgemeinerteilnehmerSpecified {
            get {
                return this.allgemeinerteilnehmerFieldSpecified;
            }
            set {
                this.allgemeinerteilnehmerFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public BooleanStringTyp internat {
            get {
                return this.internatField;
            }
            set {
                this.internatField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool internatSpecified {
            get {
                return this.internatFieldSpecified;
            }
            set {
                this.internatFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public AdresseTyp adresse {
            get {
                return this.adresseField;
            }
            set {
                this.adresseField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string adressezusatz {
            get {
                return this.adressezusatzField;
            }
            set {
                this.adressezusatzField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public DatumsbereichTyp foerderdauer {
            get {
                return this.foerderdauerField;
            }
            set {
                this.foerderdauerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public KommunikationswegeTyp kommunikation {
            get {
                return this.kommunikationField;
            }
            set {
                this.kommunikationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public BetreuerdatenTyp betreuerdaten {
            get {
                return this.betreuerdatenField;
            }
            set {
                this.betreuerdatenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public BooleanStringTyp statuswartet {
            get {
                return this.statuswartetField;
            }
            set {
                this.statuswartetField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public DatumTyp warteterfassungsdatum {
            get {
                return this.warteterfassungsdatumField;
            }
            set {
                this.warteterfassungsdatumField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class ABHDatenTyp {
        
        private string ausbildungsberufField;
        
        private string ausbildungsbetriebField;
        
        private string stunden_gesamtField;
        
        private string stunden_foerderbereichField;
        
        private string stunden_lage_verteilungField;
        
        private BooleanStringTyp soz_paed_betreuungField;
        
        private bool soz_paed_betreuungFieldSpecified;
        
        private BooleanStringTyp berufspraktische_inhalteField;
        
        private bool berufspraktische_inhalteFieldSpecified;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string ausbildungsberuf {
            get {
                return this.ausbildungsberufField;
            }
            set {
                this.ausbildungsberufField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string ausbildungsbetrieb {
            get {
                return this.ausbildungsbetriebField;
            }
            set {
                this.ausbildungsbetriebField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string stunden_gesamt {
            get {
                return this.stunden_gesamtField;
            }
            set {
                this.stunden_gesamtField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string stunden_foerderbereich {
            get {
                return this.stunden_foerderbereichField;
            }
            set {
                this.stunden_foerderbereichField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string stunden_lage_verteilung {
            get {
                return this.stunden_lage_verteilungField;
            }
            set {
                this.stunden_lage_verteilungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public BooleanStringTyp soz_paed_betreuung {
            get {
                return this.soz_paed_betreuungField;
            }
            set {
                this.soz_paed_betreuungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool soz_paed_betreuungSpecified {
            get {
                return this.soz_paed_betreuungFieldSpecified;
            }
            set {
                this.soz_paed_betreuungFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public BooleanStringTyp berufspraktische_inhalte {
            get {
                return this.berufspraktische_inhalteField;
            }
            set {
                this.berufspraktische_inhalteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool berufspraktische_inhalteSpecified {
            get {
                return this.berufspraktische_inhalteFieldSpecified;
            }
            set {
                this.berufspraktische_inhalteFieldSpecified = value;
            }
        }
    }

    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BVBDatenTyp))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class BAEDatenTyp {
        
        private string foerderbedarfField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string foerderbedarf {
            get {
                return this.foerderbedarfField;
            }
            set {
                this.foerderbedarfField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class BVBDatenTyp : BAEDatenTyp {
        
        private BooleanStringTyp komplexerfoerderbedarfField;
        
        private bool komplexerfoerderbedarfFieldSpecified;
        
        private MassnahmeEinstiegTyp massnahmeeinstiegField;
        
        private bool massnahmeeinstiegFieldSpecified;
        
        private string ausbildungswunschField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public BooleanStringTyp komplexerfoerderbedarf {
            get {
                return this.komplexerfoerderbedarfField;
            }
            set {
                this.komplexerfoerderbedarfField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool komplexerfoerderbedarfSpecified {
            get {
                return this.komplexerfoerderbedarfFieldSpecified;
            }
            set {
                this.komplexerfoerderbedarfFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public MassnahmeEinstiegTyp massnahmeeinstieg {
            get {
                return this.massnahmeeinstiegField;
            }
            set {
                this.massnahmeeinstiegField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool massnahmeeinstiegSpecified {
            get {
                return this.massnahmeeinstiegFieldSpecified;
            }
            set {
                this.massnahmeeinstiegFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string ausbildungswunsch {
            get {
                return this.ausbildungswunschField;
            }
            set {
                this.ausbildungswunschField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class QualifikationsTyp {
        
        private string schulabschlussField;
        
        private string notenField;
        
        private string berufsausbildungField;
        
        private string qualifikationField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string schulabschluss {
            get {
                return this.schulabschlussField;
            }
            set {
                this.schulabschlussField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string noten {
            get {
                return this.notenField;
            }
            set {
                this.notenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string berufsausbildung {
            get {
                return this.berufsausbildungField;
            }
            set {
                this.berufsausbildungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string qualifikation {
            get {
                return this.qualifikationField;
            }
            set {
                this.qualifikationField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class KundendatenTyp {
        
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

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public BooleanStringTyp allgemeinerteilnehmer {
            get {
                return this.allgemeinerteilnehmerField;
            }
            set {
                this.allgemeinerteilnehmerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool allgemeinerteilnehmerSpecified {
            get {
                return this.allgemeinerteilnehmerFieldSpecified;
            }
            set {
                this.allgemeinerteilnehmerFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public GeburtsDatumTyp geburtsdatum {
            get {
                return this.geburtsdatumField;
            }
            set {
                this.geburtsdatumField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string referenznr {
            get {
                return this.referenznrField;
            }
            set {
                this.referenznrField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public AdresseTyp adresse {
            get {
                return this.adresseField;
            }
            set {
                this.adresseField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string adressezusatz {
            get {
                return this.adressezusatzField;
            }
            set {
                this.adressezusatzField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public KommunikationswegeTyp kommunikation {
            get {
                return this.kommunikationField;
            }
            set {
                this.kommunikationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public BooleanStringTyp betreuer {
            get {
                return this.betreuerField;
            }
            set {
                this.betreuerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public BetreuerdatenTyp betreuerdaten {
            get {
                return this.betreuerdatenField;
            }
            set {
                this.betreuerdatenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public QualifikationsTyp qualifikation {
            get {
                return this.qualifikationField;
            }
            set {
                this.qualifikationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public RechtskreisTyp rechtskreis {
            get {
                return this.rechtskreisField;
            }
            set {
                this.rechtskreisField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool rechtskreisSpecified {
            get {
                return this.rechtskreisFieldSpecified;
            }
            set {
                this.rechtskreisFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string svnummer {
            get {
                return this.svnummerField;
            }
            set {
                this.svnummerField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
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

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kundennummer {
            get {
                return this.kundennummerField;
            }
            set {
                this.kundennummerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string cosachid {
            get {
                return this.cosachidField;
            }
            set {
                this.cosachidField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string vorname {
            get {
                return this.vornameField;
            }
            set {
                this.vornameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public GeschlTyp geschlecht {
            get {
                return this.geschlechtField;
            }
            set {
                this.geschlechtField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool geschlechtSpecified {
            get {
                return this.geschlechtFieldSpecified;
            }
            set {
                this.geschlechtFieldSpecified = value;
            }
        }
        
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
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

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string bezeichnung {
            get {
                return this.bezeichnungField;
            }
            set {
                this.bezeichnungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public MassnahmereferenzTyp massnahmenummer {
            get {
                return this.massnahmenummerField;
            }
            set {
                this.massnahmenummerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string mcosachid {
            get {
                return this.mcosachidField;
            }
            set {
                this.mcosachidField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=3)]
        public string losnummer {
            get {
                return this.losnummerField;
            }
            set {
                this.losnummerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=4)]
        public string losnummerlfdnr {
            get {
                return this.losnummerlfdnrField;
            }
            set {
                this.losnummerlfdnrField = value;
            }
        }
        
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class BezeichnungTyp {
        
        private string nameField;
        
        private string zusatzField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string zusatz {
            get {
                return this.zusatzField;
            }
            set {
                this.zusatzField = value;
            }
        }
    }
}
