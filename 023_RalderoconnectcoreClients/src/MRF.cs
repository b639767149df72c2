namespace Raldero.connect.core.Clients {
    /// <summary>
    /// There are no comments for DataServices.CM.Mitgliedschaften.Mitgliedschaft.MRF in the schema.
    /// </summary>
    public class MRF {
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _AANr;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Jahr;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _LfdNr;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Quelle;
        
        /// <summary>
        /// There are no comments for Property AANr in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> AANr {
            get {
                return this._AANr;
            }
            set {
                this._AANr = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Jahr in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Jahr {
            get {
                return this._Jahr;
            }
            set {
                this._Jahr = value;
            }
        }
        /// <summary>
        /// There are no comments for Property LfdNr in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> LfdNr {
            get {
                return this._LfdNr;
            }
            set {
                this._LfdNr = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Quelle in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Quelle {
            get {
                return this._Quelle;
            }
            set {
                this._Quelle = value;
            }
        }
    }
}
