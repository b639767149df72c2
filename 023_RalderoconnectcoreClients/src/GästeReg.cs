namespace Raldero.connect.core.Clients
{
    /// <summary>
    /// There are no comments for GästeReg in the schema.
    /// </summary>
    public partial class GästeRegSingle : Microsoft.OData.Client.DataServiceQuerySingle<GästeReg>
    {
        /// <summary>
        /// Initializes a new GästeRegSingle class.
        /// </summary>
        /// <param name="context">Context that the query is in.</param>
        /// <param name="path">Path for the query.</param>
        public GästeRegSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) 
        {
        }
        /// <summary>
        /// Initializes a new GästeRegSingle class.
        /// </summary>
        /// <param name="context">Context that the query is in.</param>
        /// <param name="path">Path for the query.</param>
        /// <param name="isComposable">Specifies whether the new query is composable.</param>
        public GästeRegSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) 
        {
        }
        /// <summary>
        /// Initializes a new GästeRegSingle class.
        /// </summary>
        /// <param name="query">Query with which to initialize this new query</param>
        public GästeRegSingle(Microsoft.OData.Client.DataServiceQuerySingle<GästeReg> query) : 
                base(query)
        {
        }
        /// <summary>
        /// There are no comments for Mandant in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual MandantenSingle Mandant
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Mandant == null))
                {
                    this._Mandant = new MandantenSingle(this.Context, this.GetPath("Mandant"));
                }
                return this._Mandant;
            }
        }
        /// <summary>
        /// There are no comments for Mandant in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private MandantenSingle _Mandant;
    }
    /// <summary>
    /// There are no comments for GästeReg in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("Id")]
    public partial class GästeReg : Microsoft.OData.Client.BaseEntityType
    {
        /// <summary>
        /// Create a new GästeReg object.
        /// </summary>
        /// <param name="ID">Initial value of Id.</param>
        /// <param name="data">Initial value of Data.</param>
        /// <param name="mandant">Initial value of Mandant.</param>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static GästeReg CreateGästeReg(int ID, string data, Mandanten mandant)
        {
            GästeReg gästeReg = new GästeReg();
            gästeReg.Id = ID;
            gästeReg.Data = data;
            if ((mandant == null))
            {
                throw new System.ArgumentNullException("mandant");
            }
            gästeReg.Mandant = mandant;
            return gästeReg;
        }
        /// <summary>
        /// There are no comments for Property Id in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="Id is required.")]
        public virtual int Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                this._Id = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _Id;
        /// <summary>
        /// There are no comments for Property MandantID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> MandantID
        {
            get
            {
                return this._MandantID;
            }
            set
            {
                this._MandantID = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _MandantID;
        /// <summary>
        /// There are no comments for Property Date in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.DateTimeOffset> Date
        {
            get
            {
                return this._Date;
            }
            set
            {
                this._Date = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.DateTimeOffset> _Date;
        /// <summary>
        /// There are no comments for Property Data in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="Data is required.")]
        public virtual string Data
        {
            get
            {
                return this._Data;
            }
            set
            {
                this._Data = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Data;
        /// <summary>
        /// There are no comments for Property TechDaten in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;
        /// <summary>
        /// There are no comments for Mandant in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="Mandant is required.")]
        public virtual Mandanten Mandant
        {
            get
            {
                return this._Mandant;
            }
            set
            {
                this._Mandant = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Mandanten _Mandant;
    }
}
