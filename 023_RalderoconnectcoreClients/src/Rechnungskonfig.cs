namespace Raldero.connect.core.Clients
{
    #pragma warning disable 1591

    /// <summary>
    /// The result of a query for a single Tabelle rechnungskonfig
    /// </summary>
    public class RechnungskonfigSingle : Microsoft.OData.Client.DataServiceQuerySingle<Raldero.connect.core.Clients.Rechnungskonfig>
    {
        /// <summary>
        /// Initialize a new RechnungskonfigSingle object.
        /// </summary>
        public RechnungskonfigSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        /// <summary>
        /// Initialize a new RechnungskonfigSingle object.
        /// </summary>
        public RechnungskonfigSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        /// <summary>
        /// Initialize a new RechnungskonfigSingle object.
        /// </summary>
        public RechnungskonfigSingle(Microsoft.OData.Client.DataServiceQuerySingle<Rechnungskonfig> query) : 
                base(query)
        {
        }

        #region Relationships

        /// <summary>
        /// Get the value of the Mandant navigation property for this entity.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Raldero.connect.core.Clients.MandantenSingle Mandant
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Mandant == null))
                {
                    this._Mandant = new Raldero.connect.core.Clients.MandantenSingle(this.Context, GetPath("Mandant"));
                }
                return this._Mandant;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Raldero.connect.core.Clients.MandantenSingle _Mandant;

        #endregion
    }
    ///  <summary>
    ///  Tabelle rechnungskonfig
    ///  </summary>
    [Microsoft.OData.Client.Key("ID")]
    public class Rechnungskonfig : Microsoft.OData.Client.BaseEntityType
    {
        /// <summary>
        /// Create a new Rechnungskonfig object.
        /// </summary>
        /// <param name="iD">Initial value of ID.</param>
        /// <param name="mandant">Initial value of Mandant.</param>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Rechnungskonfig CreateRechnungskonfig(int iD, Raldero.connect.core.Clients.Mandanten mandant)
        {
            Raldero.connect.core.Clients.Rechnungskonfig rechnungskonfig = new Raldero.connect.core.Clients.Rechnungskonfig();
            rechnungskonfig.ID = iD;
            if ((mandant == null))
            {
                throw new System.ArgumentNullException("mandant");
            }
            rechnungskonfig.Mandant = mandant;
            return rechnungskonfig;
        }
        #region Properties

        /// <summary>
        /// There are no comments for Property ID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        private int _ID;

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
        private System.Nullable<int> _MandantID;

        /// <summary>
        /// There are no comments for Property Rechnungsart in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Rechnungsart
        {
            get
            {
                return this._Rechnungsart;
            }
            set
            {
                this._Rechnungsart = value;
            }
        }
        private System.Nullable<int> _Rechnungsart;

        /// <summary>
        /// There are no comments for Property KonfigArt in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> KonfigArt
        {
            get
            {
                return this._KonfigArt;
            }
            set
            {
                this._KonfigArt = value;
            }
        }
        private System.Nullable<int> _KonfigArt;

        /// <summary>
        /// There are no comments for Property Wert in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Wert
        {
            get
            {
                return this._Wert;
            }
            set
            {
                this._Wert = value;
            }
        }
        private string _Wert;

        /// <summary>
        /// There are no comments for Property TechDaten in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Raldero.connect.core.Clients.TechDatenType TechDaten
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
        private Raldero.connect.core.Clients.TechDatenType _TechDaten;

        /// <summary>
        /// There are no comments for Mandant in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Mandant is required.")]
        public virtual Raldero.connect.core.Clients.Mandanten Mandant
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
        private Raldero.connect.core.Clients.Mandanten _Mandant;

        #endregion
    }
}
