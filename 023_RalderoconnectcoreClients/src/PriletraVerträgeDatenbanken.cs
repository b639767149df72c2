namespace Raldero.connect.core.Clients {
    /// <summary>
    /// There are no comments for PriletraVerträgeDatenbanken in the schema.
    /// </summary>
    /// <KeyProperties>
    /// ID
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class PriletraVerträgeDatenbanken : Microsoft.OData.Client.BaseEntityType {
        /// <summary>
        /// Create a new PriletraVerträgeDatenbanken object.
        /// </summary>
        /// <param name="ID">Initial value of ID.</param>
        /// <param name="bezeichnung">Initial value of Bezeichnung.</param>
        /// <param name="techDaten">Initial value of TechDaten.</param>
        /// <param name="vertrag">Initial value of Vertrag.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static PriletraVerträgeDatenbanken CreatePriletraVerträgeDatenbanken(int ID, string bezeichnung, TechDatenType techDaten, Verträge vertrag) {
            PriletraVerträgeDatenbanken priletraVerträgeDatenbanken = new PriletraVerträgeDatenbanken();
            priletraVerträgeDatenbanken.ID = ID;
            priletraVerträgeDatenbanken.Bezeichnung = bezeichnung;
            if ((techDaten == null)) {
                throw new System.ArgumentNullException("techDaten");
            }
            priletraVerträgeDatenbanken.TechDaten = techDaten;
            if ((vertrag == null)) {
                throw new System.ArgumentNullException("vertrag");
            }
            priletraVerträgeDatenbanken.Vertrag = vertrag;
            return priletraVerträgeDatenbanken;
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
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;
        
        /// <summary>
        /// There are no comments for Property VertragsNr in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> VertragsNr {
            get {
                return this._VertragsNr;
            }
            set {
                this._VertragsNr = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _VertragsNr;
        
        /// <summary>
        /// There are no comments for Property Bezeichnung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Bezeichnung is required.")]
        public virtual string Bezeichnung {
            get {
                return this._Bezeichnung;
            }
            set {
                this._Bezeichnung = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Bezeichnung;
        
        /// <summary>
        /// There are no comments for Property DbName in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string DbName {
            get {
                return this._DbName;
            }
            set {
                this._DbName = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _DbName;
        
        /// <summary>
        /// There are no comments for Property Server in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Server {
            get {
                return this._Server;
            }
            set {
                this._Server = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Server;
        
        /// <summary>
        /// There are no comments for Property ConnectionString in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string ConnectionString {
            get {
                return this._ConnectionString;
            }
            set {
                this._ConnectionString = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _ConnectionString;
        
        /// <summary>
        /// There are no comments for Property Benutzername in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Benutzername {
            get {
                return this._Benutzername;
            }
            set {
                this._Benutzername = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Benutzername;
        
        /// <summary>
        /// There are no comments for Property Passwort in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Passwort {
            get {
                return this._Passwort;
            }
            set {
                this._Passwort = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Passwort;
        
        /// <summary>
        /// There are no comments for Property AdminBenutzername in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string AdminBenutzername {
            get {
                return this._AdminBenutzername;
            }
            set {
                this._AdminBenutzername = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _AdminBenutzername;
        
        /// <summary>
        /// There are no comments for Property AdminPasswort in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string AdminPasswort {
            get {
                return this._AdminPasswort;
            }
            set {
                this._AdminPasswort = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _AdminPasswort;
        
        /// <summary>
        /// There are no comments for Property SupportBenutzername in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string SupportBenutzername {
            get {
                return this._SupportBenutzername;
            }
            set {
                this._SupportBenutzername = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _SupportBenutzername;
        
        /// <summary>
        /// There are no comments for Property SupportPasswort in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string SupportPasswort {
            get {
                return this._SupportPasswort;
            }
            set {
                this._SupportPasswort = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _SupportPasswort;
        
        /// <summary>
        /// There are no comments for Property IstQL5 in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> IstQL5 {
            get {
                return this._IstQL5;
            }
            set {
                this._IstQL5 = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _IstQL5;
        
        /// <summary>
        /// There are no comments for Property IstQL6 in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> IstQL6 {
            get {
                return this._IstQL6;
            }
            set {
                this._IstQL6 = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _IstQL6;
        
        /// <summary>
        /// There are no comments for Property Bemerkungen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Bemerkungen {
            get {
                return this._Bemerkungen;
            }
            set {
                this._Bemerkungen = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Bemerkungen;
        
        /// <summary>
        /// There are no comments for Property Timeout in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Timeout {
            get {
                return this._Timeout;
            }
            set {
                this._Timeout = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Timeout;
        
        /// <summary>
        /// There are no comments for Property UseConnectionPooling in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> UseConnectionPooling {
            get {
                return this._UseConnectionPooling;
            }
            set {
                this._UseConnectionPooling = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _UseConnectionPooling;
        
        /// <summary>
        /// There are no comments for Property TechDaten in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="TechDaten is required.")]
        public virtual TechDatenType TechDaten {
            get {
                return this._TechDaten;
            }
            set {
                this._TechDaten = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;
        
        /// <summary>
        /// There are no comments for Property VertragVersion in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> VertragVersion {
            get {
                return this._VertragVersion;
            }
            set {
                this._VertragVersion = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _VertragVersion;
        
        /// <summary>
        /// There are no comments for Property Status in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Status {
            get {
                return this._Status;
            }
            set {
                this._Status = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Status;
        
        /// <summary>
        /// There are no comments for Property Einrichtungszustand in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Einrichtungszustand {
            get {
                return this._Einrichtungszustand;
            }
            set {
                this._Einrichtungszustand = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Einrichtungszustand;
        
        /// <summary>
        /// There are no comments for Property AdminArt in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> AdminArt {
            get {
                return this._AdminArt;
            }
            set {
                this._AdminArt = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _AdminArt;
        
        /// <summary>
        /// There are no comments for Property Eigenschaften in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Eigenschaften {
            get {
                return this._Eigenschaften;
            }
            set {
                this._Eigenschaften = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Eigenschaften;
        
        /// <summary>
        /// There are no comments for PriletraVerträgeDatenbanken.AktivierungsnummernDbReg in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<PriletraAktivierungsnummernDbReg> AktivierungsnummernDbReg {
            get {
                return this._AktivierungsnummernDbReg;
            }
            set {
                this._AktivierungsnummernDbReg = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<PriletraAktivierungsnummernDbReg> _AktivierungsnummernDbReg = new System.Collections.ObjectModel.Collection<PriletraAktivierungsnummernDbReg>();
        
        /// <summary>
        /// There are no comments for PriletraVerträgeDatenbanken.PriletraRechnungenTN in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<PriletraRechnungenTn> PriletraRechnungenTn {
            get {
                return this._PriletraRechnungenTn;
            }
            set {
                this._PriletraRechnungenTn = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<PriletraRechnungenTn> _PriletraRechnungenTn = new System.Collections.ObjectModel.Collection<PriletraRechnungenTn>();
        
        /// <summary>
        /// There are no comments for PriletraVerträgeDatenbanken.PriletraTnStatistik in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<PriletraTnStatistik> PriletraTnStatistik {
            get {
                return this._PriletraTnStatistik;
            }
            set {
                this._PriletraTnStatistik = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<PriletraTnStatistik> _PriletraTnStatistik = new System.Collections.ObjectModel.Collection<PriletraTnStatistik>();
        
        /// <summary>
        /// There are no comments for PriletraVerträgeDatenbanken.PriletraVerträgeBedingungen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<PriletraVerträgeBedingungen> PriletraVerträgeBedingungen {
            get {
                return this._PriletraVerträgeBedingungen;
            }
            set {
                this._PriletraVerträgeBedingungen = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<PriletraVerträgeBedingungen> _PriletraVerträgeBedingungen = new System.Collections.ObjectModel.Collection<PriletraVerträgeBedingungen>();
        
        /// <summary>
        /// There are no comments for Property Vertrag in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Vertrag is required.")]
        public virtual Verträge Vertrag {
            get {
                return this._Vertrag;
            }
            set {
                this._Vertrag = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Verträge _Vertrag;
        
        /// <summary>
        /// There are no comments for PriletraVerträgeDatenbanken.Vorgänge in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Vorgänge> Vorgänge {
            get {
                return this._Vorgänge;
            }
            set {
                this._Vorgänge = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<Vorgänge> _Vorgänge = new System.Collections.ObjectModel.Collection<Vorgänge>();
    }
}
