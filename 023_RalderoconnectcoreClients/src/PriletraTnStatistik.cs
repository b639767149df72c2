namespace Raldero.connect.core.Clients
{
    /// <summary>
    /// There are no comments for Priletra.connect.core.PriletraTnStatistik in the schema.
    /// </summary>
    /// <KeyProperties>
    /// ID
    /// </KeyProperties>
    [Microsoft.OData.Client.Key("ID")]
    public class PriletraTnStatistik : Microsoft.OData.Client.BaseEntityType
    {
        /// <summary>
        /// Create a new PriletraTnStatistik object.
        /// </summary>
        /// <param name="ID">Initial value of ID.</param>
        /// <param name="datenbank">Initial value of Datenbank.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Raldero.connect.core.Clients.PriletraTnStatistik CreatePriletraTnStatistik(int ID, Raldero.connect.core.Clients.PriletraVerträgeDatenbanken datenbank)
        {
            Raldero.connect.core.Clients.PriletraTnStatistik priletraTnStatistik = new Raldero.connect.core.Clients.PriletraTnStatistik();
            priletraTnStatistik.ID = ID;
            if (datenbank == null)
            {
                throw new System.ArgumentNullException(nameof(datenbank));
            }
            priletraTnStatistik.Datenbank = datenbank;
            return priletraTnStatistik;
        }

        /// <summary>
        /// There are no comments for Property ID in the schema.
        /// </summary>
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="ID is required.")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual int ID
        {
            get
            {
                return this._ID;
            }
            set
            {
                this._ID = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;

        /// <summary>
        /// There are no comments for Property DatenbankID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> DatenbankID
        {
            get
            {
                return this._DatenbankID;
            }
            set
            {
                this._DatenbankID = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _DatenbankID;

        /// <summary>
        /// There are no comments for Property Zeitraum in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Raldero.connect.core.Clients.ZeitraumType Zeitraum
        {
            get
            {
                return this._Zeitraum;
            }
            set
            {
                this._Zeitraum = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Raldero.connect.core.Clients.ZeitraumType _Zeitraum;

        /// <summary>
        /// There are no comments for Property Tn in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Tn
        {
            get
            {
                return this._Tn;
            }
            set
            {
                this._Tn = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Tn;

        /// <summary>
        /// There are no comments for Property TnAktiv in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> TnAktiv
        {
            get
            {
                return this._TnAktiv;
            }
            set
            {
                this._TnAktiv = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _TnAktiv;

        /// <summary>
        /// There are no comments for Property TnInaktiv in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> TnInaktiv
        {
            get
            {
                return this._TnInaktiv;
            }
            set
            {
                this._TnInaktiv = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _TnInaktiv;

        /// <summary>
        /// There are no comments for Property TnAbgebrochen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> TnAbgebrochen
        {
            get
            {
                return this._TnAbgebrochen;
            }
            set
            {
                this._TnAbgebrochen = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _TnAbgebrochen;

        /// <summary>
        /// There are no comments for Property TnBeendet in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> TnBeendet
        {
            get
            {
                return this._TnBeendet;
            }
            set
            {
                this._TnBeendet = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _TnBeendet;

        /// <summary>
        /// There are no comments for Property Maßnahmen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Maßnahmen
        {
            get
            {
                return this._Maßnahmen;
            }
            set
            {
                this._Maßnahmen = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Maßnahmen;

        /// <summary>
        /// There are no comments for Property MaßnahmenEmaw in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> MaßnahmenEmaw
        {
            get
            {
                return this._MaßnahmenEmaw;
            }
            set
            {
                this._MaßnahmenEmaw = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _MaßnahmenEmaw;

        /// <summary>
        /// There are no comments for Property MaßnahmenBamf in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> MaßnahmenBamf
        {
            get
            {
                return this._MaßnahmenBamf;
            }
            set
            {
                this._MaßnahmenBamf = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _MaßnahmenBamf;

        /// <summary>
        /// There are no comments for Property Standorte in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Standorte
        {
            get
            {
                return this._Standorte;
            }
            set
            {
                this._Standorte = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Standorte;

        /// <summary>
        /// There are no comments for Property Mandanten in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Mandanten
        {
            get
            {
                return this._Mandanten;
            }
            set
            {
                this._Mandanten = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Mandanten;

        /// <summary>
        /// There are no comments for Property Ma in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Ma
        {
            get
            {
                return this._Ma;
            }
            set
            {
                this._Ma = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Ma;

        /// <summary>
        /// There are no comments for Property MaAktiv in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> MaAktiv
        {
            get
            {
                return this._MaAktiv;
            }
            set
            {
                this._MaAktiv = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _MaAktiv;

        /// <summary>
        /// There are no comments for Property Benutzer in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Benutzer
        {
            get
            {
                return this._Benutzer;
            }
            set
            {
                this._Benutzer = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Benutzer;

        /// <summary>
        /// There are no comments for Property BenutzerAktiv in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> BenutzerAktiv
        {
            get
            {
                return this._BenutzerAktiv;
            }
            set
            {
                this._BenutzerAktiv = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _BenutzerAktiv;

        /// <summary>
        /// There are no comments for Property Erfassungsdatum in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.DateTimeOffset> Erfassungsdatum
        {
            get
            {
                return this._Erfassungsdatum;
            }
            set
            {
                this._Erfassungsdatum = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.DateTimeOffset> _Erfassungsdatum;

        /// <summary>
        /// There are no comments for Property Datenbank in the schema.
        /// </summary>
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Datenbank is required.")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Raldero.connect.core.Clients.PriletraVerträgeDatenbanken Datenbank
        {
            get
            {
                return this._Datenbank;
            }
            set
            {
                this._Datenbank = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Raldero.connect.core.Clients.PriletraVerträgeDatenbanken _Datenbank;
    }
}
