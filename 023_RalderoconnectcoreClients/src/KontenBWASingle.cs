namespace Raldero.connect.core.Clients {
    public class KontenBWASingle : Microsoft.OData.Client.DataServiceQuerySingle<KontenBWA> {
        public KontenBWASingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }
        
        public KontenBWASingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }
        
        public KontenBWASingle(Microsoft.OData.Client.DataServiceQuerySingle<KontenBWA> query) : 
                base(query) {
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<KontenBWAEintraege> _Eintraege;
        
        /// <summary>
        /// There are no comments for Eintraege in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<KontenBWAEintraege> Eintraege {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Eintraege == null)) {
                    this._Eintraege = this.Context.CreateQuery<KontenBWAEintraege>(this.GetPath("Eintraege"));
                }
                return this._Eintraege;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private WirtschaftsjahreSingle _Wirtschaftsjahre;
        
        /// <summary>
        /// There are no comments for Wirtschaftsjahre in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual WirtschaftsjahreSingle Wirtschaftsjahre {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Wirtschaftsjahre == null)) {
                    this._Wirtschaftsjahre = new WirtschaftsjahreSingle(this.Context, this.GetPath("Wirtschaftsjahre"));
                }
                return this._Wirtschaftsjahre;
            }
        }
    }
}
