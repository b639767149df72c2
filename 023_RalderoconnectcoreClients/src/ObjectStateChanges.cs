namespace Raldero.connect.core.Clients {
    /// <summary>
    /// There are no comments for DataServices.LF.Objects.ObjectStateChanges in the schema.
    /// </summary>
    /// <KeyProperties>
    /// ID
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class ObjectStateChanges : Microsoft.OData.Client.BaseEntityType {
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.DateTimeOffset> _CreationDate;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Message;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _ObjectId;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _State;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Username;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private LostFoundObjects _LostFoundObjects;
        
        /// <summary>
        /// Create a new ObjectStateChanges object.
        /// </summary>
        /// <param name="ID">Initial value of the ID property.</param>
        /// <param name="lostFoundObjects">Initial value of the LostFoundObjects property.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static ObjectStateChanges CreateObjectStateChanges(int ID, LostFoundObjects lostFoundObjects) {
            ObjectStateChanges objectStateChanges = new ObjectStateChanges();
            objectStateChanges.ID = ID;
            if ((lostFoundObjects == null)) {
                throw new System.ArgumentNullException("lostFoundObjects");
            }
            objectStateChanges.LostFoundObjects = lostFoundObjects;
            return objectStateChanges;
        }
        /// <summary>
        /// There are no comments for Property CreationDate in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.DateTimeOffset> CreationDate {
            get {
                return this._CreationDate;
            }
            set {
                this._CreationDate = value;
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
        /// There are no comments for Property Message in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Message {
            get {
                return this._Message;
            }
            set {
                this._Message = value;
            }
        }
        /// <summary>
        /// There are no comments for Property ObjectId in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> ObjectId {
            get {
                return this._ObjectId;
            }
            set {
                this._ObjectId = value;
            }
        }
        /// <summary>
        /// There are no comments for Property State in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> State {
            get {
                return this._State;
            }
            set {
                this._State = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Username in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Username {
            get {
                return this._Username;
            }
            set {
                this._Username = value;
            }
        }
        /// <summary>
        /// There are no comments for Property LostFoundObjects in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="LostFoundObjects is required.")]
        public virtual LostFoundObjects LostFoundObjects {
            get {
                return this._LostFoundObjects;
            }
            set {
                this._LostFoundObjects = value;
            }
        }
    }
}
