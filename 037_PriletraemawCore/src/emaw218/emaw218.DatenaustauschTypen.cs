#pragma warning disable 1591

namespace Priletra.emaw.Core.emaw218 {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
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

        public override EreignisArtTyp Art {
            get { 
                return EreignisArtTyp.WechselAusbildungsform; 
            }
        }

        public string betrieb {
            get {
                return this.betriebField;
            }
            set {
                this.betriebField = value;
            }
        }
        
        public string betriebsnummer {
            get {
                return this.betriebsnummerField;
            }
            set {
                this.betriebsnummerField = value;
            }
        }
        
        public KontaktTyp ansprechpartner {
            get {
                return this.ansprechpartnerField;
            }
            set {
                this.ansprechpartnerField = value;
            }
        }
        
        public AusbildungsformTyp ausbildungsform {
            get {
                return this.ausbildungsformField;
            }
            set {
                this.ausbildungsformField = value;
            }
        }
        
        public DatumsbereichTyp zeitraum {
            get {
                return this.zeitraumField;
            }
            set {
                this.zeitraumField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class WochenFehlzeitTyp : EreignisOhneReaktionTyp {

        private FehlzeitKalenderwochenTyp wocheField;

        public override EreignisArtTyp Art {
            get { 
                return EreignisArtTyp.WochenFehlzeit; 
            }
        }
        
        public FehlzeitKalenderwochenTyp woche {
            get {
                return this.wocheField;
            }
            set {
                this.wocheField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class ZustimmungTyp : EreignisOhneReaktionTyp {

        private string begruendungField;

        private EreignisTyp ereignisField;

        public override EreignisArtTyp Art {
            get { 
                return EreignisArtTyp.Zustimmung; 
            }
        }
        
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
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EreignismitBezugTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BestaetigungAufstockungPlatzkapazitaetTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PhaseIAblehnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PhaseIZustimmungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EreignisOhneReaktionTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHMitteilungLoeschungTeilnehmerTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHNeuAuszahlungMonatsabrechnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHNeuMonatsabrechnungOhneBeanstandungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHBasisAblehnungMassnahmeTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHErledigungMassnahmeberichtTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHMassnahmeberichtTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHAenderungAnsprechpartnerTraegerteamTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHAblehnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHBestaetigungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHAblehnungAustrittTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHBestaetigungAustrittTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHAustrittVorzeitigVonTraegerTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHAustrittVorzeitigVonJCTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHVerlaengerungTeilnahmeTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHAenderungTeilnehmerdatenTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHAenderungAnsprechpartnerBetreuerteamTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHAbsageAATyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHZusageAATyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHAbsageTraegerTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NachweisFoerderzielbereichTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UnterbrechungszeitraumTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AsAZustimmungMeldungBegleitungsstundenTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AsAZustimmungAenderungStundenanzahlTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UebermittlungMassnahmeDokumenteTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UebermittlungTeilnehmerDokumenteTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(KooperationBetriebV2Typ))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(KooperationBetriebTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(WechselAusbildungsformTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MitteilungPraktikumsverguetungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AustrittBVBTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AustrittBNFTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AustrittTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PhaseIEndeTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(WochenFehlzeitTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AusbildungsvertragVonTraegerV2Typ))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AusbildungsvertragVonTraegerTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnwesenheitMonatTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NichtantrittTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EintrittTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RueckmeldungKontaktTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MitteilungAufstockungPlatzkapazitaetTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ZustimmungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AenderungTeilnehmerdatenTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AenderungAnsprechpartnerBATyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SVAnmeldungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MitteilungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(KorrekturTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EreignisMitReaktionTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AbrechnungAGHTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHNeuKorrekturMonatsabrechnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHNeuBeanstandungMonatsabrechnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHNeuMonatsabrechnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHNeuAnforderungMonatsabrechnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHKorrekturMonatsabrechnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHBeanstandungMonatsabrechnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHMonatsabrechnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHAnforderungMonatsabrechnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHAnforderungMassnahmeberichtTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHNichtantrittVonTraegerTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHZusageTraegerTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHAnmeldungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AsAAenderungStundenFoerderdauerTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AsAAblehnungMeldungBegleitungsstundenTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AblehnungAufstockungPlatzkapazitaetTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AsAAblehnungAenderungStundenanzahlTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FragebogenESFTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(WechselAusbildungsformV2Typ))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PhaseIVerlaengerungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VerlaengerungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BeurteilungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FeststellungFoerderbedarfTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FeststellungFoerderbedarfABHTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AsAMeldungBegleitungsstundenTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AsAMitteilungAenderungStundenanzahlTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BegleitungsstundenTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AsABegleitungsstundenTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AsAAufforderungBegleitungsstundenTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AblehnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungKontaktTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungBeiTraegerTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungREHATyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungAMPTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungABHTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungBVBTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungBAETyp))]
    public class EreignisTyp : EreignisTypViewBase {

        private EreignisArtTyp artField;
        
        private DatumTyp datumField;
        
        private string ereignisidField;

        [XmlIgnoreAttribute()]
        public virtual EreignisArtTyp Art
        {
            get
            {
                return art;
            }
        }

        protected EreignisTyp()
        {
           art = Art;
        }

        [XmlIgnoreAttribute()]
        public string BemerkungUntyped
        {
            get
            {
                if (this is EreignisMitReaktionTyp)
                    return ((EreignisMitReaktionTyp)this).bemerkung;
                if (this is EreignisOhneReaktionTyp)
                    return ((EreignisOhneReaktionTyp)this).bemerkung;
                if (this is EreignismitBezugTyp)
                    return ((EreignismitBezugTyp)this).bemerkung;
                return null;
            }

            set
            {
                if (this is EreignisMitReaktionTyp)
                {
                    ((EreignisMitReaktionTyp)this).bemerkung = value;
                    return;
                }
                if (this is EreignisOhneReaktionTyp)
                {
                    ((EreignisOhneReaktionTyp)this).bemerkung = value;
                    return;
                }
                if (this is EreignismitBezugTyp)
                {
                    ((EreignismitBezugTyp)this).bemerkung = value;
                    return;
                }
                throw new System.Exception("The type of value must be from type EreignisMitReaktionTyp, EreignisMitReaktionTyp or EreignisMitBezugTyp.");
            }
        }

        [XmlIgnoreAttribute()]
        public string BezugIdUntyped
        {
            get
            {
                if (this is EreignisMitReaktionTyp)
                    return ((EreignisMitReaktionTyp)this).bezugsid;
                if (this is EreignisOhneReaktionTyp)
                    return ((EreignisOhneReaktionTyp)this).bezugsid;
                if (this is EreignismitBezugTyp)
                    return ((EreignismitBezugTyp)this).bezugsid;
                return null;
            }

            set
            {
                if (this is EreignisMitReaktionTyp)
                {
                    ((EreignisMitReaktionTyp)this).bezugsid = value;
                    return;
                }
                if (this is EreignisOhneReaktionTyp)
                {
                    ((EreignisOhneReaktionTyp)this).bezugsid = value;
                    return;
                }
                if (this is EreignismitBezugTyp)
                {
                    ((EreignismitBezugTyp)this).bezugsid = value;
                    return;
                }
                throw new System.Exception("The type of value must be from type EreignisMitReaktionTyp, EreignisMitReaktionTyp or EreignisMitBezugTyp.");
            }
        }

        public EreignisArtTyp art {
            get {
                return this.artField;
            }
            set {
                this.artField = value;
            }
        }
        public DatumTyp datum {
            get {
                return this.datumField;
            }
            set {
                this.datumField = value;
            }
        }
        public string ereignisid {
            get {
                return this.ereignisidField;
            }
            set {
                this.ereignisidField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class GeburtsDatumTyp {
        
        private string tagField;
        
        private string monatField;
        
        private string jahrField;
        
        public GeburtsDatumTyp()
        {}

        public GeburtsDatumTyp(System.DateTime RealDate)
        {
            jahr = RealDate.Year.ToString();
            monat = RealDate.Month.ToString();
            tag = RealDate.Day.ToString();
        }

        public override string ToString()
        {
            System.DateTime? dt = ToDate();
            return dt != null ? dt.Value.ToShortDateString() : null;
        }

        public System.DateTime ToDate()
        {
            int y;
            if (!int.TryParse(jahr, out y))
                return new System.DateTime();
            
            int m;
            if (!int.TryParse(monat, out m))
                return new System.DateTime();

            int d;
            if (!int.TryParse(tag, out d))
                return new System.DateTime();

            if (y == 0 || m == 0 || d == 0)
                return new System.DateTime();

            return new System.DateTime(y, m, d);
        }

        [XmlElement(DataType="nonNegativeInteger")]
        public string tag
        {
            get
            {
                return this.tagField;
            }
            set
            {
                this.tagField = value;
            }
        }
        
        [XmlElement(DataType="nonNegativeInteger")]
        public string monat
        {
            get
            {
                return this.monatField;
            }
            set
            {
                this.monatField = value;
            }
        }
        
        [XmlElement(DataType="nonNegativeInteger")]
        public string jahr
        {
            get
            {
                return this.jahrField;
            }
            set
            {
                this.jahrField = value;
            }
        }
    }
    
    public static class Info
    {
        public static System.Version EmawVersion = new System.Version("2.18");

        public static System.Version QuittungVersion = new System.Version("1.00");

        public static readonly System.DateTime Day18112023 = new System.DateTime(2023, 11, 18);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHKontaktTyp))]
    public class KontaktTyp {
        
        private AnredeTyp anredeField;
        
        private string nameField;
        
        private string vornameField;
        
        private KommunikationswegeTyp kommunikationField;
        
        public override string ToString()
        {
            if (anrede == AnredeTyp.Herr)
                return "Herr " + (vorname + " " + name).Trim();
            return (anrede == AnredeTyp.Frau) ? "Frau " + (vorname + " " + name).Trim() : (vorname + " " + name).Trim();
        }

        public string ToStringOhneAnrede()
        {
            return (vorname + " " + name).Trim();
        }

        public string ToStringNurAnrede()
        {
            if (anrede == AnredeTyp.Herr)
                return "Herr";
            return (anrede == AnredeTyp.Frau) ? "Frau" : "";
        }
        
        public AnredeTyp anrede {
            get {
                return this.anredeField;
            }
            set {
                this.anredeField = value;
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
    public class MassnahmereferenzTyp : BAReferenzTyp {

        private string _Text;

        private string _Quelle;

        private string _Tv;

        private const string AANrTyp = @"[0-9][0-9][0-9]";

        private const string QuelleTyp = @"\d";

        private const string LfdNrTyp = @"\d+";

        private const string MassnahmeJahrTyp = @"\d{2}";

        private const string TeilverfahrenTyp = @"\d{2}";

        private const string ObsoleteSimplePattern = @"^(?<AANr>[0-9][0-9][0-9])/(?<LfdNr>\d+)/(?<MnJahr>\d{2})$";

        private const string ObsoleteEnhancedPattern = @"^(?<AANr>[0-9][0-9][0-9])/(?<LfdNr>\d+)/(?<Quelle>\d)/(?<MnJahr>\d{2})$";

        private const string ActualPattern = @"^(?<AANr>[0-9][0-9][0-9])/(?<LfdNr>\d+)/(?<MnJahr>\d{2})/(?<Quelle>\d)$";

        private const string ActualFullPattern = @"^(?<AANr>[0-9][0-9][0-9])/(?<LfdNr>\d+)/(?<MnJahr>\d{2})/(?<Quelle>\d)/(?<Tv>\d{2})$";

        private static System.Text.RegularExpressions.Regex ObsoleteSimpleRegEx;

        private static System.Text.RegularExpressions.Regex ObsoleteEnhancedRegEx;

        private static System.Text.RegularExpressions.Regex ActualRegEx;

        private static System.Text.RegularExpressions.Regex ActualFullRegEx;

        private string jahrField;

        public MassnahmereferenzTyp()
        {}

        public MassnahmereferenzTyp(string MassnahmeNr)
        {
            _Text = MassnahmeNr;
            Validate();
        }

        public MassnahmereferenzTyp(string MassnahmeNr, string Quelle)
        {
            _Text = MassnahmeNr;
            _Quelle = Quelle;
            Validate();
        }

        public override string ToString()
        {
            return $"{arbeitsamtsnummer}/{lfdnr}/{jahr}/{quelle}";
        }

        public void Validate()
        {
            if (_Text == null)
                throw new System.ArgumentException("Die Maßnahmenummer ist leer (NULL) und kann deshalb nicht validiert werden.");
            
            if (ActualFullRegEx == null)
                ActualFullRegEx = new System.Text.RegularExpressions.Regex(ActualFullPattern, System.Text.RegularExpressions.RegexOptions.Compiled);

            var match = ActualFullRegEx.Match(_Text);
            if (match.Success)
            {
                _Tv = match.Groups["Tv"].Value;
            }
            else
            {
                if (ActualRegEx == null)
                    ActualRegEx = new System.Text.RegularExpressions.Regex(ActualPattern, System.Text.RegularExpressions.RegexOptions.Compiled);
                
                match = ActualRegEx.Match(_Text);
                if (!match.Success)
                {
                    if (ObsoleteEnhancedRegEx == null)
                        ObsoleteEnhancedRegEx = new System.Text.RegularExpressions.Regex(ObsoleteEnhancedPattern, System.Text.RegularExpressions.RegexOptions.Compiled);
                    
                    match = ObsoleteEnhancedRegEx.Match(_Text);
                    if (!match.Success)
                    {
                        if (ObsoleteSimpleRegEx == null)
                            ObsoleteSimpleRegEx = new System.Text.RegularExpressions.Regex(ObsoleteSimplePattern, System.Text.RegularExpressions.RegexOptions.Compiled);
                        
                        match = ObsoleteSimpleRegEx.Match(_Text);
                        if (!match.Success)
                            throw new System.ArgumentException("Die Maßnahmereferenznummer stimmt nicht mit dem vorgegebenen Format (AA-Nr./lfd. Nr./Jahr/Quelle/Teilverfahren) überein.");

                        quelle = _Quelle ?? "1";
                    }
                }
            }
            arbeitsamtsnummer = match.Groups["AANr"].Value;
            lfdnr = match.Groups["LfdNr"].Value;
            jahr = match.Groups["MnJahr"].Value;
            if (match.Groups["Quelle"].Success)
                quelle = match.Groups["Quelle"].Value;
            else
                quelle = _Quelle ?? "1";
        }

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
    public class OrtTyp {
        
        private string plzField;
        
        private string postortField;
        
        public override string ToString()
        {
            string s = "";
            if (plz != null)
                s += (plz + " ");
            if (postort != null)
                s += postort;
            return s.Trim();
        }

        public string plz {
            get {
                return this.plzField;
            }
            set {
                this.plzField = value;
            }
        }
        
        public string postort {
            get {
                return this.postortField;
            }
            set {
                this.postortField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    [System.Xml.Serialization.XmlRootAttribute("emaw", Namespace="http://ba.emaw.types", IsNullable=false)]
    public class EmawTyp {
        
        private string versionField;
        
        private DatenaustauschTyp datenField;
        
        private EreignisTyp ereignisField;
        
        public string version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        public DatenaustauschTyp daten {
            get {
                return this.datenField;
            }
            set {
                this.datenField = value;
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
    public class DatenaustauschTyp {
        
        private TraegerTyp traegerField;
        
        private MassnahmeTyp massnahmeField;
        
        private KundeTyp kundeField;
        
        private string verfahrenszweigField;
        
        public TraegerTyp traeger {
            get {
                return this.traegerField;
            }
            set {
                this.traegerField = value;
            }
        }
        
        public MassnahmeTyp massnahme {
            get {
                return this.massnahmeField;
            }
            set {
                this.massnahmeField = value;
            }
        }
        
        public KundeTyp kunde {
            get {
                return this.kundeField;
            }
            set {
                this.kundeField = value;
            }
        }
        
        public string verfahrenszweig {
            get {
                return this.verfahrenszweigField;
            }
            set {
                this.verfahrenszweigField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class TraegerTyp {
        
        private TraegerreferenzTyp traegernummerField;
        
        private string tcosachidField;

        private BezeichnungTyp bezeichnungField;
        
        public TraegerreferenzTyp traegernummer {
            get {
                return this.traegernummerField;
            }
            set {
                this.traegernummerField = value;
            }
        }

        public string tcosachid {
            get {
                return this.tcosachidField;
            }
            set {
                this.tcosachidField = value;
            }
        }

        public BezeichnungTyp bezeichnung {
            get {
                return this.bezeichnungField;
            }
            set {
                this.bezeichnungField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class TraegerreferenzTyp : BAReferenzTyp {
        
        public TraegerreferenzTyp()
        {}

        public TraegerreferenzTyp(string TraegerNr)
        {
            var split = TraegerNr.Trim().Split('/');
            if (split.Length == 3 | split.Length == 4)
            {
                arbeitsamtsnummer = split[0];
                lfdnr = split[1];
                quelle = split[2];
            }
            else
            {
                throw new System.Exception("Die Trägernummer (" + TraegerNr + ") hat das falsche Format. Sie muss im Format AANr/lfd.Nr./Quelle sein.");
            }
        }

        public override string ToString()
        {
            return base.ToString();
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class AuszahlungSummenTyp {
        
        private string summetntField;
        
        private VorkommaNachkommaTyp summetnstundenField;
        
        private VorkommaNachkommaTyp summemkpField;
        
        private VorkommaNachkommaTyp summemaeField;
        
        private VorkommaNachkommaTyp summefkField;
        
        private VorkommaNachkommaTyp summegesamtField;
        
        [XmlElement(DataType="nonNegativeInteger")]
        public string summetnt {
            get {
                return this.summetntField;
            }
            set {
                this.summetntField = value;
            }
        }
        
        public VorkommaNachkommaTyp summetnstunden {
            get {
                return this.summetnstundenField;
            }
            set {
                this.summetnstundenField = value;
            }
        }
        
        public VorkommaNachkommaTyp summemkp {
            get {
                return this.summemkpField;
            }
            set {
                this.summemkpField = value;
            }
        }
        
        public VorkommaNachkommaTyp summemae {
            get {
                return this.summemaeField;
            }
            set {
                this.summemaeField = value;
            }
        }
        
        public VorkommaNachkommaTyp summefk {
            get {
                return this.summefkField;
            }
            set {
                this.summefkField = value;
            }
        }
        
        public VorkommaNachkommaTyp summegesamt {
            get {
                return this.summegesamtField;
            }
            set {
                this.summegesamtField = value;
            }
        }
    }
}
