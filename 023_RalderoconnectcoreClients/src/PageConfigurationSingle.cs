namespace Raldero.connect.core.Clients {
    /// <summary>
    /// There are no comments for PageConfigurationSingle in the schema.
    /// </summary>
    public class PageConfigurationSingle : Microsoft.OData.Client.DataServiceQuerySingle<PageConfiguration> {
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private MandantenSingle _Mandant;
        
        /// <summary>
        /// Initialize a new PageConfigurationSingle object.
        /// </summary>
        public PageConfigurationSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }
        
        /// <summary>
        /// Initialize a new PageConfigurationSingle object.
        /// </summary>
        public PageConfigurationSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }
        
        /// <summary>
        /// Initialize a new PageConfigurationSingle object.
        /// </summary>
        public PageConfigurationSingle(Microsoft.OData.Client.DataServiceQuerySingle<PageConfiguration> query) : 
                base(query) {
        }
        
        /// <summary>
        /// There are no comments for Mandant in the schema.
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
    }
}
