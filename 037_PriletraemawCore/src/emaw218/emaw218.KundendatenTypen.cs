namespace Priletra.emaw.Core.emaw218 {
    using System;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class AnmeldedatenAGHTyp {
        private DatumsbereichTyp foerderdauerField;
        private KundendatenAGHTyp kundendatenField;
        private AGHKontaktTyp kontaktagtraegerteamField;
        private AGHKontaktTyp kontaktbetreuerteamField;
        
        public DatumsbereichTyp foerderdauer {
            get {
                return this.foerderdauerField;
            }
            set {
                this.foerderdauerField = value;
            }
        }
        
        public KundendatenAGHTyp kundendaten {
            get {
                return this.kundendatenField;
            }
            set {
                this.kundendatenField = value;
            }
        }
        
        public AGHKontaktTyp kontaktagtraegerteam {
            get {
                return this.kontaktagtraegerteamField;
            }
            set {
                this.kontaktagtraegerteamField = value;
            }
        }
        
        public AGHKontaktTyp kontaktbetreuerteam {
            get {
                return this.kontaktbetreuerteamField;
            }
            set {
                this.kontaktbetreuerteamField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class KontaktOptionalTyp {
        private AnredeTyp anredeField;
        
        private bool anredeFieldSpecified;
        
        private string nameField;
        
        private string vornameField;
        
        private KommunikationswegeTyp kommunikationField;
        
        public AnredeTyp anrede {
            get {
                return this.anredeField;
            }
            set {
                this.anredeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool anredeSpecified {
            get {
                return this.anredeFieldSpecified;
            }
            set {
                this.anredeFieldSpecified = value;
            }
        }
        
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string vorname {
            get {
                return this.vornameField;
            }
            set {
                this.vornameField = value;
            }
        }
        
        public KommunikationswegeTyp kommunikation {
            get {
                return this.kommunikationField;
            }
            set {
                this.kommunikationField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class BegleitungsstundenMonatTyp {
        private string monatField;
        private string jahrField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string monat {
            get {
                return this.monatField;
            }
            set {
                this.monatField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string jahr {
            get {
                return this.jahrField;
            }
            set {
                this.jahrField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class VorkommaNachkomma025SchritteTyp {
        private string vorkommaField;
        private string nachkommaField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string vorkomma {
            get {
                return this.vorkommaField;
            }
            set {
                this.vorkommaField = value;
            }
        }
        
        public string nachkomma {
            get {
                return this.nachkommaField;
            }
            set {
                this.nachkommaField = value;
            }
        }

        public VorkommaNachkomma025SchritteTyp()
        {
        }

        public VorkommaNachkomma025SchritteTyp(VorkommaNachkomma025SchritteTyp Value)
        {
	        this.vorkomma  = Value.vorkomma ;
            this.nachkomma = Value.nachkomma;

        }

        public VorkommaNachkomma025SchritteTyp(emaw215.VorkommaNachkomma025SchritteTyp Value)
        {
	        this.vorkomma  = Value.vorkomma ;
            this.nachkomma = Value.nachkomma;

        }

        public VorkommaNachkomma025SchritteTyp(emaw216.VorkommaNachkomma025SchritteTyp Value)
        {
	        this.vorkomma  = Value.vorkomma ;
            this.nachkomma = Value.nachkomma;
        }

        public VorkommaNachkomma025SchritteTyp(decimal Value)
        {
            Value = Math.Round(Value, 2);

            this.vorkomma = Math.Max(Decimal.Zero, Math.Floor(Value)).ToString();
            this.nachkomma = Math.Max(Decimal.Zero, Math.Floor((Value * 100) % 100)).ToString("00");
        }

        public VorkommaNachkomma025SchritteTyp(double Value)
        {
            Value = Math.Round(Value, 2);

            this.vorkomma = Math.Max(0, Math.Floor(Value)).ToString();
            this.nachkomma = Math.Max(0, Math.Floor(Math.Round(Value * 100) % 100)).ToString("00");
        }

        public override string ToString()
        {
            return vorkomma + "," + (nachkomma.Length == 0 ? "00" : (nachkomma.Length == 1 ? "0" + nachkomma : nachkomma));
        }

        public decimal ToDecimal()
        {
            return decimal.Parse(ToString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
        }
        public double ToDouble()
        {
            return double.Parse(ToString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class TnBegleitungsstundenTyp {
        private string lfdnrField;
        private string kundennummerField;
        private string cosachidField;
        private string nameField;
        private string vornameField;
        private GeburtsDatumTyp geburtsdatumField;
        private VorkommaNachkomma025SchritteTyp teilnahmeanstuetzufoerderunterrichtField;
        private VorkommaNachkomma025SchritteTyp stabilisierungbetrieblberufsausbildungField;
        private VorkommaNachkomma025SchritteTyp davonausbildungsbegleitungField;
        private VorkommaNachkomma025SchritteTyp ausbildungsbegleitungvomagField;
        private VorkommaNachkomma025SchritteTyp davonsozpaedbegleitungField;
        private VorkommaNachkomma025SchritteTyp sozpaedbegleitungvomagField;
        private VorkommaNachkomma025SchritteTyp verbrauchtesunterstuetzungsbudgetField;
        private VorkommaNachkomma025SchritteTyp davonausbildungsbegleitungvonverbrauchtesunterstuetzungsbudgetField;
        private VorkommaNachkomma025SchritteTyp davonagkontaktField;

        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string lfdnr {
            get {
                return this.lfdnrField;
            }
            set {
                this.lfdnrField = value;
            }
        }
        
        public string kundennummer {
            get {
                return this.kundennummerField;
            }
            set {
                this.kundennummerField = value;
            }
        }
        
        public string cosachid {
            get {
                return this.cosachidField;
            }
            set {
                this.cosachidField = value;
            }
        }
        
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string vorname {
            get {
                return this.vornameField;
            }
            set {
                this.vornameField = value;
            }
        }
        
        public GeburtsDatumTyp geburtsdatum {
            get {
                return this.geburtsdatumField;
            }
            set {
                this.geburtsdatumField = value;
            }
        }
        
        public VorkommaNachkomma025SchritteTyp teilnahmeanstuetzufoerderunterricht {
            get {
                return this.teilnahmeanstuetzufoerderunterrichtField;
            }
            set {
                this.teilnahmeanstuetzufoerderunterrichtField = value;
            }
        }
        
        public VorkommaNachkomma025SchritteTyp stabilisierungbetrieblberufsausbildung {
            get {
                return this.stabilisierungbetrieblberufsausbildungField;
            }
            set {
                this.stabilisierungbetrieblberufsausbildungField = value;
            }
        }
        
        public VorkommaNachkomma025SchritteTyp davonausbildungsbegleitung {
            get {
                return this.davonausbildungsbegleitungField;
            }
            set {
                this.davonausbildungsbegleitungField = value;
            }
        }
        
        public VorkommaNachkomma025SchritteTyp ausbildungsbegleitungvomag {
            get {
                return this.ausbildungsbegleitungvomagField;
            }
            set {
                this.ausbildungsbegleitungvomagField = value;
            }
        }
        
        public VorkommaNachkomma025SchritteTyp davonsozpaedbegleitung {
            get {
                return this.davonsozpaedbegleitungField;
            }
            set {
                this.davonsozpaedbegleitungField = value;
            }
        }
        
        public VorkommaNachkomma025SchritteTyp sozpaedbegleitungvomag {
            get {
                return this.sozpaedbegleitungvomagField;
            }
            set {
                this.sozpaedbegleitungvomagField = value;
            }
        }
        
        public VorkommaNachkomma025SchritteTyp verbrauchtesunterstuetzungsbudget {
            get {
                return this.verbrauchtesunterstuetzungsbudgetField;
            }
            set {
                this.verbrauchtesunterstuetzungsbudgetField = value;
            }
        }
        
        public VorkommaNachkomma025SchritteTyp davonausbildungsbegleitungvonverbrauchtesunterstuetzungsbudget {
            get {
                return this.davonausbildungsbegleitungvonverbrauchtesunterstuetzungsbudgetField;
            }
            set {
                this.davonausbildungsbegleitungvonverbrauchtesunterstuetzungsbudgetField = value;
            }
        }
        
        public VorkommaNachkomma025SchritteTyp davonagkontakt {
            get {
                return this.davonagkontaktField;
            }
            set {
                this.davonagkontaktField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class KundeKontaktdatenTyp {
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
        
        public AdresseTyp adresse {
            get {
                return this.adresseField;
            }
            set {
                this.adresseField = value;
            }
        }
        
        public string adressezusatz {
            get {
                return this.adressezusatzField;
            }
            set {
                this.adressezusatzField = value;
            }
        }
        
        public DatumsbereichTyp foerderdauer {
            get {
                return this.foerderdauerField;
            }
            set {
                this.foerderdauerField = value;
            }
        }
        
        public KommunikationswegeTyp kommunikation {
            get {
                return this.kommunikationField;
            }
            set {
                this.kommunikationField = value;
            }
        }
        
        public BetreuerdatenTyp betreuerdaten {
            get {
                return this.betreuerdatenField;
            }
            set {
                this.betreuerdatenField = value;
            }
        }
        
        public BooleanStringTyp statuswartet {
            get {
                return this.statuswartetField;
            }
            set {
                this.statuswartetField = value;
            }
        }
        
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
    public class ABHDatenTyp {
        private string ausbildungsberufField;
        private string ausbildungsbetriebField;
        private string stunden_gesamtField;
        private string stunden_foerderbereichField;
        private string stunden_lage_verteilungField;
        private BooleanStringTyp soz_paed_betreuungField;
        private bool soz_paed_betreuungFieldSpecified;
        private BooleanStringTyp berufspraktische_inhalteField;
        private bool berufspraktische_inhalteFieldSpecified;
        
        public string ausbildungsberuf {
            get {
                return this.ausbildungsberufField;
            }
            set {
                this.ausbildungsberufField = value;
            }
        }
        
        public string ausbildungsbetrieb {
            get {
                return this.ausbildungsbetriebField;
            }
            set {
                this.ausbildungsbetriebField = value;
            }
        }
        
        public string stunden_gesamt {
            get {
                return this.stunden_gesamtField;
            }
            set {
                this.stunden_gesamtField = value;
            }
        }
        
        public string stunden_foerderbereich {
            get {
                return this.stunden_foerderbereichField;
            }
            set {
                this.stunden_foerderbereichField = value;
            }
        }
        
        public string stunden_lage_verteilung {
            get {
                return this.stunden_lage_verteilungField;
            }
            set {
                this.stunden_lage_verteilungField = value;
            }
        }
        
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BVBDatenTyp))]
    public class BAEDatenTyp {
        private string foerderbedarfField;
        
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
    public class BVBDatenTyp : BAEDatenTyp {
        private BooleanStringTyp komplexerfoerderbedarfField;
        
        private bool komplexerfoerderbedarfFieldSpecified;
        
        private MassnahmeEinstiegTyp massnahmeeinstiegField;
        
        private bool massnahmeeinstiegFieldSpecified;
        
        private string ausbildungswunschField;
        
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
    public class QualifikationsTyp {
        private string schulabschlussField;
        private string notenField;
        private string berufsausbildungField;
        private string qualifikationField;
        
        public string schulabschluss {
            get {
                return this.schulabschlussField;
            }
            set {
                this.schulabschlussField = value;
            }
        }
        
        public string noten {
            get {
                return this.notenField;
            }
            set {
                this.notenField = value;
            }
        }
        
        public string berufsausbildung {
            get {
                return this.berufsausbildungField;
            }
            set {
                this.berufsausbildungField = value;
            }
        }
        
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
    public class KundendatenTyp {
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
        
        public GeburtsDatumTyp geburtsdatum {
            get {
                return this.geburtsdatumField;
            }
            set {
                this.geburtsdatumField = value;
            }
        }
        
        public string referenznr {
            get {
                return this.referenznrField;
            }
            set {
                this.referenznrField = value;
            }
        }
        
        public AdresseTyp adresse {
            get {
                return this.adresseField;
            }
            set {
                this.adresseField = value;
            }
        }
        
        public string adressezusatz {
            get {
                return this.adressezusatzField;
            }
            set {
                this.adressezusatzField = value;
            }
        }
        
        public KommunikationswegeTyp kommunikation {
            get {
                return this.kommunikationField;
            }
            set {
                this.kommunikationField = value;
            }
        }
        
        public BooleanStringTyp betreuer {
            get {
                return this.betreuerField;
            }
            set {
                this.betreuerField = value;
            }
        }
        
        public BetreuerdatenTyp betreuerdaten {
            get {
                return this.betreuerdatenField;
            }
            set {
                this.betreuerdatenField = value;
            }
        }
        
        public QualifikationsTyp qualifikation {
            get {
                return this.qualifikationField;
            }
            set {
                this.qualifikationField = value;
            }
        }
        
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
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="AGH-BasisAblehnung-MassnahmeTyp", Namespace="http://ba.emaw.types")]
    public class AGHBasisAblehnungMassnahmeTyp : EreignisOhneReaktionTyp {
        private string begruendungField;
        private EreignisTyp ereignisField;
        
        public string begruendung {
            get {
                return this.begruendungField;
            }
            set {
                this.begruendungField = value;
            }
        }
        
        public EreignisTyp ereignis {
            get {
                return this.ereignisField;
            }
            set {
                this.ereignisField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class KundeTyp {
        private string kundennummerField;
        
        private string cosachidField;
        
        private string nameField;
        
        private string vornameField;
        
        private GeschlTyp geschlechtField;
        
        private bool geschlechtFieldSpecified;
        
        private string arbeitsamtsnummerField;
        
        public string kundennummer {
            get {
                return this.kundennummerField;
            }
            set {
                this.kundennummerField = value;
            }
        }
        
        public string cosachid {
            get {
                return this.cosachidField;
            }
            set {
                this.cosachidField = value;
            }
        }
        
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string vorname {
            get {
                return this.vornameField;
            }
            set {
                this.vornameField = value;
            }
        }
        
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
    public class MassnahmeTyp {
        private string bezeichnungField;

        private MassnahmereferenzTyp massnahmenummerField;
        
        private string mcosachidField;
        
        private string losnummerField;
        
        private string losnummerlfdnrField;
        
        private string vergabenummerField;
        
        public string bezeichnung {
            get {
                return this.bezeichnungField;
            }
            set {
                this.bezeichnungField = value;
            }
        }
        
        public MassnahmereferenzTyp massnahmenummer {
            get {
                return this.massnahmenummerField;
            }
            set {
                this.massnahmenummerField = value;
            }
        }
        
        public string mcosachid {
            get {
                return this.mcosachidField;
            }
            set {
                this.mcosachidField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string losnummer {
            get {
                return this.losnummerField;
            }
            set {
                this.losnummerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string losnummerlfdnr {
            get {
                return this.losnummerlfdnrField;
            }
            set {
                this.losnummerlfdnrField = value;
            }
        }
        
        public string vergabenummer {
            get {
                return this.vergabenummerField;
            }
            set {
                this.vergabenummerField = value;
            }
        }

        public override string ToString()
        {
	        string s1 = ($"{bezeichnung} {massnahmenummer}").Trim();

	        if(!string.IsNullOrEmpty(vergabenummer))
		        s1 += ", Vergabe-Nr: " + vergabenummer;

	        if(!string.IsNullOrEmpty(losnummer))
		        s1 += ", Los: " + losnummer;

	        return s1;
        }
    
        public MassnahmeTyp()
        {}

    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class BezeichnungTyp {
        private string nameField;
        
        private string zusatzField;
        
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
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
