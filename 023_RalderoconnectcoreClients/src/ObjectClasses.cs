namespace Raldero.connect.core.Clients {
    /// <summary>
    /// There are no comments for DataServices.LF.Objects.Objectclass.ObjectClasses in the schema.
    /// </summary>
    /// <KeyProperties>
    /// ID
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class ObjectClasses : Microsoft.OData.Client.BaseEntityType {
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _HasColor;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Name;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Nameen;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _ParentId;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<LostFoundObjects> _LostFoundObjects = new System.Collections.ObjectModel.Collection<LostFoundObjects>();
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ObjectClasses _ParentObjectClass;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<ObjectClasses> _ParentObjectClasses = new System.Collections.ObjectModel.Collection<ObjectClasses>();
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<ProducerObjectclassesReg> _ProducerObjectclassesReg = new System.Collections.ObjectModel.Collection<ProducerObjectclassesReg>();
        
        /// <summary>
        /// Create a new ObjectClasses object.
        /// </summary>
        /// <param name="ID">Initial value of the ID property.</param>
        /// <param name="name">Initial value of the Name property.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static ObjectClasses CreateObjectClasses(int ID, string name) {
            ObjectClasses objectClasses = new ObjectClasses();
            objectClasses.ID = ID;
            objectClasses.Name = name;
            return objectClasses;
        }
        /// <summary>
        /// There are no comments for Property HasColor in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> HasColor {
            get {
                return this._HasColor;
            }
            set {
                this._HasColor = value;
            }
        }
        /// <summary>
        /// There are no comments for Property ID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="ID is required.")]
        public virtual int ID {
            get {
                return this._ID;
            }
            set {
                this._ID = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Name in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Name is required.")]
        public virtual string Name {
            get {
                return this._Name;
            }
            set {
                this._Name = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Nameen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Nameen {
            get {
                return this._Nameen;
            }
            set {
                this._Nameen = value;
            }
        }
        /// <summary>
        /// There are no comments for Property ParentId in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> ParentId {
            get {
                return this._ParentId;
            }
            set {
                this._ParentId = value;
            }
        }
        /// <summary>
        /// There are no comments for Property LostFoundObjects in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<LostFoundObjects> LostFoundObjects {
            get {
                return this._LostFoundObjects;
            }
            set {
                this._LostFoundObjects = value;
            }
        }
        /// <summary>
        /// There are no comments for Property ParentObjectClass in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual ObjectClasses ParentObjectClass {
            get {
                return this._ParentObjectClass;
            }
            set {
                this._ParentObjectClass = value;
            }
        }
        /// <summary>
        /// There are no comments for Property ParentObjectClasses in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<ObjectClasses> ParentObjectClasses {
            get {
                return this._ParentObjectClasses;
            }
            set {
                this._ParentObjectClasses = value;
            }
        }
        /// <summary>
        /// There are no comments for Property ProducerObjectclassesReg in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<ProducerObjectclassesReg> ProducerObjectclassesReg {
            get {
                return this._ProducerObjectclassesReg;
            }
            set {
                this._ProducerObjectclassesReg = value;
            }
        }
    }
}
