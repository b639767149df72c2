#pragma warning disable 1591

namespace Raldero.connect.core.Clients
{
    /// <summary>
    /// Single entity wrapper for entity FilterfelderAdressen.
    /// </summary>
    public partial class FilterfelderAdressenSingle : Microsoft.OData.Client.DataServiceQuerySingle<FilterfelderAdressen>
    {
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private FilterfelderSingle _Filterfeld;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AdressenBaseSingle _Adresse;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public FilterfelderAdressenSingle(Microsoft.OData.Client.DataServiceContext context, string path)
            : base(context, path) {}

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public FilterfelderAdressenSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable) {}

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public FilterfelderAdressenSingle(Microsoft.OData.Client.DataServiceQuerySingle<FilterfelderAdressen> query)
            : base(query) {}

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual FilterfelderSingle Filterfeld
        {
            get
            {
                if (!IsComposable)
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Filterfeld == null))
                {
                    this._Filterfeld = new FilterfelderSingle(this.Context, GetPath("Filterfeld"));
                }
                return this._Filterfeld;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual AdressenBaseSingle Adresse
        {
            get
            {
                if (!IsComposable)
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Adresse == null))
                {
                    this._Adresse = new AdressenBaseSingle(this.Context, GetPath("Adresse"));
                }
                return this._Adresse;
            }
        }
    }

    [Microsoft.OData.Client.KeyAttribute("ID")]
    public partial class FilterfelderAdressen : Microsoft.OData.Client.BaseEntityType
    {
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _AdresseID;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _FilterfeldID;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Eintrag;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Filterfelder _Filterfeld;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AdressenBase _Adresse;

        /// <summary>
        /// Create a new FilterfelderAdressen object.
        /// </summary>
        /// <param name="ID">Initial value of ID.</param>
        /// <param name="eintrag">Initial value of Eintrag.</param>
        /// <param name="filterfeld">Initial value of Filterfeld.</param>
        /// <param name="adresse">Initial value of Adresse.</param>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static FilterfelderAdressen CreateFilterfelderAdressen(int ID, string eintrag, Filterfelder filterfeld, AdressenBase adresse)
        {
            FilterfelderAdressen filterfelderAdressen = new FilterfelderAdressen();
            filterfelderAdressen.ID = ID;
            filterfelderAdressen.Eintrag = eintrag;
            if ((filterfeld == null))
            {
                throw new System.ArgumentNullException("filterfeld");
            }
            filterfelderAdressen.Filterfeld = filterfeld;
            if ((adresse == null))
            {
                throw new System.ArgumentNullException("adresse");
            }
            filterfelderAdressen.Adresse = adresse;
            return filterfelderAdressen;
        }

        /// <summary>
        /// There are no comments for Property ID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="ID is required.")]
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

        /// <summary>
        /// There are no comments for Property AdresseID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> AdresseID
        {
            get
            {
                return this._AdresseID;
            }
            set
            {
                this._AdresseID = value;
            }
        }

        /// <summary>
        /// There are no comments for Property FilterfeldID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> FilterfeldID
        {
            get
            {
                return this._FilterfeldID;
            }
            set
            {
                this._FilterfeldID = value;
            }
        }

        /// <summary>
        /// There are no comments for Property Eintrag in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="Eintrag is required.")]
        public virtual string Eintrag
        {
            get
            {
                return this._Eintrag;
            }
            set
            {
                this._Eintrag = value;
            }
        }

        /// <summary>
        /// There are no comments for Property Filterfeld in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="Filterfeld is required.")]
        public virtual Filterfelder Filterfeld
        {
            get
            {
                return this._Filterfeld;
            }
            set
            {
                this._Filterfeld = value;
            }
        }

        /// <summary>
        /// There are no comments for Property Adresse in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="Adresse is required.")]
        public virtual AdressenBase Adresse
        {
            get
            {
                return this._Adresse;
            }
            set
            {
                this._Adresse = value;
            }
        }
    }
}
#pragma warning restore 1591
