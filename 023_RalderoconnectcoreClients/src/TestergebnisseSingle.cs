namespace Raldero.connect.core.Clients {
    /// <summary>
    /// There are no comments for connect.Client.Testergebnisse in the schema.
    /// </summary>
    public class TestergebnisseSingle : Microsoft.OData.Client.DataServiceQuerySingle<Testergebnisse> {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TeilnahmeverlaufSingle _Teilnahmeverlauf;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<EintraegeBase> _Dokumentationseinträge;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<EntryBaseCategoryLinks> _Categories;
        
        public TestergebnisseSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }
        
        public TestergebnisseSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }
        
        public TestergebnisseSingle(Microsoft.OData.Client.DataServiceQuerySingle<Testergebnisse> query) : 
                base(query) {
        }
        
        /// <summary>
        /// There are no comments for Teilnahmeverlauf in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual TeilnahmeverlaufSingle Teilnahmeverlauf {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Teilnahmeverlauf == null)) {
                    this._Teilnahmeverlauf = new TeilnahmeverlaufSingle(this.Context, this.GetPath("Teilnahmeverlauf"));
                }
                return this._Teilnahmeverlauf;
            }
        }
        
        /// <summary>
        /// There are no comments for Dokumentationseinträge in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<EintraegeBase> Dokumentationseinträge {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Dokumentationseinträge == null)) {
                    this._Dokumentationseinträge = this.Context.CreateQuery<EintraegeBase>(this.GetPath("Dokumentationseinträge"));
                }
                return this._Dokumentationseinträge;
            }
        }
        
        /// <summary>
        /// There are no comments for Categories in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<EntryBaseCategoryLinks> Categories {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Categories == null)) {
                    this._Categories = this.Context.CreateQuery<EntryBaseCategoryLinks>(this.GetPath("Categories"));
                }
                return this._Categories;
            }
        }
    }
}
