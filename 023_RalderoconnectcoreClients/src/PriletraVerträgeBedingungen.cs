namespace Raldero.connect.core.Clients
{
    /// <summary>
    /// There are no comments for Priletra.connect.core.PriletraVerträgeBedingungen in the schema.
    /// </summary>
    /// <KeyProperties>
    /// ID
    /// </KeyProperties>
    [Microsoft.OData.Client.Key("ID")]
    public class PriletraVerträgeBedingungen : Microsoft.OData.Client.BaseEntityType
    {
        /// <summary>
        /// Create a new PriletraVerträgeBedingungen object.
        /// </summary>
        /// <param name="ID">Initial value of ID.</param>
        /// <param name="gültigkeitszeitraum">Initial value of Gültigkeitszeitraum.</param>
        /// <param name="techDaten">Initial value of TechDaten.</param>
        /// <param name="vertrag">Initial value of Vertrag.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Raldero.connect.core.Clients.PriletraVerträgeBedingungen CreatePriletraVerträgeBedingungen(int ID, Raldero.connect.core.Clients.ZeitraumType gültigkeitszeitraum, Raldero.connect.core.Clients.TechDatenType techDaten, Raldero.connect.core.Clients.Verträge vertrag)
        {
            Raldero.connect.core.Clients.PriletraVerträgeBedingungen priletraVerträgeBedingungen = new Raldero.connect.core.Clients.PriletraVerträgeBedingungen();
            priletraVerträgeBedingungen.ID = ID;
            if (gültigkeitszeitraum == null)
            {
                throw new System.ArgumentNullException(nameof(gültigkeitszeitraum));
            }
            priletraVerträgeBedingungen.Gültigkeitszeitraum = gültigkeitszeitraum;
            if (techDaten == null)
            {
                throw new System.ArgumentNullException(nameof(techDaten));
            }
            priletraVerträgeBedingungen.TechDaten = techDaten;
            if (vertrag == null)
            {
                throw new System.ArgumentNullException(nameof(vertrag));
            }
            priletraVerträgeBedingungen.Vertrag = vertrag;
            return priletraVerträgeBedingungen;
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
        /// There are no comments for Property VertragsNr in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> VertragsNr
        {
            get
            {
                return this._VertragsNr;
            }
            set
            {
                this._VertragsNr = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _VertragsNr;

        /// <summary>
        /// There are no comments for Property Beschreibung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Beschreibung
        {
            get
            {
                return this._Beschreibung;
            }
            set
            {
                this._Beschreibung = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Beschreibung;

        /// <summary>
        /// There are no comments for Property IstTextBedingung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> IstTextBedingung
        {
            get
            {
                return this._IstTextBedingung;
            }
            set
            {
                this._IstTextBedingung = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _IstTextBedingung;

        /// <summary>
        /// There are no comments for Property IstTnBedingung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> IstTnBedingung
        {
            get
            {
                return this._IstTnBedingung;
            }
            set
            {
                this._IstTnBedingung = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _IstTnBedingung;

        /// <summary>
        /// There are no comments for Property IstNichtTnvBedingung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> IstNichtTnvBedingung
        {
            get
            {
                return this._IstNichtTnvBedingung;
            }
            set
            {
                this._IstNichtTnvBedingung = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _IstNichtTnvBedingung;

        /// <summary>
        /// There are no comments for Property IstStoBedingung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> IstStoBedingung
        {
            get
            {
                return this._IstStoBedingung;
            }
            set
            {
                this._IstStoBedingung = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _IstStoBedingung;

        /// <summary>
        /// There are no comments for Property IstBenutzerBedingung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> IstBenutzerBedingung
        {
            get
            {
                return this._IstBenutzerBedingung;
            }
            set
            {
                this._IstBenutzerBedingung = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _IstBenutzerBedingung;

        /// <summary>
        /// There are no comments for Property IstAktivBedingung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> IstAktivBedingung
        {
            get
            {
                return this._IstAktivBedingung;
            }
            set
            {
                this._IstAktivBedingung = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _IstAktivBedingung;

        /// <summary>
        /// There are no comments for Property IstMitarbeiterBedingung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> IstMitarbeiterBedingung
        {
            get
            {
                return this._IstMitarbeiterBedingung;
            }
            set
            {
                this._IstMitarbeiterBedingung = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _IstMitarbeiterBedingung;

        /// <summary>
        /// There are no comments for Property AnzahlInklLizenzen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> AnzahlInklLizenzen
        {
            get
            {
                return this._AnzahlInklLizenzen;
            }
            set
            {
                this._AnzahlInklLizenzen = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _AnzahlInklLizenzen;

        /// <summary>
        /// There are no comments for Property AnzahlLizenzen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> AnzahlLizenzen
        {
            get
            {
                return this._AnzahlLizenzen;
            }
            set
            {
                this._AnzahlLizenzen = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _AnzahlLizenzen;

        /// <summary>
        /// There are no comments for Property Modul in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Modul
        {
            get
            {
                return this._Modul;
            }
            set
            {
                this._Modul = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Modul;

        /// <summary>
        /// There are no comments for Property Gültigkeitszeitraum in the schema.
        /// </summary>
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Gültigkeitszeitraum is required.")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Raldero.connect.core.Clients.ZeitraumType Gültigkeitszeitraum
        {
            get
            {
                return this._Gültigkeitszeitraum;
            }
            set
            {
                this._Gültigkeitszeitraum = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Raldero.connect.core.Clients.ZeitraumType _Gültigkeitszeitraum;

        /// <summary>
        /// There are no comments for Property Speicherplatz in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Speicherplatz
        {
            get
            {
                return this._Speicherplatz;
            }
            set
            {
                this._Speicherplatz = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Speicherplatz;

        /// <summary>
        /// There are no comments for Property TechDaten in the schema.
        /// </summary>
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="TechDaten is required.")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Raldero.connect.core.Clients.TechDatenType TechDaten
        {
            get
            {
                return this._TechDaten;
            }
            set
            {
                this._TechDaten = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Raldero.connect.core.Clients.TechDatenType _TechDaten;

        /// <summary>
        /// There are no comments for Property Preis in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<decimal> Preis
        {
            get
            {
                return this._Preis;
            }
            set
            {
                this._Preis = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<decimal> _Preis;

        /// <summary>
        /// There are no comments for Property PreisProAnzahl in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<decimal> PreisProAnzahl
        {
            get
            {
                return this._PreisProAnzahl;
            }
            set
            {
                this._PreisProAnzahl = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<decimal> _PreisProAnzahl;

        /// <summary>
        /// There are no comments for Property PreisProSpeicherplatz in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<decimal> PreisProSpeicherplatz
        {
            get
            {
                return this._PreisProSpeicherplatz;
            }
            set
            {
                this._PreisProSpeicherplatz = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<decimal> _PreisProSpeicherplatz;

        /// <summary>
        /// There are no comments for Property MandantID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> MandantID
        {
            get
            {
                return this._MandantID;
            }
            set
            {
                this._MandantID = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _MandantID;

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
        /// There are no comments for Property VertragVersion in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> VertragVersion
        {
            get
            {
                return this._VertragVersion;
            }
            set
            {
                this._VertragVersion = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _VertragVersion;

        /// <summary>
        /// There are no comments for Property Eigenschaften in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Eigenschaften
        {
            get
            {
                return this._Eigenschaften;
            }
            set
            {
                this._Eigenschaften = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Eigenschaften;

        /// <summary>
        /// There are no comments for Property Datenbank in the schema.
        /// </summary>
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

        /// <summary>
        /// There are no comments for Property Vertrag in the schema.
        /// </summary>
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Vertrag is required.")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Raldero.connect.core.Clients.Verträge Vertrag
        {
            get
            {
                return this._Vertrag;
            }
            set
            {
                this._Vertrag = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Raldero.connect.core.Clients.Verträge _Vertrag;
    }
}
