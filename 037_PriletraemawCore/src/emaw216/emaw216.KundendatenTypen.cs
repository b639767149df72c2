using System;

namespace Priletra.emaw.Core.emaw216 {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [Serializable()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class UhrzeitTyp {

        private string stundeField;

        private string minuteField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string stunde {
            get {
                return this.stundeField;
            }
            set {
                this.stundeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string minute {
            get {
                return this.minuteField;
            }
            set {
                this.minuteField = value;
            }
        }
        
        public UhrzeitTyp() {
        }

        public UhrzeitTyp(Priletra.emaw.Core.emaw216.UhrzeitTyp Zeit) {
            this.stunde = Zeit.stunde;
            this.minute = Zeit.minute;
        }

        public UhrzeitTyp(Priletra.emaw.Core.emaw215.UhrzeitTyp Zeit) {
            this.stunde = Zeit.stunde;
            this.minute = Zeit.minute;
        }

        public UhrzeitTyp(System.DateTime Zeit) {
            this.stunde = Zeit.ToString("HH");
            this.minute = Zeit.ToString("mm");
        }

        public override string ToString() {
            return this.stunde + ":" + Int32.Parse(this.minute).ToString("00") + " Uhr";
        }

        public System.DateTime ToDate() {
            return new System.DateTime(2000, 1, 1, Int32.Parse(this.stunde), Int32.Parse(this.minute), 0);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [Serializable()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class ZeitbereichTyp {

        private UhrzeitTyp zeitvonField;

        private UhrzeitTyp zeitbisField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public UhrzeitTyp zeitvon {
            get {
                return this.zeitvonField;
            }
            set {
                this.zeitvonField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public UhrzeitTyp zeitbis {
            get {
                return this.zeitbisField;
            }
            set {
                this.zeitbisField = value;
            }
        }
        
        public ZeitbereichTyp() {
        }

        public ZeitbereichTyp(Priletra.emaw.Core.emaw216.ZeitbereichTyp Bereich) {
            this.zeitvon = new Priletra.emaw.Core.emaw216.UhrzeitTyp(Bereich.zeitvon);
            this.zeitbis = new Priletra.emaw.Core.emaw216.UhrzeitTyp(Bereich.zeitbis);
        }

        public ZeitbereichTyp(Priletra.emaw.Core.emaw215.ZeitbereichTyp Bereich) {
            this.zeitvon = new Priletra.emaw.Core.emaw216.UhrzeitTyp(Bereich.zeitvon);
            this.zeitbis = new Priletra.emaw.Core.emaw216.UhrzeitTyp(Bereich.zeitbis);
        }

        public ZeitbereichTyp(System.DateTime From, System.DateTime To) {
            this.zeitvon = new UhrzeitTyp(From);
            this.zeitbis = new UhrzeitTyp(To);
        }

        public override string ToString() {
            return this.zeitvon.ToDate().ToShortTimeString() + "-" + this.zeitbis.ToDate().ToShortTimeString() + " Uhr";
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [Serializable()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class DurchfuehrendeStelleTyp {

        private ArtDurchfuehrendeStelleTyp ausgeuebtbeiField;

        private string bezeichnungField;

        private AdresseTyp adresseField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public ArtDurchfuehrendeStelleTyp ausgeuebtbei {
            get {
                return this.ausgeuebtbeiField;
            }
            set {
                this.ausgeuebtbeiField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string bezeichnung {
            get {
                return this.bezeichnungField;
            }
            set {
                this.bezeichnungField = value;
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
        
        public DurchfuehrendeStelleTyp() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [Serializable()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class EinsatzTyp {

        private BerufsbezeichnungTyp berufsbezeichnungField;

        private DatumsbereichTyp dkzzeitraumField;

        private DurchfuehrendeStelleTyp einsatzstelleField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public BerufsbezeichnungTyp berufsbezeichnung {
            get {
                return this.berufsbezeichnungField;
            }
            set {
                this.berufsbezeichnungField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public DatumsbereichTyp dkzzeitraum {
            get {
                return this.dkzzeitraumField;
            }
            set {
                this.dkzzeitraumField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public DurchfuehrendeStelleTyp einsatzstelle {
            get {
                return this.einsatzstelleField;
            }
            set {
                this.einsatzstelleField = value;
            }
        }
        
        public EinsatzTyp() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [Serializable()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class BerufsbezeichnungTyp {

        private string dkzField;

        private string berufField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string dkz {
            get {
                return this.dkzField;
            }
            set {
                this.dkzField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string beruf {
            get {
                return this.berufField;
            }
            set {
                this.berufField = value;
            }
        }
        
        public BerufsbezeichnungTyp() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [Serializable()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class KundendatenAGHTyp {

        private GeburtsDatumTyp geburtsdatumField;

        private AdresseTyp adresseField;

        private BetreuerdatenTyp betreuerdatenField;

        private EinsatzTyp teilnahmeField;

        private VorkommaNachkommaTyp individuellewochenstundenField;

        private KundeZeitverteilungTyp zeitverteilungField;

        private ArbeitszeitFormTyp arbeitszeitformField;

        private bool arbeitszeitformFieldSpecified;

        private ZeitbereichTyp regelmaessigearbeitszeitField;

        private WochentagTyp[] regelmaessigearbeitstageField;

        private VorkommaNachkommaTyp individuellemaeField;

        private VorkommaNachkommaTyp individuellefahrkostenField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public GeburtsDatumTyp geburtsdatum {
            get {
                return this.geburtsdatumField;
            }
            set {
                this.geburtsdatumField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public AdresseTyp adresse {
            get {
                return this.adresseField;
            }
            set {
                this.adresseField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public BetreuerdatenTyp betreuerdaten {
            get {
                return this.betreuerdatenField;
            }
            set {
                this.betreuerdatenField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public EinsatzTyp teilnahme {
            get {
                return this.teilnahmeField;
            }
            set {
                this.teilnahmeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public VorkommaNachkommaTyp individuellewochenstunden {
            get {
                return this.individuellewochenstundenField;
            }
            set {
                this.individuellewochenstundenField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public KundeZeitverteilungTyp zeitverteilung {
            get {
                return this.zeitverteilungField;
            }
            set {
                this.zeitverteilungField = value;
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

        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public ZeitbereichTyp regelmaessigearbeitszeit {
            get {
                return this.regelmaessigearbeitszeitField;
            }
            set {
                this.regelmaessigearbeitszeitField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(Order=8)]
        [System.Xml.Serialization.XmlArrayItemAttribute("arbeitstag", IsNullable=false)]
        public WochentagTyp[] regelmaessigearbeitstage {
            get {
                return this.regelmaessigearbeitstageField;
            }
            set {
                this.regelmaessigearbeitstageField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public VorkommaNachkommaTyp individuellemae {
            get {
                return this.individuellemaeField;
            }
            set {
                this.individuellemaeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public VorkommaNachkommaTyp individuellefahrkosten {
            get {
                return this.individuellefahrkostenField;
            }
            set {
                this.individuellefahrkostenField = value;
            }
        }
        
        public KundendatenAGHTyp() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [Serializable()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class AnmeldedatenAGHTyp {

        private DatumsbereichTyp foerderdauerField;

        private KundendatenAGHTyp kundendatenField;

        private AGHKontaktTyp kontaktagtraegerteamField;

        private AGHKontaktTyp kontaktbetreuerteamField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public DatumsbereichTyp foerderdauer {
            get {
                return this.foerderdauerField;
            }
            set {
                this.foerderdauerField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public KundendatenAGHTyp kundendaten {
            get {
                return this.kundendatenField;
            }
            set {
                this.kundendatenField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public AGHKontaktTyp kontaktagtraegerteam {
            get {
                return this.kontaktagtraegerteamField;
            }
            set {
                this.kontaktagtraegerteamField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public AGHKontaktTyp kontaktbetreuerteam {
            get {
                return this.kontaktbetreuerteamField;
            }
            set {
                this.kontaktbetreuerteamField = value;
            }
        }
        
        public AnmeldedatenAGHTyp() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [Serializable()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class KontaktOptionalTyp {

        private AnredeTyp anredeField;

        private bool anredeFieldSpecified;

        private string nameField;

        private string vornameField;

        private KommunikationswegeTyp kommunikationField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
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
        
        public KontaktOptionalTyp() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [Serializable()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class BegleitungsstundenMonatTyp {

        private string monatField;

        private string jahrField;

        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=0)]
        public string monat {
            get {
                return this.monatField;
            }
            set {
                this.monatField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=1)]
        public string jahr {
            get {
                return this.jahrField;
            }
            set {
                this.jahrField = value;
            }
        }
        
        public BegleitungsstundenMonatTyp() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [Serializable()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class VorkommaNachkomma025SchritteTyp {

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
        
        public VorkommaNachkomma025SchritteTyp() {
        }

        public VorkommaNachkomma025SchritteTyp(Priletra.emaw.Core.emaw216.VorkommaNachkomma025SchritteTyp Value) {
            this.vorkomma = Value.vorkomma;
            this.nachkomma = Value.nachkomma;
        }
    
        public VorkommaNachkomma025SchritteTyp(Priletra.emaw.Core.emaw215.VorkommaNachkomma025SchritteTyp Value) {
            this.vorkomma = Value.vorkomma;
            this.nachkomma = Value.nachkomma;
        }
    
        public VorkommaNachkomma025SchritteTyp(decimal Value) {
            Value=Math.Round(Value,2);
            this.vorkomma = Math.Max(0, Math.Floor(Value)).ToString();
            this.nachkomma = Math.Max(0, Math.Floor((Value * 100) % 100)).ToString("00");
        }
    
        public VorkommaNachkomma025SchritteTyp(double Value) {
            Value = Math.Round(Value, 2);
            this.vorkomma = Math.Max(0, Math.Floor(Value)).ToString();
            this.nachkomma = Math.Max(0, Math.Round((Value * 100) % 100)).ToString("00");
        }
    
        public override string ToString() {
            return this.vorkomma + "," + ((this.nachkomma.Length == 0) ? "00" : ((this.nachkomma.Length == 1) ? ("0" + this.nachkomma) : this.nachkomma));
        }
    
        public decimal ToDecimal() {
            return decimal.Parse(this.ToString().Replace(",", "."), System.Globalization.CultureInfo.InvariantCulture);
        }
    
        public double ToDouble() {
            return double.Parse(this.ToString().Replace(",", "."), System.Globalization.CultureInfo.InvariantCulture);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [Serializable()]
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

        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=0)]
        public string lfdnr {
            get {
                return this.lfdnrField;
            }
            set {
                this.lfdnrField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string kundennummer {
            get {
                return this.kundennummerField;
            }
            set {
                this.kundennummerField = value;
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
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string vorname {
            get {
                return this.vornameField;
            }
            set {
                this.vornameField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public GeburtsDatumTyp geburtsdatum {
            get {
                return this.geburtsdatumField;
            }
            set {
                this.geburtsdatumField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public VorkommaNachkomma025SchritteTyp teilnahmeanstuetzufoerderunterricht {
            get {
                return this.teilnahmeanstuetzufoerderunterrichtField;
            }
            set {
                this.teilnahmeanstuetzufoerderunterrichtField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public VorkommaNachkomma025SchritteTyp stabilisierungbetrieblberufsausbildung {
            get {
                return this.stabilisierungbetrieblberufsausbildungField;
            }
            set {
                this.stabilisierungbetrieblberufsausbildungField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public VorkommaNachkomma025SchritteTyp davonausbildungsbegleitung {
            get {
                return this.davonausbildungsbegleitungField;
            }
            set {
                this.davonausbildungsbegleitungField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public VorkommaNachkomma025SchritteTyp ausbildungsbegleitungvomag {
            get {
                return this.ausbildungsbegleitungvomagField;
            }
            set {
                this.ausbildungsbegleitungvomagField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public VorkommaNachkomma025SchritteTyp davonsozpaedbegleitung {
            get {
                return this.davonsozpaedbegleitungField;
            }
            set {
                this.davonsozpaedbegleitungField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public VorkommaNachkomma025SchritteTyp sozpaedbegleitungvomag {
            get {
                return this.sozpaedbegleitungvomagField;
            }
            set {
                this.sozpaedbegleitungvomagField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public VorkommaNachkomma025SchritteTyp verbrauchtesunterstuetzungsbudget {
            get {
                return this.verbrauchtesunterstuetzungsbudgetField;
            }
            set {
                this.verbrauchtesunterstuetzungsbudgetField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public VorkommaNachkomma025SchritteTyp davonausbildungsbegleitungvonverbrauchtesunterstuetzungsbudget {
            get {
                return this.davonausbildungsbegleitungvonverbrauchtesunterstuetzungsbudgetField;
            }
            set {
                this.davonausbildungsbegleitungvonverbrauchtesunterstuetzungsbudgetField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public VorkommaNachkomma025SchritteTyp davonagkontakt {
            get {
                return this.davonagkontaktField;
            }
            set {
                this.davonagkontaktField = value;
            }
        }
        
        public TnBegleitungsstundenTyp() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [Serializable()]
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
        
        public KundeKontaktdatenTyp() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [Serializable()]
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
        
        public ABHDatenTyp() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [Serializable()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BVBDatenTyp))]
    public class BAEDatenTyp {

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
        
        public BAEDatenTyp() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [Serializable()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class BVBDatenTyp : BAEDatenTyp {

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
        
        public BVBDatenTyp() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [Serializable()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class QualifikationsTyp {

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
        
        public QualifikationsTyp() {
        }
    }
}
