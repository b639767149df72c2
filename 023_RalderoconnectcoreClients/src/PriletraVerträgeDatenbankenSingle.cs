namespace Raldero.connect.core.Clients
{
    /// <summary>
    /// There are no comments for Priletra.connect.core.PriletraVerträgeDatenbankenSingle in the schema.
    /// </summary>
    public class PriletraVerträgeDatenbankenSingle : Microsoft.OData.Client.DataServiceQuerySingle<Raldero.connect.core.Clients.PriletraVerträgeDatenbanken>
    {
        /// <summary>
        /// Initialize a new PriletraVerträgeDatenbankenSingle object.
        /// </summary>
        public PriletraVerträgeDatenbankenSingle(Microsoft.OData.Client.DataServiceContext context, string path)
            : base(context, path)
        {
        }

        /// <summary>
        /// Initialize a new PriletraVerträgeDatenbankenSingle object.
        /// </summary>
        public PriletraVerträgeDatenbankenSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable)
        {
        }

        /// <summary>
        /// Initialize a new PriletraVerträgeDatenbankenSingle object.
        /// </summary>
        public PriletraVerträgeDatenbankenSingle(Microsoft.OData.Client.DataServiceQuerySingle<Raldero.connect.core.Clients.PriletraVerträgeDatenbanken> query)
            : base(query)
        {
        }

        /// <summary>
        /// There are no comments for AktivierungsnummernDbReg in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.PriletraAktivierungsnummernDbReg> AktivierungsnummernDbReg
        {
            get
            {
                if (!this.IsComposable)
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._AktivierungsnummernDbReg == null))
                {
                    this._AktivierungsnummernDbReg = this.Context.CreateQuery<Raldero.connect.core.Clients.PriletraAktivierungsnummernDbReg>(this.GetPath("AktivierungsnummernDbReg"));
                }
                return this._AktivierungsnummernDbReg;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.PriletraAktivierungsnummernDbReg> _AktivierungsnummernDbReg;

        /// <summary>
        /// There are no comments for PriletraRechnungenTn in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.PriletraRechnungenTn> PriletraRechnungenTn
        {
            get
            {
                if (!this.IsComposable)
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._PriletraRechnungenTn == null))
                {
                    this._PriletraRechnungenTn = this.Context.CreateQuery<Raldero.connect.core.Clients.PriletraRechnungenTn>(this.GetPath("PriletraRechnungenTn"));
                }
                return this._PriletraRechnungenTn;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.PriletraRechnungenTn> _PriletraRechnungenTn;

        /// <summary>
        /// There are no comments for PriletraTnStatistik in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.PriletraTnStatistik> PriletraTnStatistik
        {
            get
            {
                if (!this.IsComposable)
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._PriletraTnStatistik == null))
                {
                    this._PriletraTnStatistik = this.Context.CreateQuery<Raldero.connect.core.Clients.PriletraTnStatistik>(this.GetPath("PriletraTnStatistik"));
                }
                return this._PriletraTnStatistik;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.PriletraTnStatistik> _PriletraTnStatistik;

        /// <summary>
        /// There are no comments for PriletraVerträgeBedingungen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.PriletraVerträgeBedingungen> PriletraVerträgeBedingungen
        {
            get
            {
                if (!this.IsComposable)
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._PriletraVerträgeBedingungen == null))
                {
                    this._PriletraVerträgeBedingungen = this.Context.CreateQuery<Raldero.connect.core.Clients.PriletraVerträgeBedingungen>(this.GetPath("PriletraVerträgeBedingungen"));
                }
                return this._PriletraVerträgeBedingungen;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.PriletraVerträgeBedingungen> _PriletraVerträgeBedingungen;

        /// <summary>
        /// There are no comments for Vertrag in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Raldero.connect.core.Clients.VerträgeSingle Vertrag
        {
            get
            {
                if (!this.IsComposable)
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Vertrag == null))
                {
                    this._Vertrag = new Raldero.connect.core.Clients.VerträgeSingle(this.Context, this.GetPath("Vertrag"));
                }
                return this._Vertrag;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Raldero.connect.core.Clients.VerträgeSingle _Vertrag;

        /// <summary>
        /// There are no comments for Vorgänge in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.Vorgänge> Vorgänge
        {
            get
            {
                if (!this.IsComposable)
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Vorgänge == null))
                {
                    this._Vorgänge = this.Context.CreateQuery<Raldero.connect.core.Clients.Vorgänge>(this.GetPath("Vorgänge"));
                }
                return this._Vorgänge;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.Vorgänge> _Vorgänge;
    }
}
