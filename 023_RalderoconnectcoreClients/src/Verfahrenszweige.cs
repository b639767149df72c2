namespace Raldero.connect.core.Clients {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public partial class VereinsdatenSportarten : Microsoft.OData.Client.BaseEntityType {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _SportartID;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _VereinsdatenID;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ZeitraumType _Zeitraum;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Eigenschaften;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Sportarten _Sportart;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Vereinsdaten _Vereinsdaten;

        /// <summary>
        /// Create a new VereinsdatenSportarten object.
        /// </summary>
        /// <param name="ID">Initial value of the ID property.</param>
        /// <param name="vereinsdatenID">Initial value of the VereinsdatenID property.</param>
        /// <param name="sportart">Initial value of the Sportart property.</param>
        /// <param name="vereinsdaten">Initial value of the Vereinsdaten property.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static VereinsdatenSportarten CreateVereinsdatenSportarten(int ID, int vereinsdatenID, Sportarten sportart, Vereinsdaten vereinsdaten) {
            VereinsdatenSportarten vereinsdatenSportarten = new VereinsdatenSportarten();
            vereinsdatenSportarten.ID = ID;
            vereinsdatenSportarten.VereinsdatenID = vereinsdatenID;
            if ((sportart == null)) {
                throw new System.ArgumentNullException("sportart");
            }
            vereinsdatenSportarten.Sportart = sportart;
            if ((vereinsdaten == null)) {
                throw new System.ArgumentNullException("vereinsdaten");
            }
            vereinsdatenSportarten.Vereinsdaten = vereinsdaten;
            return vereinsdatenSportarten;
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="ID is required.")]
        public virtual int ID {
            get {
                return this._ID;
            }
            set {
                this._ID = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> SportartID {
            get {
                return this._SportartID;
            }
            set {
                this._SportartID = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="VereinsdatenID is required.")]
        public virtual int VereinsdatenID {
            get {
                return this._VereinsdatenID;
            }
            set {
                this._VereinsdatenID = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual ZeitraumType Zeitraum {
            get {
                return this._Zeitraum;
            }
            set {
                this._Zeitraum = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual TechDatenType TechDaten {
            get {
                return this._TechDaten;
            }
            set {
                this._TechDaten = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Eigenschaften {
            get {
                return this._Eigenschaften;
            }
            set {
                this._Eigenschaften = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Sportart is required.")]
        public virtual Sportarten Sportart {
            get {
                return this._Sportart;
            }
            set {
                this._Sportart = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Vereinsdaten is required.")]
        public virtual Vereinsdaten Vereinsdaten {
            get {
                return this._Vereinsdaten;
            }
            set {
                this._Vereinsdaten = value;
            }
        }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public partial class VerfahrenszweigeSingle : Microsoft.OData.Client.DataServiceQuerySingle<Verfahrenszweige> {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<AuftraegeEmawNummern> _AuftraegeEmawNummern;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<TeilnehmerEmawDaten> _TeilnehmerEmawDaten;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public VerfahrenszweigeSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public VerfahrenszweigeSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public VerfahrenszweigeSingle(Microsoft.OData.Client.DataServiceQuerySingle<Verfahrenszweige> query) : 
                base(query) {
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<AuftraegeEmawNummern> AuftraegeEmawNummern {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._AuftraegeEmawNummern == null)) {
                    this._AuftraegeEmawNummern = this.Context.CreateQuery<AuftraegeEmawNummern>(GetPath("AuftraegeEmawNummern"));
                }
                return this._AuftraegeEmawNummern;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<TeilnehmerEmawDaten> TeilnehmerEmawDaten {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._TeilnehmerEmawDaten == null)) {
                    this._TeilnehmerEmawDaten = this.Context.CreateQuery<TeilnehmerEmawDaten>(GetPath("TeilnehmerEmawDaten"));
                }
                return this._TeilnehmerEmawDaten;
            }
        }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    [Microsoft.OData.Client.KeyAttribute("Nummer")]
    public partial class Verfahrenszweige : Microsoft.OData.Client.BaseEntityType {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Nummer;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Bezeichnung;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Kuerzel;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ZeitraumType _Gültigkeit;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _KürzelOffiziell;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _coSachVersion;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Rechtskreis;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Eigenschaften;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<AuftraegeEmawNummern> _AuftraegeEmawNummern = new System.Collections.ObjectModel.Collection<AuftraegeEmawNummern>();

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<TeilnehmerEmawDaten> _TeilnehmerEmawDaten = new System.Collections.ObjectModel.Collection<TeilnehmerEmawDaten>();

        /// <summary>
        /// Create a new Verfahrenszweige object.
        /// </summary>
        /// <param name="nummer">Initial value of the Nummer property.</param>
        /// <param name="bezeichnung">Initial value of the Bezeichnung property.</param>
        /// <param name="kuerzel">Initial value of the Kuerzel property.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Verfahrenszweige CreateVerfahrenszweige(string nummer, string bezeichnung, string kuerzel) {
            Verfahrenszweige verfahrenszweige = new Verfahrenszweige();
            verfahrenszweige.Nummer = nummer;
            verfahrenszweige.Bezeichnung = bezeichnung;
            verfahrenszweige.Kuerzel = kuerzel;
            return verfahrenszweige;
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Nummer is required.")]
        public virtual string Nummer {
            get {
                return this._Nummer;
            }
            set {
                this._Nummer = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Bezeichnung is required.")]
        public virtual string Bezeichnung {
            get {
                return this._Bezeichnung;
            }
            set {
                this._Bezeichnung = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Kuerzel is required.")]
        public virtual string Kuerzel {
            get {
                return this._Kuerzel;
            }
            set {
                this._Kuerzel = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual ZeitraumType Gültigkeit {
            get {
                return this._Gültigkeit;
            }
            set {
                this._Gültigkeit = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string KürzelOffiziell {
            get {
                return this._KürzelOffiziell;
            }
            set {
                this._KürzelOffiziell = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string coSachVersion {
            get {
                return this._coSachVersion;
            }
            set {
                this._coSachVersion = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Rechtskreis {
            get {
                return this._Rechtskreis;
            }
            set {
                this._Rechtskreis = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Eigenschaften {
            get {
                return this._Eigenschaften;
            }
            set {
                this._Eigenschaften = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<AuftraegeEmawNummern> AuftraegeEmawNummern {
            get {
                return this._AuftraegeEmawNummern;
            }
            set {
                this._AuftraegeEmawNummern = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<TeilnehmerEmawDaten> TeilnehmerEmawDaten {
            get {
                return this._TeilnehmerEmawDaten;
            }
            set {
                this._TeilnehmerEmawDaten = value;
            }
        }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public partial class VersionType {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Build;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Major;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Minor;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Revision;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Build {
            get {
                return this._Build;
            }
            set {
                this._Build = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Major {
            get {
                return this._Major;
            }
            set {
                this._Major = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Minor {
            get {
                return this._Minor;
            }
            set {
                this._Minor = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Revision {
            get {
                return this._Revision;
            }
            set {
                this._Revision = value;
            }
        }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public partial class VertragsartenSingle : Microsoft.OData.Client.DataServiceQuerySingle<Vertragsarten> {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private MandantenSingle _Mandant;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Verträge> _Verträge;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public VertragsartenSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public VertragsartenSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public VertragsartenSingle(Microsoft.OData.Client.DataServiceQuerySingle<Vertragsarten> query) : 
                base(query) {
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual MandantenSingle Mandant {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Mandant == null)) {
                    this._Mandant = new MandantenSingle(this.Context, this.GetPath("Mandant"));
                }
                return this._Mandant;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Verträge> Verträge {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Verträge == null)) {
                    this._Verträge = this.Context.CreateQuery<Verträge>(GetPath("Verträge"));
                }
                return this._Verträge;
            }
        }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public partial class Vertragsarten : Microsoft.OData.Client.BaseEntityType {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Bezeichnung;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _MandantID;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Eigenschaften;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<Verträge> _Verträge = new System.Collections.ObjectModel.Collection<Verträge>();

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Mandanten _Mandant;

        /// <summary>
        /// Create a new Vertragsarten object.
        /// </summary>
        /// <param name="ID">Initial value of the ID property.</param>
        /// <param name="bezeichnung">Initial value of the Bezeichnung property.</param>
        /// <param name="mandant">Initial value of the Mandant property.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Vertragsarten CreateVertragsarten(int ID, string bezeichnung, Mandanten mandant) {
            Vertragsarten vertragsarten = new Vertragsarten();
            vertragsarten.ID = ID;
            vertragsarten.Bezeichnung = bezeichnung;
            if ((mandant == null)) {
                throw new System.ArgumentNullException("mandant");
            }
            vertragsarten.Mandant = mandant;
            return vertragsarten;
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="ID is required.")]
        public virtual int ID {
            get {
                return this._ID;
            }
            set {
                this._ID = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Bezeichnung is required.")]
        public virtual string Bezeichnung {
            get {
                return this._Bezeichnung;
            }
            set {
                this._Bezeichnung = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual TechDatenType TechDaten {
            get {
                return this._TechDaten;
            }
            set {
                this._TechDaten = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> MandantID {
            get {
                return this._MandantID;
            }
            set {
                this._MandantID = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Eigenschaften {
            get {
                return this._Eigenschaften;
            }
            set {
                this._Eigenschaften = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Verträge> Verträge {
            get {
                return this._Verträge;
            }
            set {
                this._Verträge = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Mandant is required.")]
        public virtual Mandanten Mandant {
            get {
                return this._Mandant;
            }
            set {
                this._Mandant = value;
            }
        }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public partial class VerträgeSingle : Microsoft.OData.Client.DataServiceQuerySingle<Verträge> {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<FilterfelderVerträge> _Merkmale;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<PriletraAktivierungsnummern> _PriletraAktivierungsnummern;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<PriletraVerträgeBedingungen> _PriletraBedingungen;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<PriletraVerträgeDatenbanken> _PriletraDatenbanken;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private FirmenBaseSingle _Kunde;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ProdukteSingle _Produkt;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Rechnungen> _Rechnungen;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private RechnungenZahlungsbedingungenSingle _Zahlungsbedingung;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<VerträgeBedingungen> _Bedingungen;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<VerträgePersonen> _Personen;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<VerträgeStandorte> _Standorte;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<VerträgeZuständigkeiten> _Zuständigkeiten;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private VertragsartenSingle _Vertragsart;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public VerträgeSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public VerträgeSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public VerträgeSingle(Microsoft.OData.Client.DataServiceQuerySingle<Verträge> query) : 
                base(query) {
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<FilterfelderVerträge> Merkmale {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Merkmale == null)) {
                    this._Merkmale = this.Context.CreateQuery<FilterfelderVerträge>(GetPath("Merkmale"));
                }
                return this._Merkmale;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<PriletraAktivierungsnummern> PriletraAktivierungsnummern {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._PriletraAktivierungsnummern == null)) {
                    this._PriletraAktivierungsnummern = this.Context.CreateQuery<PriletraAktivierungsnummern>(GetPath("PriletraAktivierungsnummern"));
                }
                return this._PriletraAktivierungsnummern;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<PriletraVerträgeBedingungen> PriletraBedingungen {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._PriletraBedingungen == null)) {
                    this._PriletraBedingungen = this.Context.CreateQuery<PriletraVerträgeBedingungen>(GetPath("PriletraBedingungen"));
                }
                return this._PriletraBedingungen;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<PriletraVerträgeDatenbanken> PriletraDatenbanken {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._PriletraDatenbanken == null)) {
                    this._PriletraDatenbanken = this.Context.CreateQuery<PriletraVerträgeDatenbanken>(GetPath("PriletraDatenbanken"));
                }
                return this._PriletraDatenbanken;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual FirmenBaseSingle Kunde {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Kunde == null)) {
                    this._Kunde = new FirmenBaseSingle(this.Context, this.GetPath("Kunde"));
                }
                return this._Kunde;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual ProdukteSingle Produkt {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Produkt == null)) {
                    this._Produkt = new ProdukteSingle(this.Context, this.GetPath("Produkt"));
                }
                return this._Produkt;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Rechnungen> Rechnungen {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Rechnungen == null)) {
                    this._Rechnungen = this.Context.CreateQuery<Rechnungen>(GetPath("Rechnungen"));
                }
                return this._Rechnungen;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual RechnungenZahlungsbedingungenSingle Zahlungsbedingung {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Zahlungsbedingung == null)) {
                    this._Zahlungsbedingung = new RechnungenZahlungsbedingungenSingle(this.Context, this.GetPath("Zahlungsbedingung"));
                }
                return this._Zahlungsbedingung;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<VerträgeBedingungen> Bedingungen {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Bedingungen == null)) {
                    this._Bedingungen = this.Context.CreateQuery<VerträgeBedingungen>(GetPath("Bedingungen"));
                }
                return this._Bedingungen;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<VerträgePersonen> Personen {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Personen == null)) {
                    this._Personen = this.Context.CreateQuery<VerträgePersonen>(GetPath("Personen"));
                }
                return this._Personen;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<VerträgeStandorte> Standorte {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Standorte == null)) {
                    this._Standorte = this.Context.CreateQuery<VerträgeStandorte>(GetPath("Standorte"));
                }
                return this._Standorte;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<VerträgeZuständigkeiten> Zuständigkeiten {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Zuständigkeiten == null)) {
                    this._Zuständigkeiten = this.Context.CreateQuery<VerträgeZuständigkeiten>(GetPath("Zuständigkeiten"));
                }
                return this._Zuständigkeiten;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual VertragsartenSingle Vertragsart {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Vertragsart == null)) {
                    this._Vertragsart = new VertragsartenSingle(this.Context, this.GetPath("Vertragsart"));
                }
                return this._Vertragsart;
            }
        }
    }
}
