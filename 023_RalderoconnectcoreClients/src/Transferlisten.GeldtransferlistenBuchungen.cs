namespace Raldero.connect.core.Clients {


    /// <summary>
    /// Einzelne Entität GeldtransferlistenBuchungen
    /// </summary>
    public class GeldtransferlistenBuchungenSingle : Microsoft.OData.Client.DataServiceQuerySingle<GeldtransferlistenBuchungen> {

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private KontakteSingle _Kontakt;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TeilnahmeverlaufSingle _Teilnahmeverlauf;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private GeldtransferlistenSingle _Geldtransferliste;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<GeldtransferlistenWerte> _Werte;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private PraktikaSingle _Praktikum;

        /// <summary>
        /// Initialisieren Sie eine neue Instanz der GeldtransferlistenBuchungenSingle-Klasse.
        /// </summary>
        public GeldtransferlistenBuchungenSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }

        /// <summary>
        /// Initialisieren Sie eine neue Instanz der GeldtransferlistenBuchungenSingle-Klasse.
        /// </summary>
        public GeldtransferlistenBuchungenSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }

        /// <summary>
        /// Initialisieren Sie eine neue Instanz der GeldtransferlistenBuchungenSingle-Klasse.
        /// </summary>
        public GeldtransferlistenBuchungenSingle(Microsoft.OData.Client.DataServiceQuerySingle<GeldtransferlistenBuchungen> query) : 
                base(query) {
        }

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

        /// <summary>
        /// There are no comments for Geldtransferliste in the schema.
        /// </summary>

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual GeldtransferlistenSingle Geldtransferliste {
            get {
				if ((this.IsComposable == false)) {
					throw new System.NotSupportedException("The previous function is not composable.");
				}

                if ((this._Geldtransferliste == null)) {
                    this._Geldtransferliste = new GeldtransferlistenSingle(this.Context, this.GetPath("Geldtransferliste"));
                }
                return this._Geldtransferliste;
            }
        }

        /// <summary>
        /// There are no comments for Werte in the schema.
        /// </summary>

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<GeldtransferlistenWerte> Werte {
            get {
				if ((this.IsComposable == false)) {
					throw new System.NotSupportedException("The previous function is not composable.");
				}

                if ((this._Werte == null)) {
                    this._Werte = this.Context.CreateQuery<GeldtransferlistenWerte>(GetPath("Werte"));
                }
                return this._Werte;
            }
        }

        /// <summary>
        /// There are no comments for Praktikum in the schema.
        /// </summary>

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual PraktikaSingle Praktikum {
            get {
				if ((this.IsComposable == false)) {
					throw new System.NotSupportedException("The previous function is not composable.");
				}

                if ((this._Praktikum == null)) {
                    this._Praktikum = new PraktikaSingle(this.Context, this.GetPath("Praktikum"));
                }
                return this._Praktikum;
            }
        }
    }

    /// <summary>
    /// Es gibt keine Dokumentation für diesen Typ im Modell.
    /// </summary>

    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class GeldtransferlistenBuchungen : Microsoft.OData.Client.BaseEntityType {
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _GeldtransferlisteID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _TeilnahmeverlaufID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _KontaktID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _PraktikumID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.DateTimeOffset> _Transferdatum;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _TransferUser;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Kontakte _Kontakt;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Teilnahmeverlauf _Teilnahmeverlauf;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Geldtransferlisten _Geldtransferliste;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Praktika _Praktikum;

        /// <summary>
        /// Erstellen Sie ein neues GeldtransferlistenBuchungen-Objekt.
        /// </summary>
        /// <param name="ID">ID-Eigenschaftswert der wirksam werden soll.</param>
        /// <param name="techDaten">TechDaten-Eigenschaftswert der wirksam werden soll.</param>
        /// <param name="geldtransferliste">Geldtransferliste-Eigenschaftswert der wirksam werden soll.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static GeldtransferlistenBuchungen CreateGeldtransferlistenBuchungen(int ID, TechDatenType techDaten, Geldtransferlisten geldtransferliste) {
            GeldtransferlistenBuchungen geldtransferlistenBuchungen = new GeldtransferlistenBuchungen();
            geldtransferlistenBuchungen.ID = ID;
            if ((techDaten == null)) {
                throw new System.ArgumentNullException("techDaten");
            }
            geldtransferlistenBuchungen.TechDaten = techDaten;
            if ((geldtransferliste == null)) {
                throw new System.ArgumentNullException("geldtransferliste");
            }
            geldtransferlistenBuchungen.Geldtransferliste = geldtransferliste;
            return geldtransferlistenBuchungen;
        }
        
        /// <summary>
        /// There are no comments for Property ID in the schema.
        /// </summary>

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
        
        /// <summary>
        /// There are no comments for Property GeldtransferlisteID in the schema.
        /// </summary>

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> GeldtransferlisteID {
            get {
                return this._GeldtransferlisteID;
            }
            set {
                this._GeldtransferlisteID = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property TeilnahmeverlaufID in the schema.
        /// </summary>

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> TeilnahmeverlaufID {
            get {
                return this._TeilnahmeverlaufID;
            }
            set {
                this._TeilnahmeverlaufID = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property KontaktID in the schema.
        /// </summary>

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> KontaktID {
            get {
                return this._KontaktID;
            }
            set {
                this._KontaktID = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property PraktikumID in the schema.
        /// </summary>

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<long> PraktikumID {
            get {
                return this._PraktikumID;
            }
            set {
                this._PraktikumID = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property TechDaten in the schema.
        /// </summary>

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="TechDaten is required.")]
        public virtual TechDatenType TechDaten {
            get {
                return this._TechDaten;
            }
            set {
                this._TechDaten = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property Transferdatum in the schema.
        /// </summary>

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.DateTimeOffset> Transferdatum {
            get {
                return this._Transferdatum;
            }
            set {
                this._Transferdatum = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property TransferUser in the schema.
        /// </summary>

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string TransferUser {
            get {
                return this._TransferUser;
            }
            set {
                this._TransferUser = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Kontakt in the schema.
        /// </summary>

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Kontakte Kontakt {
            get {
                return this._Kontakt;
            }
            set {
                this._Kontakt = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Teilnahmeverlauf in the schema.
        /// </summary>

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Teilnahmeverlauf Teilnahmeverlauf {
            get {
                return this._Teilnahmeverlauf;
            }
            set {
                this._Teilnahmeverlauf = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Geldtransferliste in the schema.
        /// </summary>

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Geldtransferliste is required.")]
        public virtual Geldtransferlisten Geldtransferliste {
            get {
                return this._Geldtransferliste;
            }
            set {
                this._Geldtransferliste = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Werte in the schema.
        /// </summary>

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<GeldtransferlistenWerte> _Werte = new System.Collections.ObjectModel.Collection<GeldtransferlistenWerte>();

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<GeldtransferlistenWerte> Werte {
            get {
                return this._Werte;
            }
            set {
                this._Werte = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Praktikum in the schema.
        /// </summary>

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Praktika Praktikum {
            get {
                return this._Praktikum;
            }
            set {
                this._Praktikum = value;
            }
        }
    }
}
