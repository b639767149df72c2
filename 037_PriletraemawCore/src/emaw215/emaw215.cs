namespace Priletra.emaw.Core.emaw215 {
    using System;
    using System.Xml.Serialization;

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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class EreignisTyp : EreignisTypViewBase {
        
        private EreignisArtTyp artField;

        private DatumTyp datumField;

        private string ereignisidField;

        [System.Xml.Serialization.XmlIgnore]
        public virtual EreignisArtTyp Art {
            get {
                return this.art;
            }
        }
        
        protected EreignisTyp() {
            art = Art;
        }

        [System.Xml.Serialization.XmlIgnore()]
        public string BemerkungUntyped {
            get { 
                EreignisTyp Ereignis = (EreignisTyp)this;
                if (Ereignis is EreignisMitReaktionTyp) return ((EreignisMitReaktionTyp)Ereignis).bemerkung;
                if (Ereignis is EreignisOhneReaktionTyp) return ((EreignisOhneReaktionTyp)Ereignis).bemerkung;
                if (Ereignis is EreignismitBezugTyp) return ((EreignismitBezugTyp)Ereignis).bemerkung;
                return null;
            }
            set {
                EreignisTyp Ereignis = (EreignisTyp)this;
                if (Ereignis is EreignisMitReaktionTyp) { ((EreignisMitReaktionTyp)Ereignis).bemerkung = value; return; }
                if (Ereignis is EreignisOhneReaktionTyp) { ((EreignisOhneReaktionTyp)Ereignis).bemerkung = value; return; }
                if (Ereignis is EreignismitBezugTyp) { ((EreignismitBezugTyp)Ereignis).bemerkung = value; return; }
                throw new System.Exception("The type of value must be from type EreignisMitReaktionTyp, EreignisMitReaktionTyp or EreignisMitBezugTyp.");
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public string BezugIdUntyped {
            get { 
                EreignisTyp Ereignis = (EreignisTyp)this;
                if (Ereignis is EreignisMitReaktionTyp) return ((EreignisMitReaktionTyp)Ereignis).bezugsid;
                if (Ereignis is EreignisOhneReaktionTyp) return ((EreignisOhneReaktionTyp)Ereignis).bezugsid;
                if (Ereignis is EreignismitBezugTyp) return ((EreignismitBezugTyp)Ereignis).bezugsid;
                return null;
            }
            set {
                EreignisTyp Ereignis = (EreignisTyp)this;
                if (Ereignis is EreignisMitReaktionTyp) { ((EreignisMitReaktionTyp)Ereignis).bezugsid = value; return; }
                if (Ereignis is EreignisOhneReaktionTyp) { ((EreignisOhneReaktionTyp)Ereignis).bezugsid = value; return; }
                if (Ereignis is EreignismitBezugTyp) { ((EreignismitBezugTyp)Ereignis).bezugsid = value; return; }
                throw new System.Exception("The type of value must be from type EreignisMitReaktionTyp, EreignisMitReaktionTyp or EreignisMitBezugTyp.");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public EreignisArtTyp art {
            get {
                return this.artField;
            }
            set {
                this.artField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public DatumTyp datum {
            get {
                return this.datumField;
            }
            set {
                this.datumField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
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
        public GeburtsDatumTyp() { }

        public GeburtsDatumTyp(DateTime RealDate) {
            jahr = RealDate.Year.ToString();
            monat = RealDate.Month.ToString();
            tag = RealDate.Day.ToString();
        }

        public override string ToString() {
            return (DateTime?)ToDate() == null ? null : ToDate().ToShortDateString();
        }

        public DateTime ToDate() {
            int Jahr = 0;
            if (!int.TryParse(jahr, out Jahr)) return new DateTime();
            int Monat = 0;
            if (!int.TryParse(monat, out Monat)) return new DateTime();
            int Tag = 0;
            if (!int.TryParse(tag, out Tag)) return new DateTime();
            if (Jahr == 0 || Monat == 0 || Tag == 0) return new DateTime();
            return new DateTime(Jahr, Monat, Tag);
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=0)]
        public string tag {
            get {
                return this.tagField;
            }
            set {
                this.tagField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=1)]
        public string monat {
            get {
                return this.monatField;
            }
            set {
                this.monatField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=2)]
        public string jahr {
            get {
                return this.jahrField;
            }
            set {
                this.jahrField = value;
            }
        }
    }

    public static class Info {
        public static Version EmawVersion = new Version("2.15");
        public static Version QuittungVersion = new Version("1.00");
        public static readonly DateTime Day18112023 = new DateTime(2023, 11, 18);
    }
    
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHKontaktTyp))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class KontaktTyp {
        
        private AnredeTyp anredeField;
        
        private string nameField;
        
        private string vornameField;
        
        private KommunikationswegeTyp kommunikationField;

        public override string ToString() {
            if (anrede == AnredeTyp.Herr) return ("Herr " + (vorname + " " + name).Trim());
            if (anrede == AnredeTyp.Frau) return ("Frau " + (vorname + " " + name).Trim());
            return (vorname + " " + name).Trim();
        }

        public string ToStringOhneAnrede() {
            return (vorname + " " + name).Trim();
        }

        public string ToStringNurAnrede() {
            if (anrede == AnredeTyp.Herr) return "Herr";
            if (anrede == AnredeTyp.Frau) return "Frau";
            return "";
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public AnredeTyp anrede {
            get {
                return this.anredeField;
            }
            set {
                this.anredeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string vorname {
            get {
                return this.vornameField;
            }
            set {
                this.vornameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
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
        private string _Text = null;
        private string _Quelle = null;
        private string _Tv = null;
        private const string AANrTyp = @"[0-9][0-9][0-9]";                  // Sonstige Einrichtungen bzw. 900 ist zu kennzeichnen mit der Ziffer "0" in Spalte 1
        private const string QuelleTyp = @"\d";                             // 1= Jobcenter, 2= Agentur für Arbeit, 3= Andere Einrichtungen nach SGB III, 5= Sonstige Einrichtungen
        private const string LfdNrTyp = @"\d+";
        private const string MassnahmeJahrTyp = @"\d{2}";
        private const string TeilverfahrenTyp = @"\d{2}";

        private const string ObsoleteSimplePattern = @"^(?<AANr>" + AANrTyp + @")/(?<LfdNr>" + LfdNrTyp + @")/(?<MnJahr>" + MassnahmeJahrTyp + @")$";
        private const string ObsoleteEnhancedPattern = @"^(?<AANr>" + AANrTyp + @")/(?<LfdNr>" + LfdNrTyp + @")/(?<Quelle>" + QuelleTyp + @")/(?<MnJahr>" + MassnahmeJahrTyp + @")$";
        private const string ActualPattern = @"^(?<AANr>" + AANrTyp + @")/(?<LfdNr>" + LfdNrTyp + @")/(?<MnJahr>" + MassnahmeJahrTyp + @")/(?<Quelle>" + QuelleTyp + @")$";
        private const string ActualFullPattern = @"^(?<AANr>" + AANrTyp + @")/(?<LfdNr>" + LfdNrTyp + @")/(?<MnJahr>" + MassnahmeJahrTyp + @")/(?<Quelle>" + QuelleTyp + @")/(?<Tv>" + TeilverfahrenTyp + ")$";

        private static System.Text.RegularExpressions.Regex ObsoleteSimpleRegEx;
        private static System.Text.RegularExpressions.Regex ObsoleteEnhancedRegEx;
        private static System.Text.RegularExpressions.Regex ActualRegEx;
        private static System.Text.RegularExpressions.Regex ActualFullRegEx;

        private string jahrField;
        
        public MassnahmereferenzTyp() { }

        public MassnahmereferenzTyp(string MassnahmeNr) {
            _Text = MassnahmeNr;
            Validate();
        }

        public MassnahmereferenzTyp(string MassnahmeNr, string Quelle) {
            _Text = MassnahmeNr;
            _Quelle = Quelle;
            Validate();
        }

        public override string ToString() {
            return (arbeitsamtsnummer + "/" + lfdnr + "/" + jahr + "/" + quelle);
        }

        public void Validate() {
            if (_Text == null) throw new ArgumentException("Die Maßnahmenummer ist leer (NULL) und kann deshalb nicht validiert werden.");
            if (ActualFullRegEx == null) ActualFullRegEx = new System.Text.RegularExpressions.Regex(ActualFullPattern, System.Text.RegularExpressions.RegexOptions.Compiled);
            var regex = ActualFullRegEx.Match(_Text);
            if (regex.Success) {
                _Tv = regex.Groups["Tv"].Value;
            } else {
                if (ActualRegEx == null) ActualRegEx = new System.Text.RegularExpressions.Regex(ActualPattern, System.Text.RegularExpressions.RegexOptions.Compiled);
                regex = ActualRegEx.Match(_Text);
                if (!regex.Success) {
                    if (ObsoleteEnhancedRegEx == null) ObsoleteEnhancedRegEx = new System.Text.RegularExpressions.Regex(ObsoleteEnhancedPattern, System.Text.RegularExpressions.RegexOptions.Compiled);
                    regex = ObsoleteEnhancedRegEx.Match(_Text);
                    if (!regex.Success) {
                        if (ObsoleteSimpleRegEx == null) ObsoleteSimpleRegEx = new System.Text.RegularExpressions.Regex(ObsoleteSimplePattern, System.Text.RegularExpressions.RegexOptions.Compiled);
                        regex = ObsoleteSimpleRegEx.Match(_Text);
                        if (!regex.Success) throw new ArgumentException("Die Maßnahmereferenznummer stimmt nicht mit dem vorgegebenen Format (AA-Nr./lfd. Nr./Jahr/Quelle/Teilverfahren) überein.");
                        quelle = _Quelle == null ? "1" : _Quelle;
                    }
                }
            }
            arbeitsamtsnummer = regex.Groups["AANr"].Value;
            lfdnr = regex.Groups["LfdNr"].Value;
            jahr = regex.Groups["MnJahr"].Value;
            if (regex.Groups["Quelle"].Success) {
                quelle = regex.Groups["Quelle"].Value;
            } else {
                quelle = _Quelle == null ? "1" : _Quelle;
            }
        }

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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class OrtTyp {
        
        private string plzField;
        
        private string postortField;

        public override string ToString() {
            string temp = "";
            if (plz != null) {
                temp += plz + " ";
            }
            if (postort != null) {
                temp += postort;
            }
            return temp.Trim();
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string plz {
            get {
                return this.plzField;
            }
            set {
                this.plzField = value;
            }
        }
        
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public DatenaustauschTyp daten {
            get {
                return this.datenField;
            }
            set {
                this.datenField = value;
            }
        }
        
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public TraegerTyp traeger {
            get {
                return this.traegerField;
            }
            set {
                this.traegerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public MassnahmeTyp massnahme {
            get {
                return this.massnahmeField;
            }
            set {
                this.massnahmeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public KundeTyp kunde {
            get {
                return this.kundeField;
            }
            set {
                this.kundeField = value;
            }
        }
        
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class TraegerTyp {
        
        private TraegerreferenzTyp traegernummerField;
        
        private string tcosachidField;
        
        private BezeichnungTyp bezeichnungField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public TraegerreferenzTyp traegernummer {
            get {
                return this.traegernummerField;
            }
            set {
                this.traegernummerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string tcosachid {
            get {
                return this.tcosachidField;
            }
            set {
                this.tcosachidField = value;
            }
        }
        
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class TraegerreferenzTyp : BAReferenzTyp {
        
        public TraegerreferenzTyp() { }

        public TraegerreferenzTyp(string TraegerNr) {
            string[] temp = TraegerNr.Trim().Split('/');
            if (temp.Length == 3 | temp.Length == 4) {
                arbeitsamtsnummer = temp[0];
                lfdnr = temp[1];
                quelle = temp[2];
            } else {
                throw new Exception("Die Trägernummer (" + TraegerNr + ") hat das falsche Format. Sie muss im Format AANr/lfd.Nr./Quelle sein.");
            }
        }

        public override string ToString() {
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

        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=0)]
        public string summetnt {
            get {
                return this.summetntField;
            }
            set {
                this.summetntField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public VorkommaNachkommaTyp summetnstunden {
            get {
                return this.summetnstundenField;
            }
            set {
                this.summetnstundenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public VorkommaNachkommaTyp summemkp {
            get {
                return this.summemkpField;
            }
            set {
                this.summemkpField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public VorkommaNachkommaTyp summemae {
            get {
                return this.summemaeField;
            }
            set {
                this.summemaeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public VorkommaNachkommaTyp summefk {
            get {
                return this.summefkField;
            }
            set {
                this.summefkField = value;
            }
        }
        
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class VorkommaNachkommaTyp {
        
        private string vorkommaField;
        
        private string nachkommaField;

        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=0)]
        public string vorkomma {
            get {
                return this.vorkommaField;
            }
            set {
                this.vorkommaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string nachkomma {
            get {
                return this.nachkommaField;
            }
            set {
                this.nachkommaField = value;
            }
        }

        public VorkommaNachkommaTyp() { }

        public VorkommaNachkommaTyp(VorkommaNachkommaTyp Value) {
            vorkomma = Value.vorkomma;
            nachkomma = Value.nachkomma;
        }

        public VorkommaNachkommaTyp(decimal Value) {
            Value = Math.Round(Value, 2);
            vorkomma = (Math.Max((Decimal)0, Math.Floor(Value))).ToString();
            nachkomma = (Math.Max((Decimal)0, Math.Floor((Value * 100) % 100))).ToString("00");
        }

        public VorkommaNachkommaTyp(double Value) {
            Value = Math.Round(Value, 2);
            vorkomma = (Math.Max(0d, Math.Floor(Value))).ToString(); // Parameter 0 beablichtigt!
            nachkomma = (Math.Max(0d, Math.Round((Value * 100) % 100))).ToString("00"); // Parameter 0 beablichtigt!
        }

        public override string ToString() {
            return (vorkomma + "," + (nachkomma.Length == 0 ? "00" : nachkomma.Length == 1 ? "0" + nachkomma : nachkomma));
        }

        public decimal ToDecimal() {
            return Decimal.Parse(ToString(), new System.Globalization.NumberFormatInfo { NumberDecimalSeparator = ",", NumberGroupSeparator = "." });
        }
    }

}
