namespace Raldero.connect.core.Clients {
    /// <summary>
    /// There are no comments for ObjectsSingle in the schema.
    /// </summary>
    public class ObjectsSingle : Microsoft.OData.Client.DataServiceQuerySingle<Objects> {
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<AccessRights> _AccessRights;
        
        /// <summary>
        /// Initialize a new ObjectsSingle object.
        /// </summary>
        public ObjectsSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }
        
        /// <summary>
        /// Initialize a new ObjectsSingle object.
        /// </summary>
        public ObjectsSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }
        
        /// <summary>
        /// Initialize a new ObjectsSingle object.
        /// </summary>
        public ObjectsSingle(Microsoft.OData.Client.DataServiceQuerySingle<Objects> query) : 
                base(query) {
        }
        
        /// <summary>
        /// There are no comments for AccessRights in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<AccessRights> AccessRights {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._AccessRights == null)) {
                    this._AccessRights = this.Context.CreateQuery<AccessRights>(this.GetPath("AccessRights"));
                }
                return this._AccessRights;
            }
        }
    }
}
