namespace Raldero.connect.core.Clients {
    /// <summary>
    /// There are no comments for AnwesenheitTnTexte in the schema.
    /// </summary>
    public partial class AnwesenheitTnTexteSingle : Microsoft.OData.Client.DataServiceQuerySingle<AnwesenheitTnTexte> {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AnwesenheitTnSingle _Tag;
        
        public AnwesenheitTnTexteSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }
        
        public AnwesenheitTnTexteSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }
        
        public AnwesenheitTnTexteSingle(Microsoft.OData.Client.DataServiceQuerySingle<AnwesenheitTnTexte> query) : 
                base(query) {
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual AnwesenheitTnSingle Tag {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Tag == null)) {
                    this._Tag = new AnwesenheitTnSingle(this.Context, this.GetPath("Tag"));
                }
                return this._Tag;
            }
        }
    }
}
