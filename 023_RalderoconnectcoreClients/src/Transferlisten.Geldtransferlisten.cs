namespace Raldero.connect.core.Clients {


    /// <summary>
    /// Einzelne Entität Geldtransferlisten
    /// </summary>
    public class GeldtransferlistenSingle : Microsoft.OData.Client.DataServiceQuerySingle<Geldtransferlisten> {

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AuftraegeSingle _Auftrag;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private MandantenSingle _Mandant;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<GeldtransferlistenBuchungen> _Buchungen;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private GeldtransferlistenProfileSingle _Profil;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<GeldtransferlistenSpalteneinstellungen> _Spalteneinstellungen;

        /// <summary>
        /// Initialisieren Sie eine neue Instanz der GeldtransferlistenSingle-Klasse.
        /// </summary>
        public GeldtransferlistenSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }

        /// <summary>
        /// Initialisieren Sie eine neue Instanz der GeldtransferlistenSingle-Klasse.
        /// </summary>
        public GeldtransferlistenSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }

        /// <summary>
        /// Initialisieren Sie eine neue Instanz der GeldtransferlistenSingle-Klasse.
        /// </summary>
        public GeldtransferlistenSingle(Microsoft.OData.Client.DataServiceQuerySingle<Geldtransferlisten> query) : 
                base(query) {
        }

		/// <summary>
        /// Es gibt keine Dokumentation für diesen Typ im Modell.
        /// </summary>
		
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual AuftraegeSingle Auftrag {
            get {
				if ((this.IsComposable == false)) {
					throw new System.NotSupportedException("The previous function is not composable.");
				}

                if ((this._Auftrag == null)) {
                    this._Auftrag = new AuftraegeSingle(this.Context, this.GetPath("Auftrag"));
                }
                return this._Auftrag;
            }
        }

		/// <summary>
        /// Es gibt keine Dokumentation für diesen Typ im Modell.
        /// </summary>
		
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

		/// <summary>
        /// Es gibt keine Dokumentation für diesen Typ im Modell.
        /// </summary>
		
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<GeldtransferlistenBuchungen> Buchungen {
            get {
				if ((this.IsComposable == false)) {
					throw new System.NotSupportedException("The previous function is not composable.");
				}

                if ((this._Buchungen == null)) {
                    this._Buchungen = this.Context.CreateQuery<GeldtransferlistenBuchungen>(GetPath("Buchungen"));
                }
                return this._Buchungen;
            }
        }

		/// <summary>
        /// Es gibt keine Dokumentation für diesen Typ im Modell.
        /// </summary>
		
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual GeldtransferlistenProfileSingle Profil {
            get {
				if ((this.IsComposable == false)) {
					throw new System.NotSupportedException("The previous function is not composable.");
				}

                if ((this._Profil == null)) {
                    this._Profil = new GeldtransferlistenProfileSingle(this.Context, this.GetPath("Profil"));
                }
                return this._Profil;
            }
        }

		/// <summary>
        /// Es gibt keine Dokumentation für diesen Typ im Modell.
        /// </summary>
		
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<GeldtransferlistenSpalteneinstellungen> Spalteneinstellungen {
            get {
				if ((this.IsComposable == false)) {
					throw new System.NotSupportedException("The previous function is not composable.");
				}

                if ((this._Spalteneinstellungen == null)) {
                    this._Spalteneinstellungen = this.Context.CreateQuery<GeldtransferlistenSpalteneinstellungen>(GetPath("Spalteneinstellungen"));
                }
                return this._Spalteneinstellungen;
            }
        }
    }

    /// <summary>
    /// Es gibt keine Dokumentation für diesen Typ im Modell.
    /// </summary>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class Geldtransferlisten : Microsoft.OData.Client.BaseEntityType {
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _MandantID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Status;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Bezeichnung;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ZeitraumType _Zeitraum;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ControllingType _Controlling;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _AuftragID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _ProfilID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Eigenschaften;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Auftraege _Auftrag;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Mandanten _Mandant;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private GeldtransferlistenProfile _Profil;

        /// <summary>
        /// Erstellen Sie ein neues Geldtransferlisten-Objekt.
        /// </summary>
        /// <param name="ID">ID-Eigenschaftswert der wirksam werden soll.</param>
        /// <param name="bezeichnung">Bezeichnung-Eigenschaftswert der wirksam werden soll.</param>
        /// <param name="mandant">Mandant-Eigenschaftswert der wirksam werden soll.</param>
        /// <param name="profil">Profil-Eigenschaftswert der wirksam werden soll.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Geldtransferlisten CreateGeldtransferlisten(int ID, string bezeichnung, Mandanten mandant, GeldtransferlistenProfile profil) {
            Geldtransferlisten geldtransferlisten = new Geldtransferlisten();
            geldtransferlisten.ID = ID;
            geldtransferlisten.Bezeichnung = bezeichnung;
            if ((mandant == null)) {
                throw new System.ArgumentNullException("mandant");
            }
            geldtransferlisten.Mandant = mandant;
            if ((profil == null)) {
                throw new System.ArgumentNullException("profil");
            }
            geldtransferlisten.Profil = profil;
            return geldtransferlisten;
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
        /// There are no comments for Property MandantID in the schema.
        /// </summary>

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> MandantID {
            get {
                return this._MandantID;
            }
            set {
                this._MandantID = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property Status in the schema.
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

        /// <summary>
        /// There are no comments for Property Bezeichnung in the schema.
        /// </summary>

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

        /// <summary>
        /// There are no comments for Property Zeitraum in the schema.
        /// </summary>

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual ZeitraumType Zeitraum {
            get {
                return this._Zeitraum;
            }
            set {
                this._Zeitraum = value;
            }
        }

        /// <summary>
        /// There are no comments for Property Controlling in the schema.
        /// </summary>

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual ControllingType Controlling {
            get {
                return this._Controlling;
            }
            set {
                this._Controlling = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property TechDaten in the schema.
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

        /// <summary>
        /// There are no comments for Property AuftragID in the schema.
        /// </summary>

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> AuftragID {
            get {
                return this._AuftragID;
            }
            set {
                this._AuftragID = value;
            }
        }

        /// <summary>
        /// There are no comments for Property ProfilID in the schema.
        /// </summary>

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> ProfilID {
            get {
                return this._ProfilID;
            }
            set {
                this._ProfilID = value;
            }
        }

        /// <summary>
        /// There are no comments for Property Eigenschaften in the schema.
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
        
        /// <summary>
        /// There are no comments for Auftrag in the schema.
        /// </summary>

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Auftraege Auftrag {
            get {
                return this._Auftrag;
            }
            set {
                this._Auftrag = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Mandant in the schema.
        /// </summary>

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
        
        /// <summary>
        /// There are no comments for Buchungen in the schema.
        /// </summary>

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<GeldtransferlistenBuchungen> _Buchungen = new System.Collections.ObjectModel.Collection<GeldtransferlistenBuchungen>();

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<GeldtransferlistenBuchungen> Buchungen {
            get {
                return this._Buchungen;
            }
            set {
                this._Buchungen = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Profil in the schema.
        /// </summary>

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Profil is required.")]
        public virtual GeldtransferlistenProfile Profil {
            get {
                return this._Profil;
            }
            set {
                this._Profil = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Spalteneinstellungen in the schema.
        /// </summary>

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<GeldtransferlistenSpalteneinstellungen> _Spalteneinstellungen = new System.Collections.ObjectModel.Collection<GeldtransferlistenSpalteneinstellungen>();

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<GeldtransferlistenSpalteneinstellungen> Spalteneinstellungen {
            get {
                return this._Spalteneinstellungen;
            }
            set {
                this._Spalteneinstellungen = value;
            }
        }
    }
}
