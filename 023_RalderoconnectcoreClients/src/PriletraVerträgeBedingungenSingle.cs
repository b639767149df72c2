namespace Raldero.connect.core.Clients
{
    /// <summary>
    /// There are no comments for Priletra.connect.core.PriletraVerträgeBedingungenSingle in the schema.
    /// </summary>
    public class PriletraVerträgeBedingungenSingle : Microsoft.OData.Client.DataServiceQuerySingle<Raldero.connect.core.Clients.PriletraVerträgeBedingungen>
    {
        /// <summary>
        /// Initialize a new PriletraVerträgeBedingungenSingle object.
        /// </summary>
        public PriletraVerträgeBedingungenSingle(Microsoft.OData.Client.DataServiceContext context, string path)
            : base(context, path)
        {
        }

        /// <summary>
        /// Initialize a new PriletraVerträgeBedingungenSingle object.
        /// </summary>
        public PriletraVerträgeBedingungenSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable)
        {
        }

        /// <summary>
        /// Initialize a new PriletraVerträgeBedingungenSingle object.
        /// </summary>
        public PriletraVerträgeBedingungenSingle(Microsoft.OData.Client.DataServiceQuerySingle<Raldero.connect.core.Clients.PriletraVerträgeBedingungen> query)
            : base(query)
        {
        }

        /// <summary>
        /// There are no comments for Datenbank in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Raldero.connect.core.Clients.PriletraVerträgeDatenbankenSingle Datenbank
        {
            get
            {
                if (!this.IsComposable)
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Datenbank == null))
                {
                    this._Datenbank = new Raldero.connect.core.Clients.PriletraVerträgeDatenbankenSingle(this.Context, this.GetPath("Datenbank"));
                }
                return this._Datenbank;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Raldero.connect.core.Clients.PriletraVerträgeDatenbankenSingle _Datenbank;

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
    }
}
