namespace Raldero.connect.core.Clients
{
    /// <summary>
    /// Class representing an entity or entity-collection, with single-valued navigation properties
    /// </summary>
    public class AuftraegeLehrmittelSingle : Microsoft.OData.Client.DataServiceQuerySingle<AuftraegeLehrmittel>
    {
        /// <summary>
        /// Initialize a new AuftraegeLehrmittelSingle object.
        /// </summary>
        public AuftraegeLehrmittelSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        
        /// <summary>
        /// Initialize a new AuftraegeLehrmittelSingle object.
        /// </summary>
        public AuftraegeLehrmittelSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        
        /// <summary>
        /// Initialize a new AuftraegeLehrmittelSingle object.
        /// </summary>
        public AuftraegeLehrmittelSingle(Microsoft.OData.Client.DataServiceQuerySingle<AuftraegeLehrmittel> query) : 
                base(query)
        {
        }
        
        /// <summary>
        /// There are no comments for Priletra.emaw.DataService.AuftraegeLehrmittel.Auftrag in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual AuftraegeSingle Auftrag
        {
                        get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Auftrag == null))
                {
                    this._Auftrag = new AuftraegeSingle(this.Context, GetPath("Auftrag"));
                }
                return this._Auftrag;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AuftraegeSingle _Auftrag;
        /// <summary>
        /// There are no comments for Priletra.emaw.DataService.AuftraegeLehrmittel.Lehrmittel in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual LehrmittelSingle Lehrmittel
        {
                        get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Lehrmittel == null))
                {
                    this._Lehrmittel = new LehrmittelSingle(this.Context, GetPath("Lehrmittel"));
                }
                return this._Lehrmittel;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private LehrmittelSingle _Lehrmittel;
    }
}
