namespace Raldero.connect.core.Clients {
    /// <summary>
    /// There are no comments for DataServices.PM.Objects.Objectnames.Objects in the schema.
    /// </summary>
    /// <KeyProperties>
    /// ID
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class Objects : Microsoft.OData.Client.BaseEntityType {
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Objecttype;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Objectname;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Displayname;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Description;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _IsStandard;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<AccessRights> _AccessRights = new System.Collections.ObjectModel.Collection<AccessRights>();
        
        /// <summary>
        /// Create a new Objects object.
        /// </summary>
        /// <param name="ID">Initial value of the ID property.</param>
        /// <param name="objectname">Initial value of the Objectname property.</param>
        /// <param name="displayname">Initial value of the Displayname property.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Objects CreateObjects(int ID, string objectname, string displayname) {
            Objects objects = new Objects();
            objects.ID = ID;
            objects.Objectname = objectname;
            objects.Displayname = displayname;
            return objects;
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
        /// There are no comments for Property Objecttype in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Objecttype {
            get {
                return this._Objecttype;
            }
            set {
                this._Objecttype = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Objectname in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Objectname is required.")]
        public virtual string Objectname {
            get {
                return this._Objectname;
            }
            set {
                this._Objectname = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Displayname in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Displayname is required.")]
        public virtual string Displayname {
            get {
                return this._Displayname;
            }
            set {
                this._Displayname = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Description in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Description {
            get {
                return this._Description;
            }
            set {
                this._Description = value;
            }
        }
        /// <summary>
        /// There are no comments for Property IsStandard in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> IsStandard {
            get {
                return this._IsStandard;
            }
            set {
                this._IsStandard = value;
            }
        }
        /// <summary>
        /// There are no comments for Property AccessRights in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<AccessRights> AccessRights {
            get {
                return this._AccessRights;
            }
            set {
                this._AccessRights = value;
            }
        }
    }
}
