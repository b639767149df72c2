namespace Raldero.connect.core.Clients {
    [Microsoft.OData.Client.Key("ID")]
    public class Termine : Microsoft.OData.Client.BaseEntityType {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _TnName;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Kuerzel;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Betreff;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Inhalt;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ZeitraumType _Zeitraum;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _Erinnerung;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Farbe;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _Ganztagsereignis;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Intervall;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Einheiten;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.Guid> _WiederholungsID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private byte[] _Wiederholung;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.DateTimeOffset> _OriginalStartzeit;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Datenschluessel;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private byte[] _Eigenschaften;
        
        /// <summary>
        /// Create a new Termine object.
        /// </summary>
        /// <param name="ID">Initial value of the ID property.</param>
        /// <param name="zeitraum">Initial value of the Zeitraum property.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Termine CreateTermine(int ID, ZeitraumType zeitraum) {
            Termine termine = new Termine();
            termine.ID = ID;
            if ((zeitraum == null)) {
                throw new System.ArgumentNullException("zeitraum");
            }
            termine.Zeitraum = zeitraum;
            return termine;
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
        /// There are no comments for TnName in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string TnName {
            get {
                return this._TnName;
            }
            set {
                this._TnName = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Kuerzel in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Kuerzel {
            get {
                return this._Kuerzel;
            }
            set {
                this._Kuerzel = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Betreff in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Betreff {
            get {
                return this._Betreff;
            }
            set {
                this._Betreff = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Inhalt in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Inhalt {
            get {
                return this._Inhalt;
            }
            set {
                this._Inhalt = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Zeitraum in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="Zeitraum is required.")]
        public virtual ZeitraumType Zeitraum {
            get {
                return this._Zeitraum;
            }
            set {
                this._Zeitraum = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Erinnerung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> Erinnerung {
            get {
                return this._Erinnerung;
            }
            set {
                this._Erinnerung = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Farbe in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Farbe {
            get {
                return this._Farbe;
            }
            set {
                this._Farbe = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Ganztagsereignis in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> Ganztagsereignis {
            get {
                return this._Ganztagsereignis;
            }
            set {
                this._Ganztagsereignis = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Intervall in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Intervall {
            get {
                return this._Intervall;
            }
            set {
                this._Intervall = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Einheiten in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Einheiten {
            get {
                return this._Einheiten;
            }
            set {
                this._Einheiten = value;
            }
        }
        
        /// <summary>
        /// There are no comments for WiederholungsID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.Guid> WiederholungsID {
            get {
                return this._WiederholungsID;
            }
            set {
                this._WiederholungsID = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Wiederholung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual byte[] Wiederholung {
            get {
                return this._Wiederholung;
            }
            set {
                this._Wiederholung = value;
            }
        }
        
        /// <summary>
        /// There are no comments for OriginalStartzeit in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.DateTimeOffset> OriginalStartzeit {
            get {
                return this._OriginalStartzeit;
            }
            set {
                this._OriginalStartzeit = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Datenschluessel in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Datenschluessel {
            get {
                return this._Datenschluessel;
            }
            set {
                this._Datenschluessel = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Eigenschaften in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual byte[] Eigenschaften {
            get {
                return this._Eigenschaften;
            }
            set {
                this._Eigenschaften = value;
            }
        }
    }
}
