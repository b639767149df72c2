namespace Raldero.connect.core.Clients {
    /// <summary>
    /// There are no comments for MedDatPBetreuungSingle in the schema.
    /// </summary>
    public class MedDatPBetreuungSingle : Microsoft.OData.Client.DataServiceQuerySingle<MedDatPBetreuung> {
        /// <summary>
        /// Initialize a new MedDatPBetreuungSingle object.
        /// </summary>
        public MedDatPBetreuungSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }
        /// <summary>
        /// Initialize a new MedDatPBetreuungSingle object.
        /// </summary>
        public MedDatPBetreuungSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }
        /// <summary>
        /// Initialize a new MedDatPBetreuungSingle object.
        /// </summary>
        public MedDatPBetreuungSingle(Microsoft.OData.Client.DataServiceQuerySingle<MedDatPBetreuung> query) : 
                base(query) {
        }
        /// <summary>
        /// There are no comments for Teilnahmeverlauf in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual TeilnahmeverlaufSingle Teilnahmeverlauf {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Teilnahmeverlauf == null)) {
                    this._Teilnahmeverlauf = new TeilnahmeverlaufSingle(this.Context, this.GetPath("Teilnahmeverlauf"));
                }
                return this._Teilnahmeverlauf;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TeilnahmeverlaufSingle _Teilnahmeverlauf;
        /// <summary>
        /// There are no comments for ParentEntry in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual EntryBaseSingle ParentEntry {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._ParentEntry == null)) {
                    this._ParentEntry = new EntryBaseSingle(this.Context, this.GetPath("ParentEntry"));
                }
                return this._ParentEntry;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private EntryBaseSingle _ParentEntry;
        /// <summary>
        /// There are no comments for Categories in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<EntryBaseCategoryLinks> Categories {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Categories == null)) {
                    this._Categories = this.Context.CreateQuery<EntryBaseCategoryLinks>(this.GetPath("Categories"));
                }
                return this._Categories;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<EntryBaseCategoryLinks> _Categories;
    }
    /// <summary>
    /// There are no comments for MedDatPBetreuung in the schema.
    /// </summary>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class MedDatPBetreuung : EintraegeBase {
        /// <summary>
        /// Create a new MedDatPBetreuung object.
        /// </summary>
        /// <param name="iD">Initial value of ID.</param>
        /// <param name="eintrag">Initial value of Eintrag.</param>
        /// <param name="teilnahmeverlaufID">Initial value of TeilnahmeverlaufID.</param>
        /// <param name="teilnahmeverlauf">Initial value of Teilnahmeverlauf.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static MedDatPBetreuung CreateMedDatPBetreuung(long ID, string eintrag, int teilnahmeverlaufID, Teilnahmeverlauf teilnahmeverlauf) {
            MedDatPBetreuung medDatPBetreuung = new MedDatPBetreuung();
            medDatPBetreuung.ID = ID;
            medDatPBetreuung.Eintrag = eintrag;
            medDatPBetreuung.TeilnahmeverlaufID = teilnahmeverlaufID;
            if ((teilnahmeverlauf == null)) {
                throw new System.ArgumentNullException("teilnahmeverlauf");
            }
            medDatPBetreuung.Teilnahmeverlauf = teilnahmeverlauf;
            return medDatPBetreuung;
        }
        /// <summary>
        /// There are no comments for Auswertung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Auswertung {
            get {
                return this._Auswertung;
            }
            set {
                this._Auswertung = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Auswertung;

        /// <summary>
        /// There are no comments for Zeitraum in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Zeitraum {
            get {
                return this._Zeitraum;
            }
            set {
                this._Zeitraum = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Zeitraum;
    }
    /// <summary>
    /// There are no comments for MedDatTBetreuungSingle in the schema.
    /// </summary>
    public class MedDatTBetreuungSingle : Microsoft.OData.Client.DataServiceQuerySingle<MedDatTBetreuung> {
        /// <summary>
        /// Initialize a new MedDatTBetreuungSingle object.
        /// </summary>
        public MedDatTBetreuungSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }
        /// <summary>
        /// Initialize a new MedDatTBetreuungSingle object.
        /// </summary>
        public MedDatTBetreuungSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }
        /// <summary>
        /// Initialize a new MedDatTBetreuungSingle object.
        /// </summary>
        public MedDatTBetreuungSingle(Microsoft.OData.Client.DataServiceQuerySingle<MedDatTBetreuung> query) : 
                base(query) {
        }
        /// <summary>
        /// There are no comments for Teilnahmeverlauf in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual TeilnahmeverlaufSingle Teilnahmeverlauf {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Teilnahmeverlauf == null)) {
                    this._Teilnahmeverlauf = new TeilnahmeverlaufSingle(this.Context, this.GetPath("Teilnahmeverlauf"));
                }
                return this._Teilnahmeverlauf;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TeilnahmeverlaufSingle _Teilnahmeverlauf;
        /// <summary>
        /// There are no comments for ParentEntry in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual EntryBaseSingle ParentEntry {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._ParentEntry == null)) {
                    this._ParentEntry = new EntryBaseSingle(this.Context, this.GetPath("ParentEntry"));
                }
                return this._ParentEntry;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private EntryBaseSingle _ParentEntry;
        /// <summary>
        /// There are no comments for Categories in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<EntryBaseCategoryLinks> Categories {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Categories == null)) {
                    this._Categories = this.Context.CreateQuery<EntryBaseCategoryLinks>(this.GetPath("Categories"));
                }
                return this._Categories;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<EntryBaseCategoryLinks> _Categories;
    }
    /// <summary>
    /// There are no comments for MedDatTBetreuung in the schema.
    /// </summary>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class MedDatTBetreuung : EintraegeBase {
        /// <summary>
        /// Create a new MedDatTBetreuung object.
        /// </summary>
        /// <param name="iD">Initial value of ID.</param>
        /// <param name="eintrag">Initial value of Eintrag.</param>
        /// <param name="teilnahmeverlaufID">Initial value of TeilnahmeverlaufID.</param>
        /// <param name="teilnahmeverlauf">Initial value of Teilnahmeverlauf.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static MedDatTBetreuung CreateMedDatTBetreuung(long ID, string eintrag, int teilnahmeverlaufID, Teilnahmeverlauf teilnahmeverlauf) {
            MedDatTBetreuung medDatTBetreuung = new MedDatTBetreuung();
            medDatTBetreuung.ID = ID;
            medDatTBetreuung.Eintrag = eintrag;
            medDatTBetreuung.TeilnahmeverlaufID = teilnahmeverlaufID;
            if ((teilnahmeverlauf == null)) {
                throw new System.ArgumentNullException("teilnahmeverlauf");
            }
            medDatTBetreuung.Teilnahmeverlauf = teilnahmeverlauf;
            return medDatTBetreuung;
        }
        /// <summary>
        /// There are no comments for Auswertung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Auswertung {
            get {
                return this._Auswertung;
            }
            set {
                this._Auswertung = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Auswertung;

        /// <summary>
        /// There are no comments for Zeitraum in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Zeitraum {
            get {
                return this._Zeitraum;
            }
            set {
                this._Zeitraum = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Zeitraum;
    }
    /// <summary>
    /// There are no comments for MedDatUntersuchungenSingle in the schema.
    /// </summary>
    public class MedDatUntersuchungenSingle : Microsoft.OData.Client.DataServiceQuerySingle<MedDatUntersuchungen> {
        /// <summary>
        /// Initialize a new MedDatUntersuchungenSingle object.
        /// </summary>
        public MedDatUntersuchungenSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }
        /// <summary>
        /// Initialize a new MedDatUntersuchungenSingle object.
        /// </summary>
        public MedDatUntersuchungenSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }
        /// <summary>
        /// Initialize a new MedDatUntersuchungenSingle object.
        /// </summary>
        public MedDatUntersuchungenSingle(Microsoft.OData.Client.DataServiceQuerySingle<MedDatUntersuchungen> query) : 
                base(query) {
        }
        /// <summary>
        /// There are no comments for Arzt in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual KontakteSingle Arzt {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Arzt == null)) {
                    this._Arzt = new KontakteSingle(this.Context, this.GetPath("Arzt"));
                }
                return this._Arzt;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private KontakteSingle _Arzt;
        /// <summary>
        /// There are no comments for MedDat in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual MedDatSingle MedDat {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._MedDat == null)) {
                    this._MedDat = new MedDatSingle(this.Context, this.GetPath("MedDat"));
                }
                return this._MedDat;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private MedDatSingle _MedDat;
        /// <summary>
        /// There are no comments for Dokumentationseinträge in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<EintraegeBase> Dokumentationseinträge {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Dokumentationseinträge == null)) {
                    this._Dokumentationseinträge = this.Context.CreateQuery<EintraegeBase>(this.GetPath("Dokumentationseinträge"));
                }
                return this._Dokumentationseinträge;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<EintraegeBase> _Dokumentationseinträge;
        /// <summary>
        /// There are no comments for Categories in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<EntryBaseCategoryLinks> Categories {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Categories == null)) {
                    this._Categories = this.Context.CreateQuery<EntryBaseCategoryLinks>(this.GetPath("Categories"));
                }
                return this._Categories;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<EntryBaseCategoryLinks> _Categories;
    }
    /// <summary>
    /// There are no comments for MedDatUntersuchungen in the schema.
    /// </summary>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class MedDatUntersuchungen : EntryBase {
        /// <summary>
        /// Create a new MedDatUntersuchungen object.
        /// </summary>
        /// <param name="iD">Initial value of ID.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static MedDatUntersuchungen CreateMedDatUntersuchungen(long ID) {
            MedDatUntersuchungen medDatUntersuchungen = new MedDatUntersuchungen();
            medDatUntersuchungen.ID = ID;
            return medDatUntersuchungen;
        }
        /// <summary>
        /// There are no comments for Datum in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.DateTimeOffset> Datum {
            get {
                return this._Datum;
            }
            set {
                this._Datum = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.DateTimeOffset> _Datum;
        /// <summary>
        /// There are no comments for Art in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Art {
            get {
                return this._Art;
            }
            set {
                this._Art = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Art;

        /// <summary>
        /// There are no comments for ArztID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> ArztID {
            get {
                return this._ArztID;
            }
            set {
                this._ArztID = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _ArztID;

        /// <summary>
        /// There are no comments for Befund in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Befund {
            get {
                return this._Befund;
            }
            set {
                this._Befund = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Befund;
        /// <summary>
        /// There are no comments for Tauglichkeit in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Tauglichkeit {
            get {
                return this._Tauglichkeit;
            }
            set {
                this._Tauglichkeit = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Tauglichkeit;
        /// <summary>
        /// There are no comments for Empfehlung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Empfehlung {
            get {
                return this._Empfehlung;
            }
            set {
                this._Empfehlung = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Empfehlung;
        /// <summary>
        /// There are no comments for MedDatTeilnehmerID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> MedDatTeilnehmerID {
            get {
                return this._MedDatTeilnehmerID;
            }
            set {
                this._MedDatTeilnehmerID = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _MedDatTeilnehmerID;
        /// <summary>
        /// There are no comments for Arzt in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Kontakte Arzt {
            get {
                return this._Arzt;
            }
            set {
                this._Arzt = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Kontakte _Arzt;
        /// <summary>
        /// There are no comments for MedDat in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual MedDat MedDat {
            get {
                return this._MedDat;
            }
            set {
                this._MedDat = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private MedDat _MedDat;
    }
    /// <summary>
    /// There are no comments for MedDatZuständigkeitenSingle in the schema.
    /// </summary>
    public class MedDatZuständigkeitenSingle : Microsoft.OData.Client.DataServiceQuerySingle<MedDatZuständigkeiten> {
        /// <summary>
        /// Initialize a new MedDatZuständigkeitenSingle object.
        /// </summary>
        public MedDatZuständigkeitenSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }
        /// <summary>
        /// Initialize a new MedDatZuständigkeitenSingle object.
        /// </summary>
        public MedDatZuständigkeitenSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }
        /// <summary>
        /// Initialize a new MedDatZuständigkeitenSingle object.
        /// </summary>
        public MedDatZuständigkeitenSingle(Microsoft.OData.Client.DataServiceQuerySingle<MedDatZuständigkeiten> query) : 
                base(query) {
        }
        /// <summary>
        /// There are no comments for Person in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual PersonenBaseSingle Person {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Person == null)) {
                    this._Person = new PersonenBaseSingle(this.Context, this.GetPath("Person"));
                }
                return this._Person;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private PersonenBaseSingle _Person;
        /// <summary>
        /// There are no comments for Gruppe in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual TeilnehmerfilterSingle Gruppe {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Gruppe == null)) {
                    this._Gruppe = new TeilnehmerfilterSingle(this.Context, this.GetPath("Gruppe"));
                }
                return this._Gruppe;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TeilnehmerfilterSingle _Gruppe;
        /// <summary>
        /// There are no comments for AuftragKursNetVeranstaltung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual AuftraegeKursNetVeranstaltungenSingle AuftragKursNetVeranstaltung {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._AuftragKursNetVeranstaltung == null)) {
                    this._AuftragKursNetVeranstaltung = new AuftraegeKursNetVeranstaltungenSingle(this.Context, this.GetPath("AuftragKursNetVeranstaltung"));
                }
                return this._AuftragKursNetVeranstaltung;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AuftraegeKursNetVeranstaltungenSingle _AuftragKursNetVeranstaltung;
        /// <summary>
        /// There are no comments for Institution in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual InstitutionenSingle Institution {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Institution == null)) {
                    this._Institution = new InstitutionenSingle(this.Context, this.GetPath("Institution"));
                }
                return this._Institution;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private InstitutionenSingle _Institution;
        /// <summary>
        /// There are no comments for Kontakt in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual KontakteSingle Kontakt {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Kontakt == null)) {
                    this._Kontakt = new KontakteSingle(this.Context, this.GetPath("Kontakt"));
                }
                return this._Kontakt;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private KontakteSingle _Kontakt;
        /// <summary>
        /// There are no comments for Mitarbeiter in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual MitarbeiterSingle Mitarbeiter {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Mitarbeiter == null)) {
                    this._Mitarbeiter = new MitarbeiterSingle(this.Context, this.GetPath("Mitarbeiter"));
                }
                return this._Mitarbeiter;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private MitarbeiterSingle _Mitarbeiter;
        /// <summary>
        /// There are no comments for Zustaendigkeit in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual ZustaendigkeitenSingle Zustaendigkeit {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Zustaendigkeit == null)) {
                    this._Zustaendigkeit = new ZustaendigkeitenSingle(this.Context, this.GetPath("Zustaendigkeit"));
                }
                return this._Zustaendigkeit;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ZustaendigkeitenSingle _Zustaendigkeit;
    }
    /// <summary>
    /// There are no comments for MedDatZuständigkeiten in the schema.
    /// </summary>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class MedDatZuständigkeiten : ZustaendigkeitenBase {
        /// <summary>
        /// Create a new MedDatZuständigkeiten object.
        /// </summary>
        /// <param name="iD">Initial value of ID.</param>
        /// <param name="zeitraum">Initial value of Zeitraum.</param>
        /// <param name="techDaten">Initial value of TechDaten.</param>
        /// <param name="zustaendigkeit">Initial value of Zustaendigkeit.</param>
        /// <param name="person">Initial value of Person.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static MedDatZuständigkeiten CreateMedDatZuständigkeiten(int ID, ZeitraumType zeitraum, TechDatenType techDaten, Zustaendigkeiten zustaendigkeit, PersonenBase person) {
            MedDatZuständigkeiten medDatZuständigkeiten = new MedDatZuständigkeiten();
            medDatZuständigkeiten.ID = ID;
            if ((zeitraum == null)) {
                throw new System.ArgumentNullException("zeitraum");
            }
            medDatZuständigkeiten.Zeitraum = zeitraum;
            if ((techDaten == null)) {
                throw new System.ArgumentNullException("techDaten");
            }
            medDatZuständigkeiten.TechDaten = techDaten;
            if ((zustaendigkeit == null)) {
                throw new System.ArgumentNullException("zustaendigkeit");
            }
            medDatZuständigkeiten.Zustaendigkeit = zustaendigkeit;
            if ((person == null)) {
                throw new System.ArgumentNullException("person");
            }
            medDatZuständigkeiten.Person = person;
            return medDatZuständigkeiten;
        }
        /// <summary>
        /// There are no comments for Fachbereich in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Fachbereich {
            get {
                return this._Fachbereich;
            }
            set {
                this._Fachbereich = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Fachbereich;
        /// <summary>
        /// There are no comments for PersonID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> PersonID {
            get {
                return this._PersonID;
            }
            set {
                this._PersonID = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _PersonID;
        /// <summary>
        /// There are no comments for Person in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="Person is required.")]
        public virtual PersonenBase Person {
            get {
                return this._Person;
            }
            set {
                this._Person = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private PersonenBase _Person;
    }
    /// <summary>
    /// There are no comments for MeilensteineSingle in the schema.
    /// </summary>
    public class MeilensteineSingle : Microsoft.OData.Client.DataServiceQuerySingle<Meilensteine> {
        /// <summary>
        /// Initialize a new MeilensteineSingle object.
        /// </summary>
        public MeilensteineSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }
        /// <summary>
        /// Initialize a new MeilensteineSingle object.
        /// </summary>
        public MeilensteineSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }
        /// <summary>
        /// Initialize a new MeilensteineSingle object.
        /// </summary>
        public MeilensteineSingle(Microsoft.OData.Client.DataServiceQuerySingle<Meilensteine> query) : 
                base(query) {
        }
    }
    /// <summary>
    /// There are no comments for Meilensteine in the schema.
    /// </summary>
    [Microsoft.OData.Client.KeyAttribute("Id")]
    public class Meilensteine : Microsoft.OData.Client.BaseEntityType {
        /// <summary>
        /// Create a new Meilensteine object.
        /// </summary>
        /// <param name="iD">Initial value of Id.</param>
        /// <param name="bezeichnung">Initial value of Bezeichnung.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Meilensteine CreateMeilensteine(System.Guid ID, string bezeichnung) {
            Meilensteine meilensteine = new Meilensteine();
            meilensteine.Id = ID;
            meilensteine.Bezeichnung = bezeichnung;
            return meilensteine;
        }

        /// <summary>
        /// There are no comments for Id in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="Id is required.")]
        public virtual System.Guid Id {
            get {
                return this._Id;
            }
            set {
                this._Id = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Guid _Id;
        /// <summary>
        /// There are no comments for Bezeichnung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="Bezeichnung is required.")]
        public virtual string Bezeichnung {
            get {
                return this._Bezeichnung;
            }
            set {
                this._Bezeichnung = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Bezeichnung;
        /// <summary>
        /// There are no comments for Bemerkungen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Bemerkungen {
            get {
                return this._Bemerkungen;
            }
            set {
                this._Bemerkungen = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Bemerkungen;
        /// <summary>
        /// There are no comments for TerminTyp in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> TerminTyp {
            get {
                return this._TerminTyp;
            }
            set {
                this._TerminTyp = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _TerminTyp;
        /// <summary>
        /// There are no comments for TerminRelativ in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual RelativerZeitraumType TerminRelativ {
            get {
                return this._TerminRelativ;
            }
            set {
                this._TerminRelativ = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private RelativerZeitraumType _TerminRelativ;
        /// <summary>
        /// There are no comments for TerminAbsolut in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual ZeitraumType TerminAbsolut {
            get {
                return this._TerminAbsolut;
            }
            set {
                this._TerminAbsolut = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ZeitraumType _TerminAbsolut;
        /// <summary>
        /// There are no comments for Priorität in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Priorität {
            get {
                return this._Priorität;
            }
            set {
                this._Priorität = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Priorität;
        /// <summary>
        /// There are no comments for Status in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Status {
            get {
                return this._Status;
            }
            set {
                this._Status = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Status;
        /// <summary>
        /// There are no comments for TechDaten in the schema.
        /// </summary>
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
        private TechDatenType _TechDaten;

        /// <summary>
        /// There are no comments for Eigenschaften in the schema.
        /// </summary>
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
        private string _Eigenschaften;
    }
    /// <summary>
    /// There are no comments for MessagesSingle in the schema.
    /// </summary>
    public class MessagesSingle : Microsoft.OData.Client.DataServiceQuerySingle<Messages> {
        /// <summary>
        /// Initialize a new MessagesSingle object.
        /// </summary>
        public MessagesSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }
        /// <summary>
        /// Initialize a new MessagesSingle object.
        /// </summary>
        public MessagesSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }
        /// <summary>
        /// Initialize a new MessagesSingle object.
        /// </summary>
        public MessagesSingle(Microsoft.OData.Client.DataServiceQuerySingle<Messages> query) : 
                base(query) {
        }
    }
}
