namespace Raldero.connect.core.Clients {
    [Microsoft.OData.Client.Key("ID")]
    public class Telefonjournal : Microsoft.OData.Client.BaseEntityType {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ZeitraumType _Zeitraum;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _TnInternNr;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _TnExternNr;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _TnInternName;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _TnExternName;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Leitungsstatus;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _Eingang;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _Ausgang;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _Gelesen;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _KontaktID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _PersonID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _MandantID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private FirmenBase _Kontakt;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Mandanten _Mandant;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private PersonenBase _Person;
        
        /// <summary>
        /// Create a new Telefonjournal object.
        /// </summary>
        /// <param name="ID">Initial value of the ID property.</param>
        /// <param name="tnInternNr">Initial value of the TnInternNr property.</param>
        /// <param name="tnExternNr">Initial value of the TnExternNr property.</param>
        /// <param name="tnInternName">Initial value of the TnInternName property.</param>
        /// <param name="tnExternName">Initial value of the TnExternName property.</param>
        /// <param name="mandant">Initial value of the Mandant property.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Telefonjournal CreateTelefonjournal(int ID, string tnInternNr, string tnExternNr, string tnInternName, string tnExternName, Mandanten mandant) {
            Telefonjournal telefonjournal = new Telefonjournal();
            telefonjournal.ID = ID;
            telefonjournal.TnInternNr = tnInternNr;
            telefonjournal.TnExternNr = tnExternNr;
            telefonjournal.TnInternName = tnInternName;
            telefonjournal.TnExternName = tnExternName;
            if ((mandant == null)) {
                throw new System.ArgumentNullException("mandant");
            }
            telefonjournal.Mandant = mandant;
            return telefonjournal;
        }
        
        /// <summary>
        /// There are no comments for ID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="ID is required.")]
        public virtual int ID {
            get {
                return this._ID;
            }
            set {
                this._ID = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Zeitraum in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual ZeitraumType Zeitraum {
            get {
                return this._Zeitraum;
            }
            set {
                this._Zeitraum = value;
            }
        }
        
        /// <summary>
        /// There are no comments for TnInternNr in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="TnInternNr is required.")]
        public virtual string TnInternNr {
            get {
                return this._TnInternNr;
            }
            set {
                this._TnInternNr = value;
            }
        }
        
        /// <summary>
        /// There are no comments for TnExternNr in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="TnExternNr is required.")]
        public virtual string TnExternNr {
            get {
                return this._TnExternNr;
            }
            set {
                this._TnExternNr = value;
            }
        }
        
        /// <summary>
        /// There are no comments for TnInternName in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="TnInternName is required.")]
        public virtual string TnInternName {
            get {
                return this._TnInternName;
            }
            set {
                this._TnInternName = value;
            }
        }
        
        /// <summary>
        /// There are no comments for TnExternName in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="TnExternName is required.")]
        public virtual string TnExternName {
            get {
                return this._TnExternName;
            }
            set {
                this._TnExternName = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Leitungsstatus in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Leitungsstatus {
            get {
                return this._Leitungsstatus;
            }
            set {
                this._Leitungsstatus = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Eingang in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> Eingang {
            get {
                return this._Eingang;
            }
            set {
                this._Eingang = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Ausgang in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> Ausgang {
            get {
                return this._Ausgang;
            }
            set {
                this._Ausgang = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Gelesen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> Gelesen {
            get {
                return this._Gelesen;
            }
            set {
                this._Gelesen = value;
            }
        }
        
        /// <summary>
        /// There are no comments for KontaktID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> KontaktID {
            get {
                return this._KontaktID;
            }
            set {
                this._KontaktID = value;
            }
        }
        
        /// <summary>
        /// There are no comments for PersonID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> PersonID {
            get {
                return this._PersonID;
            }
            set {
                this._PersonID = value;
            }
        }
        
        /// <summary>
        /// There are no comments for MandantID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> MandantID {
            get {
                return this._MandantID;
            }
            set {
                this._MandantID = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Kontakt in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual FirmenBase Kontakt {
            get {
                return this._Kontakt;
            }
            set {
                this._Kontakt = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Mandant in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="Mandant is required.")]
        public virtual Mandanten Mandant {
            get {
                return this._Mandant;
            }
            set {
                this._Mandant = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Person in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual PersonenBase Person {
            get {
                return this._Person;
            }
            set {
                this._Person = value;
            }
        }
    }
}
