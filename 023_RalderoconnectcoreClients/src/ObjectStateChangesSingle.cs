namespace Raldero.connect.core.Clients {
    /// <summary>
    /// There are no comments for ObjectStateChangesSingle in the schema.
    /// </summary>
    public class ObjectStateChangesSingle : Microsoft.OData.Client.DataServiceQuerySingle<ObjectStateChanges> {
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private LostFoundObjectsSingle _LostFoundObjects;
        
        /// <summary>
        /// Initialize a new ObjectStateChangesSingle object.
        /// </summary>
        public ObjectStateChangesSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }
        
        /// <summary>
        /// Initialize a new ObjectStateChangesSingle object.
        /// </summary>
        public ObjectStateChangesSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }
        
        /// <summary>
        /// Initialize a new ObjectStateChangesSingle object.
        /// </summary>
        public ObjectStateChangesSingle(Microsoft.OData.Client.DataServiceQuerySingle<ObjectStateChanges> query) : 
                base(query) {
        }
        
        /// <summary>
        /// There are no comments for LostFoundObjects in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual LostFoundObjectsSingle LostFoundObjects {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._LostFoundObjects == null)) {
                    this._LostFoundObjects = new LostFoundObjectsSingle(this.Context, this.GetPath("LostFoundObjects"));
                }
                return this._LostFoundObjects;
            }
        }
    }
}
