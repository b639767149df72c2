namespace Raldero.connect.core.Clients
{
    /// <summary>
    /// There are no comments for Raldero.connect.core.VitaCheckVorlagenAktionen in the schema.
    /// </summary>
    /// <KeyProperties>
    /// ID
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class VitaCheckVorlagenAktionen : Microsoft.OData.Client.BaseEntityType
    {
		/// <summary>
		/// Create a new VitaCheckVorlagenAktionen object.
		/// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static VitaCheckVorlagenAktionen CreateVitaCheckVorlagenAktionen(int ID,  string aktion, VitaCheckVorlagenKategorien kategorie)
        {
            VitaCheckVorlagenAktionen vitaCheckVorlagenAktionen = new VitaCheckVorlagenAktionen();
            vitaCheckVorlagenAktionen.ID = ID;
            vitaCheckVorlagenAktionen.Aktion = aktion;
            if ((kategorie == null))
            {
                throw new System.ArgumentNullException("kategorie");
            }
            vitaCheckVorlagenAktionen.Kategorie = kategorie;
            return vitaCheckVorlagenAktionen;
        }
        /// <summary>
        /// There are no comments for Property ID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="ID is required.")]
        public virtual int ID
        {
            get
            {
                return this._ID;
            }
            set
            {
                this._ID = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _KategorieID;
        /// <summary>
        /// There are no comments for Property KategorieID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> KategorieID
        {
            get
            {
                return this._KategorieID;
            }
            set
            {
                this._KategorieID = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Aktion;
        /// <summary>
        /// There are no comments for Property Aktion in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Aktion is required.")]
        public virtual string Aktion
        {
            get
            {
                return this._Aktion;
            }
            set
            {
                this._Aktion = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Zeitraum;
        /// <summary>
        /// There are no comments for Property Zeitraum in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Zeitraum
        {
            get
            {
                return this._Zeitraum;
            }
            set
            {
                this._Zeitraum = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Ort;
        /// <summary>
        /// There are no comments for Property Ort in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Ort
        {
            get
            {
                return this._Ort;
            }
            set
            {
                this._Ort = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.DateTimeOffset> _Erinnerung;
        /// <summary>
        /// There are no comments for Property Erinnerung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.DateTimeOffset> Erinnerung
        {
            get
            {
                return this._Erinnerung;
            }
            set
            {
                this._Erinnerung = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _StatusID;
        /// <summary>
        /// There are no comments for Property StatusID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> StatusID
        {
            get
            {
                return this._StatusID;
            }
            set
            {
                this._StatusID = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;
        /// <summary>
        /// There are no comments for Property TechDaten in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual TechDatenType TechDaten
        {
            get
            {
                return this._TechDaten;
            }
            set
            {
                this._TechDaten = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private VitaCheckVorlagenKategorien _Kategorie;
        /// <summary>
        /// There are no comments for Kategorie in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Kategorie is required.")]
        public virtual VitaCheckVorlagenKategorien Kategorie
        {
            get
            {
                return this._Kategorie;
            }
            set
            {
                this._Kategorie = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private VitaCheckVorlagenStatus _Status;
        /// <summary>
        /// There are no comments for Status in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual VitaCheckVorlagenStatus Status
        {
            get
            {
                return this._Status;
            }
            set
            {
                this._Status = value;
            }
        }

    }

    /// <summary>
    /// Class to represent queries producing a single result of ns1.VitaCheckVorlagenKategorien while representing the query path.
    /// </summary>
    public class VitaCheckVorlagenKategorienSingle : Microsoft.OData.Client.DataServiceQuerySingle<VitaCheckVorlagenKategorien>
    {

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private VitaCheckVorlagenSingle _Vorlage;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.VitaCheckVorlagenAktionen> _Aktionen;

        /// <summary>
        /// Initialize a new VitaCheckVorlagenKategorienSingle object.
        /// </summary>
        public VitaCheckVorlagenKategorienSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }

        /// <summary>
        /// Initialize a new VitaCheckVorlagenKategorienSingle object.
        /// </summary>
        public VitaCheckVorlagenKategorienSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }

        /// <summary>
        /// Initialize a new VitaCheckVorlagenKategorienSingle object.
        /// </summary>
        public VitaCheckVorlagenKategorienSingle(Microsoft.OData.Client.DataServiceQuerySingle<VitaCheckVorlagenKategorien> query) : 
                base(query)
        {
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual VitaCheckVorlagenSingle Vorlage
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Vorlage == null))
                {
                    this._Vorlage = new VitaCheckVorlagenSingle(this.Context, this.GetPath("Vorlage"));
                }
                return this._Vorlage;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.VitaCheckVorlagenAktionen> Aktionen
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Aktionen == null))
                {
                    this._Aktionen = this.Context.CreateQuery<Raldero.connect.core.Clients.VitaCheckVorlagenAktionen>(this.GetPath("Aktionen"));
                }
                return this._Aktionen;
            }
        }
    }
}
