namespace Raldero.connect.core.Clients
{
    #pragma warning disable 1591

    /// <summary>
    /// The result of a query for a single Tabelle rechnugen_zahlungsbedingung
    /// </summary>
    public class RechnungenZahlungsbedingungenSingle : Microsoft.OData.Client.DataServiceQuerySingle<Raldero.connect.core.Clients.RechnungenZahlungsbedingungen>
    {
        /// <summary>
        /// Initialize a new RechnungenZahlungsbedingungenSingle object.
        /// </summary>
        public RechnungenZahlungsbedingungenSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        /// <summary>
        /// Initialize a new RechnungenZahlungsbedingungenSingle object.
        /// </summary>
        public RechnungenZahlungsbedingungenSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        /// <summary>
        /// Initialize a new RechnungenZahlungsbedingungenSingle object.
        /// </summary>
        public RechnungenZahlungsbedingungenSingle(Microsoft.OData.Client.DataServiceQuerySingle<RechnungenZahlungsbedingungen> query) : 
                base(query)
        {
        }

        #region Relationships

        /// <summary>
        /// Get the value of the Rechnungen navigation property for this entity.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.Rechnungen> Rechnungen
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Rechnungen == null))
                {
                    this._Rechnungen = this.Context.CreateQuery<Raldero.connect.core.Clients.Rechnungen>(GetPath("Rechnungen"));
                }
                return this._Rechnungen;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.Rechnungen> _Rechnungen;

        /// <summary>
        /// Get the value of the Mitgliedschaften navigation property for this entity.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.Mitgliedschaften> Mitgliedschaften
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Mitgliedschaften == null))
                {
                    this._Mitgliedschaften = this.Context.CreateQuery<Raldero.connect.core.Clients.Mitgliedschaften>(GetPath("Mitgliedschaften"));
                }
                return this._Mitgliedschaften;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.Mitgliedschaften> _Mitgliedschaften;

        /// <summary>
        /// Get the value of the Verträge navigation property for this entity.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.Verträge> Verträge
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Verträge == null))
                {
                    this._Verträge = this.Context.CreateQuery<Raldero.connect.core.Clients.Verträge>(GetPath("Verträge"));
                }
                return this._Verträge;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.Verträge> _Verträge;

        #endregion
    }
    ///  <summary>
    ///  Tabelle rechnugen_zahlungsbedingung
    ///  </summary>
    [Microsoft.OData.Client.Key("ID")]
    public class RechnungenZahlungsbedingungen : Microsoft.OData.Client.BaseEntityType
    {
        /// <summary>
        /// Create a new RechnungenZahlungsbedingungen object.
        /// </summary>
        /// <param name="iD">Initial value of ID.</param>
        /// <param name="bezeichnung">Initial value of Bezeichnung.</param>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static RechnungenZahlungsbedingungen CreateRechnungenZahlungsbedingungen(int iD, string bezeichnung)
        {
            Raldero.connect.core.Clients.RechnungenZahlungsbedingungen rechnungenZahlungsbedingungen = new Raldero.connect.core.Clients.RechnungenZahlungsbedingungen();
            rechnungenZahlungsbedingungen.ID = iD;
            rechnungenZahlungsbedingungen.Bezeichnung = bezeichnung;
            return rechnungenZahlungsbedingungen;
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
        /// There are no comments for Property Bezeichnung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Bezeichnung is required.")]
        public virtual string Bezeichnung
        {
            get
            {
                return this._Bezeichnung;
            }
            set
            {
                this._Bezeichnung = value;
            }
        }
        private string _Bezeichnung;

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
        /// There are no comments for Property Rechnungstext in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Rechnungstext
        {
            get
            {
                return this._Rechnungstext;
            }
            set
            {
                this._Rechnungstext = value;
            }
        }
        private string _Rechnungstext;

        /// <summary>
        /// There are no comments for Property Skonto in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<double> Skonto
        {
            get
            {
                return this._Skonto;
            }
            set
            {
                this._Skonto = value;
            }
        }
        private System.Nullable<double> _Skonto;

        /// <summary>
        /// There are no comments for Property SkontoTage in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> SkontoTage
        {
            get
            {
                return this._SkontoTage;
            }
            set
            {
                this._SkontoTage = value;
            }
        }
        private System.Nullable<int> _SkontoTage;

        /// <summary>
        /// There are no comments for Property ZahlungszielTage in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> ZahlungszielTage
        {
            get
            {
                return this._ZahlungszielTage;
            }
            set
            {
                this._ZahlungszielTage = value;
            }
        }
        private System.Nullable<int> _ZahlungszielTage;

        /// <summary>
        /// There are no comments for Property ZahlungszielArt in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> ZahlungszielArt
        {
            get
            {
                return this._ZahlungszielArt;
            }
            set
            {
                this._ZahlungszielArt = value;
            }
        }
        private System.Nullable<int> _ZahlungszielArt;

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
        /// There are no comments for Property Modus in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Modus
        {
            get
            {
                return this._Modus;
            }
            set
            {
                this._Modus = value;
            }
        }
        private System.Nullable<int> _Modus;

        /// <summary>
        /// There are no comments for Property Eigenschaften in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        private string _Eigenschaften;

        /// <summary>
        /// There are no comments for Rechnungen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Raldero.connect.core.Clients.Rechnungen> Rechnungen
        {
            get
            {
                return this._Rechnungen;
            }
            set
            {
                this._Rechnungen = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<Raldero.connect.core.Clients.Rechnungen> _Rechnungen = new System.Collections.ObjectModel.Collection<Rechnungen>();

        /// <summary>
        /// There are no comments for Mitgliedschaften in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Raldero.connect.core.Clients.Mitgliedschaften> Mitgliedschaften
        {
            get
            {
                return this._Mitgliedschaften;
            }
            set
            {
                this._Mitgliedschaften = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<Raldero.connect.core.Clients.Mitgliedschaften> _Mitgliedschaften = new System.Collections.ObjectModel.Collection<Mitgliedschaften>();

        /// <summary>
        /// There are no comments for Verträge in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Raldero.connect.core.Clients.Verträge> Verträge
        {
            get
            {
                return this._Verträge;
            }
            set
            {
                this._Verträge = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<Raldero.connect.core.Clients.Verträge> _Verträge = new System.Collections.ObjectModel.Collection<Verträge>();

        #endregion
    }
}
