namespace Raldero.connect.core.Clients
{
    #pragma warning disable 1591

    ///  <summary>
    ///  Tabelle rechngen_zahlungen
    ///  </summary>
    [Microsoft.OData.Client.Key("ID")]
    public class RechnungenZahlungen : Microsoft.OData.Client.BaseEntityType
    {
        /// <summary>
        /// Create a new RechnungenZahlungen object.
        /// </summary>
        /// <param name="iD">Initial value of ID.</param>
        /// <param name="rechnung">Initial value of Rechnung.</param>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static RechnungenZahlungen CreateRechnungenZahlungen(int iD, Raldero.connect.core.Clients.Rechnungen rechnung)
        {
            Raldero.connect.core.Clients.RechnungenZahlungen rechnungenZahlungen = new Raldero.connect.core.Clients.RechnungenZahlungen();
            rechnungenZahlungen.ID = iD;
            if ((rechnung == null))
            {
                throw new System.ArgumentNullException("rechnung");
            }
            rechnungenZahlungen.Rechnung = rechnung;
            return rechnungenZahlungen;
        }
        #region Properties

        /// <summary>
        /// There are no comments for Property ID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="ID is required.")]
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
        private int _ID;

        /// <summary>
        /// There are no comments for Property RechnungID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> RechnungID
        {
            get
            {
                return this._RechnungID;
            }
            set
            {
                this._RechnungID = value;
            }
        }
        private System.Nullable<int> _RechnungID;

        /// <summary>
        /// There are no comments for Property Betrag in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<decimal> Betrag
        {
            get
            {
                return this._Betrag;
            }
            set
            {
                this._Betrag = value;
            }
        }
        private System.Nullable<decimal> _Betrag;

        /// <summary>
        /// There are no comments for Property Datum in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.DateTimeOffset> Datum
        {
            get
            {
                return this._Datum;
            }
            set
            {
                this._Datum = value;
            }
        }
        private System.Nullable<System.DateTimeOffset> _Datum;

        /// <summary>
        /// There are no comments for Property Bemerkungen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        private string _Bemerkungen;

        /// <summary>
        /// There are no comments for Property Zahlungsweise in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Zahlungsweise
        {
            get
            {
                return this._Zahlungsweise;
            }
            set
            {
                this._Zahlungsweise = value;
            }
        }
        private System.Nullable<int> _Zahlungsweise;

        /// <summary>
        /// There are no comments for Property TechDaten in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        private Raldero.connect.core.Clients.TechDatenType _TechDaten;

        /// <summary>
        /// There are no comments for Property KontoumsatzID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> KontoumsatzID
        {
            get
            {
                return this._KontoumsatzID;
            }
            set
            {
                this._KontoumsatzID = value;
            }
        }
        private System.Nullable<int> _KontoumsatzID;

        /// <summary>
        /// There are no comments for Kontoumsatz in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Raldero.connect.core.Clients.BankverbindungenUmsätze Kontoumsatz
        {
            get
            {
                return this._Kontoumsatz;
            }
            set
            {
                this._Kontoumsatz = value;
            }
        }
        private Raldero.connect.core.Clients.BankverbindungenUmsätze _Kontoumsatz;

        /// <summary>
        /// There are no comments for Rechnung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Rechnung is required.")]
        public virtual Raldero.connect.core.Clients.Rechnungen Rechnung
        {
            get
            {
                return this._Rechnung;
            }
            set
            {
                this._Rechnung = value;
            }
        }
        private Raldero.connect.core.Clients.Rechnungen _Rechnung;

        #endregion
    }
}
