namespace Raldero.connect.core.Clients {
    /// <summary>
    /// There are no comments for MitgliedschaftenHistorie in the schema.
    /// </summary>
    /// <KeyProperties>
    /// ID
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class MitgliedschaftenHistorie : Microsoft.OData.Client.BaseEntityType {
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _MitgliedschaftID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.DateTimeOffset> _Datum;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Eintrag;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Details;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Mitgliedschaften _Mitgliedschaft;
        
        /// <summary>
        /// Create a new MitgliedschaftenHistorie object.
        /// </summary>
        /// <param name="ID">Initial value of the ID property.</param>
        /// <param name="eintrag">Initial value of the Eintrag property.</param>
        /// <param name="mitgliedschaft">Initial value of the Mitgliedschaft property.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static MitgliedschaftenHistorie CreateMitgliedschaftenHistorie(int ID, string eintrag, Mitgliedschaften mitgliedschaft) {
            MitgliedschaftenHistorie mitgliedschaftenHistorie = new MitgliedschaftenHistorie();
            mitgliedschaftenHistorie.ID = ID;
            mitgliedschaftenHistorie.Eintrag = eintrag;
            if ((mitgliedschaft == null)) {
                throw new System.ArgumentNullException("mitgliedschaft");
            }
            mitgliedschaftenHistorie.Mitgliedschaft = mitgliedschaft;
            return mitgliedschaftenHistorie;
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
        /// There are no comments for Property MitgliedschaftID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> MitgliedschaftID {
            get {
                return this._MitgliedschaftID;
            }
            set {
                this._MitgliedschaftID = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Datum in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.DateTimeOffset> Datum {
            get {
                return this._Datum;
            }
            set {
                this._Datum = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Eintrag in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Eintrag is required.")]
        public virtual string Eintrag {
            get {
                return this._Eintrag;
            }
            set {
                this._Eintrag = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Details in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Details {
            get {
                return this._Details;
            }
            set {
                this._Details = value;
            }
        }
        /// <summary>
        /// There are no comments for Property TechDaten in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual TechDatenType TechDaten {
            get {
                return this._TechDaten;
            }
            set {
                this._TechDaten = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Mitgliedschaft in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Mitgliedschaft is required.")]
        public virtual Mitgliedschaften Mitgliedschaft {
            get {
                return this._Mitgliedschaft;
            }
            set {
                this._Mitgliedschaft = value;
            }
        }
    }
}
