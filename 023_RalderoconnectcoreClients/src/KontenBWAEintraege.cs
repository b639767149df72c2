namespace Raldero.connect.core.Clients {
    
    /// <summary>
    /// There are no comments for KontenBWAEintraege in the schema.
    /// </summary>
    /// <KeyProperties>
    /// ID
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class KontenBWAEintraege : Microsoft.OData.Client.BaseEntityType {
        /// <summary>
        /// Create a new KontenBWAEintraege object.
        /// </summary>
        /// <param name="ID">Initial value of ID.</param>
        /// <param name="bWA">Initial value of BWA.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static KontenBWAEintraege CreateKontenBWAEintraege(int ID, KontenBWA bWA) {
            KontenBWAEintraege kontenBWAEintraege = new KontenBWAEintraege();
            kontenBWAEintraege.ID = ID;
            if ((bWA == null)) {
                throw new System.ArgumentNullException("bWA");
            }
            kontenBWAEintraege.BWA = bWA;
            return kontenBWAEintraege;
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;
        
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
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _BWAID;
        
        /// <summary>
        /// There are no comments for Property BWAID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> BWAID {
            get {
                return this._BWAID;
            }
            set {
                this._BWAID = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _EintragNr;
        
        /// <summary>
        /// There are no comments for Property EintragNr in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> EintragNr {
            get {
                return this._EintragNr;
            }
            set {
                this._EintragNr = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Beschriftung;
        
        /// <summary>
        /// There are no comments for Property Beschriftung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Beschriftung {
            get {
                return this._Beschriftung;
            }
            set {
                this._Beschriftung = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _KontoVon;
        
        /// <summary>
        /// There are no comments for Property KontoVon in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> KontoVon {
            get {
                return this._KontoVon;
            }
            set {
                this._KontoVon = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _KontoBis;
        
        /// <summary>
        /// There are no comments for Property KontoBis in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> KontoBis {
            get {
                return this._KontoBis;
            }
            set {
                this._KontoBis = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _SH;
        
        /// <summary>
        /// There are no comments for Property SH in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string SH {
            get {
                return this._SH;
            }
            set {
                this._SH = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Funktion;
        
        /// <summary>
        /// There are no comments for Property Funktion in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Funktion {
            get {
                return this._Funktion;
            }
            set {
                this._Funktion = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _EintragVon;
        
        /// <summary>
        /// There are no comments for Property EintragVon in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> EintragVon {
            get {
                return this._EintragVon;
            }
            set {
                this._EintragVon = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _EintragBis;
        
        /// <summary>
        /// There are no comments for Property EintragBis in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> EintragBis {
            get {
                return this._EintragBis;
            }
            set {
                this._EintragBis = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;
        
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
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private KontenBWA _BWA;
        
        /// <summary>
        /// There are no comments for Property BWA in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="BWA is required.")]
        public virtual KontenBWA BWA {
            get {
                return this._BWA;
            }
            set {
                this._BWA = value;
            }
        }
    }
}
