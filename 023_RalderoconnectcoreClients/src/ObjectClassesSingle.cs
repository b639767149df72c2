namespace Raldero.connect.core.Clients {
    /// <summary>
    /// There are no comments for ObjectClassesSingle in the schema.
    /// </summary>
    public class ObjectClassesSingle : Microsoft.OData.Client.DataServiceQuerySingle<ObjectClasses> {
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<LostFoundObjects> _LostFoundObjects;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ObjectClassesSingle _ParentObjectClass;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<ObjectClasses> _ParentObjectClasses;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<ProducerObjectclassesReg> _ProducerObjectclassesReg;
        
        /// <summary>
        /// Initialize a new ObjectClassesSingle object.
        /// </summary>
        public ObjectClassesSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }
        
        /// <summary>
        /// Initialize a new ObjectClassesSingle object.
        /// </summary>
        public ObjectClassesSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }
        
        /// <summary>
        /// Initialize a new ObjectClassesSingle object.
        /// </summary>
        public ObjectClassesSingle(Microsoft.OData.Client.DataServiceQuerySingle<ObjectClasses> query) : 
                base(query) {
        }
        
        /// <summary>
        /// There are no comments for LostFoundObjects in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<LostFoundObjects> LostFoundObjects {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._LostFoundObjects == null)) {
                    this._LostFoundObjects = this.Context.CreateQuery<LostFoundObjects>(this.GetPath("LostFoundObjects"));
                }
                return this._LostFoundObjects;
            }
        }
        
        /// <summary>
        /// There are no comments for ParentObjectClass in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual ObjectClassesSingle ParentObjectClass {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._ParentObjectClass == null)) {
                    this._ParentObjectClass = new ObjectClassesSingle(this.Context, this.GetPath("ParentObjectClass"));
                }
                return this._ParentObjectClass;
            }
        }
        
        /// <summary>
        /// There are no comments for ParentObjectClasses in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<ObjectClasses> ParentObjectClasses {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._ParentObjectClasses == null)) {
                    this._ParentObjectClasses = this.Context.CreateQuery<ObjectClasses>(this.GetPath("ParentObjectClasses"));
                }
                return this._ParentObjectClasses;
            }
        }
        
        /// <summary>
        /// There are no comments for ProducerObjectclassesReg in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<ProducerObjectclassesReg> ProducerObjectclassesReg {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._ProducerObjectclassesReg == null)) {
                    this._ProducerObjectclassesReg = this.Context.CreateQuery<ProducerObjectclassesReg>(this.GetPath("ProducerObjectclassesReg"));
                }
                return this._ProducerObjectclassesReg;
            }
        }
    }
}
