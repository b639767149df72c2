namespace Raldero.connect.core.Clients
{
    #pragma warning disable 1591

    /// <summary>
    /// The result of a query for a single Tabelle rechnungspositionen
    /// </summary>
    public class RechnungspositionenSingle : Microsoft.OData.Client.DataServiceQuerySingle<Raldero.connect.core.Clients.Rechnungspositionen>
    {
        /// <summary>
        /// Initialize a new RechnungspositionenSingle object.
        /// </summary>
        public RechnungspositionenSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        /// <summary>
        /// Initialize a new RechnungspositionenSingle object.
        /// </summary>
        public RechnungspositionenSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        /// <summary>
        /// Initialize a new RechnungspositionenSingle object.
        /// </summary>
        public RechnungspositionenSingle(Microsoft.OData.Client.DataServiceQuerySingle<Rechnungspositionen> query) : 
                base(query)
        {
        }

        #region Relationships

        /// <summary>
        /// Get the value of the InternQRT navigation property for this entity.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.PriletraRechnungenTn> InternQRT
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._InternQRT == null))
                {
                    this._InternQRT = this.Context.CreateQuery<Raldero.connect.core.Clients.PriletraRechnungenTn>(GetPath("InternQRT"));
                }
                return this._InternQRT;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.PriletraRechnungenTn> _InternQRT;

        /// <summary>
        /// Get the value of the Produkt navigation property for this entity.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Raldero.connect.core.Clients.ProdukteSingle Produkt
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Produkt == null))
                {
                    this._Produkt = new Raldero.connect.core.Clients.ProdukteSingle(this.Context, GetPath("Produkt"));
                }
                return this._Produkt;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Raldero.connect.core.Clients.ProdukteSingle _Produkt;

        /// <summary>
        /// Get the value of the Rechnung navigation property for this entity.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Raldero.connect.core.Clients.RechnungenSingle Rechnung
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Rechnung == null))
                {
                    this._Rechnung = new Raldero.connect.core.Clients.RechnungenSingle(this.Context, GetPath("Rechnung"));
                }
                return this._Rechnung;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Raldero.connect.core.Clients.RechnungenSingle _Rechnung;

        /// <summary>
        /// Get the value of the Steuerart navigation property for this entity.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Raldero.connect.core.Clients.SteuerartenSingle Steuerart
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Steuerart == null))
                {
                    this._Steuerart = new Raldero.connect.core.Clients.SteuerartenSingle(this.Context, GetPath("Steuerart"));
                }
                return this._Steuerart;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Raldero.connect.core.Clients.SteuerartenSingle _Steuerart;

        #endregion
    }
}
