namespace Priletra.emaw.Core.emaw216 {
    using System;
    using System.Text.RegularExpressions;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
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
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public virtual EreignisArtTyp Art { 
            get{return art;}
        }
        
        protected EreignisTyp() {
            art = Art;
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public EreignisArtTyp art {
            get {
                return this.artField;
            }
            set {
                this.artField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public DatumTyp datum {
            get {
                return this.datumField;
            }
            set {
                this.datumField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string ereignisid {
            get {
                return this.ereignisidField;
            }
            set {
                this.ereignisidField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string BemerkungUntyped {
            get {
                if (this is EreignisMitReaktionTyp mitReaktion)
                    return mitReaktion.bemerkung;
                if (this is EreignisOhneReaktionTyp ohneReaktion)
                    return ohneReaktion.bemerkung;
                if (this is EreignismitBezugTyp mitBezug)
                    return mitBezug.bemerkung;
                return null;
            }
            set {
                if (this is EreignisMitReaktionTyp mitReaktion)
                {
                    mitReaktion.bemerkung = value;
                    return;
                }
                if (this is EreignisOhneReaktionTyp ohneReaktion)
                {
                    ohneReaktion.bemerkung = value;
                    return;
                }
                if (this is EreignismitBezugTyp mitBezug)
                {
                    mitBezug.bemerkung = value;
                    return;
                }
                throw new Exception("The type of value must be from type EreignisMitReaktionTyp, EreignisMitReaktionTyp or EreignisMitBezugTyp.");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string BezugIdUntyped {
            get {
                if (this is EreignisMitReaktionTyp mitReaktion)
                    return mitReaktion.bezugsid;
                if (this is EreignisOhneReaktionTyp ohneReaktion)
                    return ohneReaktion.bezugsid;
                if (this is EreignismitBezugTyp mitBezug)
                    return mitBezug.bezugsid;
                return null;
            }
            set {
                if (this is EreignisMitReaktionTyp mitReaktion)
                {
                    mitReaktion.bezugsid = value;
                    return;
                }
                if (this is EreignisOhneReaktionTyp ohneReaktion)
                {
                    ohneReaktion.bezugsid = value;
                    return;
                }
                if (this is EreignismitBezugTyp mitBezug)
                {
                    mitBezug.bezugsid = value;
                    return;
                }
                throw new Exception("The type of value must be from type EreignisMitReaktionTyp, EreignisMitReaktionTyp or EreignisMitBezugTyp.");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class GeburtsDatumTyp {
        
        private string tagField;
        
        private string monatField;
        
        private string jahrField;
        
        public GeburtsDatumTyp() {
        }
        
        public GeburtsDatumTyp(System.DateTime RealDate) {
            this.jahr = RealDate.Year.ToString();
            this.monat = RealDate.Month.ToString();
            this.tag = RealDate.Day.ToString();
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=0)]
        public string tag {
            get {
                return this.tagField;
            }
            set {
                this.tagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=1)]
        public string monat {
            get {
                return this.monatField;
            }
            set {
                this.monatField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=2)]
        public string jahr {
            get {
                return this.jahrField;
            }
            set {
                this.jahrField = value;
            }
        }

        public override string ToString()
        {
            var dt = ToDate();
            if (dt != default(DateTime)) return dt.ToShortDateString();
            return null;
        }

        public DateTime ToDate()
        {
            if (!int.TryParse(this.jahr, out var nJahr)) { return default(DateTime); }
            if (!int.TryParse(this.monat, out var nMonat)) { return default(DateTime); }
            if (!int.TryParse(this.tag, out var nTag)) { return default(DateTime); }
            if (nJahr == 0 || nMonat == 0 || nTag == 0) { return default(DateTime); }
            return new DateTime(nJahr, nMonat, nTag);
        }
    }
    
    
    public static class Info
    {
        public static Version EmawVersion = new Version("2.16");
        public static Version QuittungVersion = new Version("1.00");
        public readonly static DateTime Day18112023 = new DateTime(2023, 11, 18);
    }
    
    /// <remarks/>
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

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public AnredeTyp anrede {
            get {
                return this.anredeField;
            }
            set {
                this.anredeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string vorname {
            get {
                return this.vornameField;
            }
            set {
                this.vornameField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public KommunikationswegeTyp kommunikation {
            get {
                return this.kommunikationField;
            }
            set {
                this.kommunikationField = value;
            }
        }

        public override string ToString()
        {
            if (anrede == AnredeTyp.Herr)
                return ("Herr " + (vorname + " " + name).Trim());
            if (anrede == AnredeTyp.Frau)
                return ("Frau " + (vorname + " " + name).Trim());

            return (vorname + " " + name).Trim();
        }

        public string ToStringOhneAnrede()
        {
            return (vorname + " " + name).Trim();
        }

        public string ToStringNurAnrede()
        {
            if (anrede == AnredeTyp.Herr)
                return ("Herr");
            if (anrede == AnredeTyp.Frau)
                return ("Frau");
            return "";
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class MassnahmereferenzTyp : BAReferenzTyp {
        
        private string jahrField;

        public MassnahmereferenzTyp()
        {

        }

        public MassnahmereferenzTyp(string MassnahmeNr)
        {
            _Text = MassnahmeNr;
            this.Validate();
        }

        public MassnahmereferenzTyp(string MassnahmeNr, string Quelle)
        {
            _Text = MassnahmeNr;
            _Quelle = Quelle;
            this.Validate();
        }

        public override String ToString()
        {
            return string.Format("{0}/{1}/{2}/{3}", arbeitsamtsnummer, lfdnr, jahr, quelle);
        }


        private const string AANrTyp = "[0-9][0-9][0-9]";
        private const string QuelleTyp = @"\d";
        private const string LfdNrTyp = @"\d+";
        private const string MassnahmeJahrTyp = @"\d{2}";
        private const string TeilverfahrenTyp = @"\d{2}";

        private const string ObsoleteSimplePattern =
            "^(?<AANr>" + AANrTyp + ")/(?<LfdNr>" + LfdNrTyp + ")/(?<MnJahr>" + MassnahmeJahrTyp + ")$";

        private const string ObsoleteEnhancedPattern =
            "^(?<AANr>" + AANrTyp + ")/(?<LfdNr>" + LfdNrTyp + ")/(?<Quelle>" + QuelleTyp + ")/(?<MnJahr>" + MassnahmeJahrTyp + ")$";

        private const string ActualPattern =
            "^(?<AANr>" + AANrTyp + ")/(?<LfdNr>" + LfdNrTyp + ")/(?<MnJahr>" + MassnahmeJahrTyp + ")/(?<Quelle>" + QuelleTyp + ")$";

        private const string ActualFullPattern =
            "^(?<AANr>" + AANrTyp + ")/(?<LfdNr>" + LfdNrTyp + ")/(?<MnJahr>" + MassnahmeJahrTyp + ")/(?<Quelle>" + QuelleTyp + ")/(?<Tv>" + TeilverfahrenTyp + ")$";

        private static Regex ObsoleteSimpleRegEx;
        private static Regex ObsoleteEnhancedRegEx;
        private static Regex ActualRegEx;
        private static Regex ActualFullRegEx;
        private string _Text;
        private string _Quelle;
        
        private string _Tv;

        public void Validate()
        {
            if (this._Text == null)
            {
                throw new ArgumentException("Die Maßnahmenummer ist leer (NULL) und kann deshalb nicht validiert werden.");
            }
            if (ActualFullRegEx == null)
            {
                ActualFullRegEx = new Regex(ActualFullPattern, RegexOptions.Compiled);
            }
            var m = ActualFullRegEx.Match(this._Text);
            if (m.Success)
            {
                this._Tv = m.Groups["Tv"].Value;
            }
            else
            {
                if (ActualRegEx == null)
                {
                    ActualRegEx = new Regex(ActualPattern, RegexOptions.Compiled);
                }
                m = ActualRegEx.Match(this._Text);
                if (!m.Success)
                {
                    if (ObsoleteEnhancedRegEx == null)
                    {
                        ObsoleteEnhancedRegEx = new Regex(ObsoleteEnhancedPattern, RegexOptions.Compiled);
                    }
                    m = ObsoleteEnhancedRegEx.Match(this._Text);
                    if (!m.Success)
                    {
                        if (ObsoleteSimpleRegEx == null)
                        {
                            ObsoleteSimpleRegEx = new Regex(ObsoleteSimplePattern, RegexOptions.Compiled);
                        }
                        m = ObsoleteSimpleRegEx.Match(this._Text);
                        if (!m.Success)
                        {
                            throw new ArgumentException("Die Maßnahmereferenznummer stimmt nicht mit dem vorgegebenen Format (AA-Nr./lfd. Nr./Jahr/Quelle/Teilverfahren) überein.");
                        }
                        this.quelle = this._Quelle ?? "1";
                    }
                }
            }
            this.arbeitsamtsnummer = m.Groups["AANr"].Value;
            this.lfdnr = m.Groups["LfdNr"].Value;
            this.jahr = m.Groups["MnJahr"].Value;
            if (m.Groups["Quelle"].Success)
            {
                this.quelle = m.Groups["Quelle"].Value;
            }
            else
            {
                this.quelle = this._Quelle ?? "1";
            }
        }


        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string jahr {
            get {
                return this.jahrField;
            }
            set {
                this.jahrField = value;
            }
        }
    }
    
    /// <remarks/>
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
            var text = "";
            if (plz != null)
                text = text + plz + " ";
            if (postort != null)
                text += postort;
            return text.Trim();
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string plz {
            get {
                return this.plzField;
            }
            set {
                this.plzField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string postort {
            get {
                return this.postortField;
            }
            set {
                this.postortField = value;
            }
        }
    }
    
    /// <remarks/>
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public DatenaustauschTyp daten {
            get {
                return this.datenField;
            }
            set {
                this.datenField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public EreignisTyp ereignis {
            get {
                return this.ereignisField;
            }
            set {
                this.ereignisField = value;
            }
        }
    }
    
    /// <remarks/>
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public TraegerTyp traeger {
            get {
                return this.traegerField;
            }
            set {
                this.traegerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public MassnahmeTyp massnahme {
            get {
                return this.massnahmeField;
            }
            set {
                this.massnahmeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public KundeTyp kunde {
            get {
                return this.kundeField;
            }
            set {
                this.kundeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string verfahrenszweig {
            get {
                return this.verfahrenszweigField;
            }
            set {
                this.verfahrenszweigField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class TraegerTyp {
        
        private TraegerreferenzTyp traegernummerField;
        
        private string tcosachidField;
        
        private BezeichnungTyp bezeichnungField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public TraegerreferenzTyp traegernummer {
            get {
                return this.traegernummerField;
            }
            set {
                this.traegernummerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string tcosachid {
            get {
                return this.tcosachidField;
            }
            set {
                this.tcosachidField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public BezeichnungTyp bezeichnung {
            get {
                return this.bezeichnungField;
            }
            set {
                this.bezeichnungField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class TraegerreferenzTyp : BAReferenzTyp {

        public TraegerreferenzTyp()
        {

        }

        public TraegerreferenzTyp(string TraegerNr)
        {
            var L = TraegerNr.Trim().Split('/');
            if (L.Length == 3 || L.Length == 4)
            {
                this.arbeitsamtsnummer = L[0];
                this.lfdnr = L[1];
                this.quelle = L[2];
            }
            else
            {
                throw new Exception("Die Trägernummer (" + TraegerNr + ") hat das falsche Format. Sie muss im Format AANr/lfd.Nr./Quelle sein.");
            }
        }

        public override string ToString()
        {
            return base.ToString();
        }
    
    }
    
    /// <remarks/>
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=0)]
        public string summetnt {
            get {
                return this.summetntField;
            }
            set {
                this.summetntField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public VorkommaNachkommaTyp summetnstunden {
            get {
                return this.summetnstundenField;
            }
            set {
                this.summetnstundenField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public VorkommaNachkommaTyp summemkp {
            get {
                return this.summemkpField;
            }
            set {
                this.summemkpField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public VorkommaNachkommaTyp summemae {
            get {
                return this.summemaeField;
            }
            set {
                this.summemaeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public VorkommaNachkommaTyp summefk {
            get {
                return this.summefkField;
            }
            set {
                this.summefkField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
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
