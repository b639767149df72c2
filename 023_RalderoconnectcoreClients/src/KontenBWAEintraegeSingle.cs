namespace Raldero.connect.core.Clients {
    public class KontenBWAEintraegeSingle : Microsoft.OData.Client.DataServiceQuerySingle<KontenBWAEintraege> {
        public KontenBWAEintraegeSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }
        
        public KontenBWAEintraegeSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }
        
        public KontenBWAEintraegeSingle(Microsoft.OData.Client.DataServiceQuerySingle<KontenBWAEintraege> query) : 
                base(query) {
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private KontenBWASingle _BWA;
        
        /// <summary>
        /// There are no comments for BWA in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual KontenBWASingle BWA {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._BWA == null)) {
                    this._BWA = new KontenBWASingle(this.Context, this.GetPath("BWA"));
                }
                return this._BWA;
            }
        }
    }
}
