namespace Raldero.connect.core.Clients
{
    using Microsoft.OData.Client;

    #pragma warning disable 1591

    /// <summary>
    /// There are no comments for ZeiterfassungskontoBuchung in the schema.
    /// </summary>
    [Microsoft.OData.Client.KeyAttribute(new string[] {
            "ID"})]
    public class ZeiterfassungskontoBuchungen : Microsoft.OData.Client.BaseEntityType
    {
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::System.Nullable<int> _KontoID;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ZeitraumType _Zeitraum;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::System.Nullable<int> _ArtID;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::System.Nullable<double> _WertSoll;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::System.Nullable<double> _WertHaben;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::System.Nullable<int> _Quelle;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Bemerkungen;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Zeiterfassungsarten _Art;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Zeiterfassungskonten _Konto;
        /// <summary>
        /// Create a new ZeiterfassungskontoBuchungen object.
        /// </summary>
        /// <param name="ID">Initial value of ID.</param>
        /// <param name="art">Initial value of Art.</param>
        /// <param name="konto">Initial value of Konto.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static ZeiterfassungskontoBuchungen CreateZeiterfassungskontoBuchungen(int ID, Zeiterfassungsarten art, Zeiterfassungskonten konto)
        {
            // The factory sets only ID, Art and Konto. Zeitraum, values, Quelle and remarks remain
            // unset.
            ZeiterfassungskontoBuchungen zeiterfassungskontoBuchungen = new ZeiterfassungskontoBuchungen();
            zeiterfassungskontoBuchungen.ID = ID;
            // art is checked before konto, so when both are null the exception names art.
            if ((art == null))
            {
                throw new global::System.ArgumentNullException("art");
            }
            // Assigning Art does not set ArtID. The foreign key stays null unless it is set
            // separately or filled in from a response.
            zeiterfassungskontoBuchungen.Art = art;
            if ((konto == null))
            {
                throw new global::System.ArgumentNullException("konto");
            }
            zeiterfassungskontoBuchungen.Konto = konto;
            return zeiterfassungskontoBuchungen;
        }
        /// <summary>
        /// There are no comments for Property ID in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="ID is required.")]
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
        /// <summary>
        /// There are no comments for Property KontoID in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::System.Nullable<int> KontoID
        {
            get
            {
                return this._KontoID;
            }
            // KontoID is stored independently of Konto; setting one leaves the other unchanged.
            set
            {
                this._KontoID = value;
            }
        }
        /// <summary>
        /// There are no comments for Zeitraum in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual ZeitraumType Zeitraum
        {
            // Zeitraum, unlike Periode on the account, is not marked Required and may remain null
            // on a posting.
            get
            {
                return this._Zeitraum;
            }
            set
            {
                this._Zeitraum = value;
            }
        }
        /// <summary>
        /// There are no comments for Property ArtID in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::System.Nullable<int> ArtID
        {
            get
            {
                return this._ArtID;
            }
            set
            {
                this._ArtID = value;
            }
        }
        /// <summary>
        /// There are no comments for Property WertSoll in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::System.Nullable<double> WertSoll
        {
            get
            {
                return this._WertSoll;
            }
            set
            {
                this._WertSoll = value;
            }
        }

        /// <summary>
        /// There are no comments for Property WertHaben in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::System.Nullable<double> WertHaben
        {
            get
            {
                return this._WertHaben;
            }
            set
            {
                this._WertHaben = value;
            }
        }

        /// <summary>
        /// There are no comments for Property Quelle in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::System.Nullable<int> Quelle
        {
            get
            {
                return this._Quelle;
            }
            set
            {
                this._Quelle = value;
            }
        }

        /// <summary>
        /// There are no comments for TechDaten in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual TechDatenType TechDaten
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
        /// <summary>
        /// There are no comments for Bemerkungen in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Bemerkungen
        {
            get
            {
                return this._Bemerkungen;
            }
            set
            {
                this._Bemerkungen = value;
            }
        }
        /// <summary>
        /// There are no comments for Art in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Art is required.")]
        public virtual Zeiterfassungsarten Art
        {
            get
            {
                return this._Art;
            }
            set
            {
                this._Art = value;
            }
        }
        /// <summary>
        /// There are no comments for Konto in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Konto is required.")]
        public virtual Zeiterfassungskonten Konto
        {
            get
            {
                return this._Konto;
            }
            set
            {
                this._Konto = value;
            }
        }
    }
}
