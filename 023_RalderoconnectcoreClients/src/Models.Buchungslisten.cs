namespace Raldero.connect.core.Clients
{
    /// <summary>
    /// There are no comments for BuchungslistenBuchungen in the schema.
    /// </summary>
    /// <KeyProperties>
    /// ID
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public partial class BuchungslistenBuchungen : Microsoft.OData.Client.BaseEntityType
    {
        /// <summary>
        /// Create a new BuchungslistenBuchungen object.
        /// </summary>
        /// <param name="ID">Initial value ofID.</param>
        /// <param name="sH">Initial value ofSH.</param>
        /// <param name="buchungsliste">Initial value ofBuchungsliste.</param>
        /// <param name="leistungsart">Initial value ofLeistungsart.</param>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static BuchungslistenBuchungen CreateBuchungslistenBuchungen(int ID, string sH, Buchungslisten buchungsliste, Leistungsarten leistungsart)
        {
            BuchungslistenBuchungen buchungslistenBuchungen = new BuchungslistenBuchungen();
            buchungslistenBuchungen.ID = ID;
            buchungslistenBuchungen.SH = sH;
            if ((buchungsliste == null))
            {
                throw new System.ArgumentNullException("buchungsliste");
            }
            buchungslistenBuchungen.Buchungsliste = buchungsliste;
            if ((leistungsart == null))
            {
                throw new System.ArgumentNullException("leistungsart");
            }
            buchungslistenBuchungen.Leistungsart = leistungsart;
            return buchungslistenBuchungen;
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
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;
        
        /// <summary>
        /// There are no comments for Property BuchungslisteID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> BuchungslisteID
        {
            get
            {
                return this._BuchungslisteID;
            }
            set
            {
                this._BuchungslisteID = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _BuchungslisteID;
        
        /// <summary>
        /// There are no comments for Property LeistungsfaktorID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> LeistungsfaktorID
        {
            get
            {
                return this._LeistungsfaktorID;
            }
            set
            {
                this._LeistungsfaktorID = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _LeistungsfaktorID;
        
        /// <summary>
        /// There are no comments for Property Status in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Status
        {
            get
            {
                return this._Status;
            }
            set
            {
                this._Status = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Status;
        
        /// <summary>
        /// There are no comments for Property LfdNr in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> LfdNr
        {
            get
            {
                return this._LfdNr;
            }
            set
            {
                this._LfdNr = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _LfdNr;
        
        /// <summary>
        /// There are no comments for Property BezugLfdNr in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> BezugLfdNr
        {
            get
            {
                return this._BezugLfdNr;
            }
            set
            {
                this._BezugLfdNr = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _BezugLfdNr;
        
        /// <summary>
        /// There are no comments for Property Buchungstext in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Buchungstext
        {
            get
            {
                return this._Buchungstext;
            }
            set
            {
                this._Buchungstext = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Buchungstext;
        
        /// <summary>
        /// There are no comments for Property Anzahl in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<double> Anzahl
        {
            get
            {
                return this._Anzahl;
            }
            set
            {
                this._Anzahl = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<double> _Anzahl;
        
        /// <summary>
        /// There are no comments for Property Betrag in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<double> Betrag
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
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<double> _Betrag;
        
        /// <summary>
        /// There are no comments for Property LeistungsartID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> LeistungsartID
        {
            get
            {
                return this._LeistungsartID;
            }
            set
            {
                this._LeistungsartID = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _LeistungsartID;
        
        /// <summary>
        /// There are no comments for Property Gegenkonto in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Gegenkonto
        {
            get
            {
                return this._Gegenkonto;
            }
            set
            {
                this._Gegenkonto = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Gegenkonto;
        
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
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.DateTimeOffset> _Datum;
        
        /// <summary>
        /// There are no comments for Property TechDaten in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;
        
        /// <summary>
        /// There are no comments for Property SH in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="SH is required.")]
        public virtual string SH
        {
            get
            {
                return this._SH;
            }
            set
            {
                this._SH = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _SH;
        #endregion
        #region Navigation Properties
        /// <summary>
        /// There are no comments for Leistungsfaktor in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual AufträgeLeistungsfaktoren Leistungsfaktor
        {
            get
            {
                return this._Leistungsfaktor;
            }
            set
            {
                this._Leistungsfaktor = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AufträgeLeistungsfaktoren _Leistungsfaktor;
        
        /// <summary>
        /// There are no comments for Buchungsliste in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Buchungsliste is required.")]
        public virtual Buchungslisten Buchungsliste
        {
            get
            {
                return this._Buchungsliste;
            }
            set
            {
                this._Buchungsliste = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Buchungslisten _Buchungsliste;
        
        /// <summary>
        /// There are no comments for Leistungsart in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Leistungsart is required.")]
        public virtual Leistungsarten Leistungsart
        {
            get
            {
                return this._Leistungsart;
            }
            set
            {
                this._Leistungsart = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Leistungsarten _Leistungsart;
        #endregion
    }
    /// <summary>
    /// Class to represent a query projection ending with a singleton entity.
    /// </summary>
    public partial class BuchungslistenFestschreibungenSingle : Microsoft.OData.Client.DataServiceQuerySingle<BuchungslistenFestschreibungen>
    {
        /// <summary>
        /// Initialize a new BuchungslistenFestschreibungenSingle object.
        /// </summary>
        public BuchungslistenFestschreibungenSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        /// <summary>
        /// Initialize a new BuchungslistenFestschreibungenSingle object.
        /// </summary>
        public BuchungslistenFestschreibungenSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        /// <summary>
        /// Initialize a new BuchungslistenFestschreibungenSingle object.
        /// </summary>
        public BuchungslistenFestschreibungenSingle(Microsoft.OData.Client.DataServiceQuerySingle<BuchungslistenFestschreibungen> query) : 
                base(query)
        {
        }
        #region Navigation Properties
        /// <summary>
        /// Get the property BuchungslistenSingle for the single contained in this query.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual BuchungslistenSingle Buchungsliste
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Buchungsliste == null))
                {
                    this._Buchungsliste = new BuchungslistenSingle(this.Context, this.GetPath("Buchungsliste"));
                }
                return this._Buchungsliste;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private BuchungslistenSingle _Buchungsliste;
        #endregion
    }
    /// <summary>
    /// There are no comments for BuchungslistenFestschreibungen in the schema.
    /// </summary>
    /// <KeyProperties>
    /// ID
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public partial class BuchungslistenFestschreibungen : Microsoft.OData.Client.BaseEntityType
    {
        /// <summary>
        /// Create a new BuchungslistenFestschreibungen object.
        /// </summary>
        /// <param name="ID">Initial value ofID.</param>
        /// <param name="buchungsliste">Initial value ofBuchungsliste.</param>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static BuchungslistenFestschreibungen CreateBuchungslistenFestschreibungen(int ID, Buchungslisten buchungsliste)
        {
            BuchungslistenFestschreibungen buchungslistenFestschreibungen = new BuchungslistenFestschreibungen();
            buchungslistenFestschreibungen.ID = ID;
            if ((buchungsliste == null))
            {
                throw new System.ArgumentNullException("buchungsliste");
            }
            buchungslistenFestschreibungen.Buchungsliste = buchungsliste;
            return buchungslistenFestschreibungen;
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
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;
        
        /// <summary>
        /// There are no comments for Property BuchungslisteID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> BuchungslisteID
        {
            get
            {
                return this._BuchungslisteID;
            }
            set
            {
                this._BuchungslisteID = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _BuchungslisteID;
        
        /// <summary>
        /// There are no comments for Property VonBuchungsID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> VonBuchungsID
        {
            get
            {
                return this._VonBuchungsID;
            }
            set
            {
                this._VonBuchungsID = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _VonBuchungsID;
        
        /// <summary>
        /// There are no comments for Property BisBuchungsID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> BisBuchungsID
        {
            get
            {
                return this._BisBuchungsID;
            }
            set
            {
                this._BisBuchungsID = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _BisBuchungsID;
        
        /// <summary>
        /// There are no comments for Property Grund in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Grund
        {
            get
            {
                return this._Grund;
            }
            set
            {
                this._Grund = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Grund;
        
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
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Bemerkungen;
        
        /// <summary>
        /// There are no comments for Property TechDaten in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;
        #endregion
        #region Navigation Properties
        /// <summary>
        /// There are no comments for Buchungsliste in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Buchungsliste is required.")]
        public virtual Buchungslisten Buchungsliste
        {
            get
            {
                return this._Buchungsliste;
            }
            set
            {
                this._Buchungsliste = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Buchungslisten _Buchungsliste;
        #endregion
    }
    /// <summary>
    /// Class to represent a query projection ending with a singleton entity.
    /// </summary>
    public partial class BuchungslistenLeistungsartenSingle : Microsoft.OData.Client.DataServiceQuerySingle<BuchungslistenLeistungsarten>
    {
        /// <summary>
        /// Initialize a new BuchungslistenLeistungsartenSingle object.
        /// </summary>
        public BuchungslistenLeistungsartenSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        /// <summary>
        /// Initialize a new BuchungslistenLeistungsartenSingle object.
        /// </summary>
        public BuchungslistenLeistungsartenSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        /// <summary>
        /// Initialize a new BuchungslistenLeistungsartenSingle object.
        /// </summary>
        public BuchungslistenLeistungsartenSingle(Microsoft.OData.Client.DataServiceQuerySingle<BuchungslistenLeistungsarten> query) : 
                base(query)
        {
        }
        #region Navigation Properties
        /// <summary>
        /// Get the property BuchungslistenSingle for the single contained in this query.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual BuchungslistenSingle Buchungsliste
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Buchungsliste == null))
                {
                    this._Buchungsliste = new BuchungslistenSingle(this.Context, this.GetPath("Buchungsliste"));
                }
                return this._Buchungsliste;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private BuchungslistenSingle _Buchungsliste;
        /// <summary>
        /// Get the property LeistungsartenSingle for the single contained in this query.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual LeistungsartenSingle Leistungsart
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Leistungsart == null))
                {
                    this._Leistungsart = new LeistungsartenSingle(this.Context, this.GetPath("Leistungsart"));
                }
                return this._Leistungsart;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private LeistungsartenSingle _Leistungsart;
        #endregion
    }
    /// <summary>
    /// There are no comments for BuchungslistenLeistungsarten in the schema.
    /// </summary>
    /// <KeyProperties>
    /// BuchungslisteID
    /// LeistungsartID
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute(new string[] {
            "BuchungslisteID",
            "LeistungsartID"})]
    public partial class BuchungslistenLeistungsarten : Microsoft.OData.Client.BaseEntityType
    {
        /// <summary>
        /// Create a new BuchungslistenLeistungsarten object.
        /// </summary>
        /// <param name="buchungslisteID">Initial value ofBuchungslisteID.</param>
        /// <param name="leistungsartID">Initial value ofLeistungsartID.</param>
        /// <param name="buchungsliste">Initial value ofBuchungsliste.</param>
        /// <param name="leistungsart">Initial value ofLeistungsart.</param>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static BuchungslistenLeistungsarten CreateBuchungslistenLeistungsarten(int buchungslisteID, int leistungsartID, Buchungslisten buchungsliste, Leistungsarten leistungsart)
        {
            BuchungslistenLeistungsarten buchungslistenLeistungsarten = new BuchungslistenLeistungsarten();
            buchungslistenLeistungsarten.BuchungslisteID = buchungslisteID;
            buchungslistenLeistungsarten.LeistungsartID = leistungsartID;
            if ((buchungsliste == null))
            {
                throw new System.ArgumentNullException("buchungsliste");
            }
            buchungslistenLeistungsarten.Buchungsliste = buchungsliste;
            if ((leistungsart == null))
            {
                throw new System.ArgumentNullException("leistungsart");
            }
            buchungslistenLeistungsarten.Leistungsart = leistungsart;
            return buchungslistenLeistungsarten;
        }
        #region Properties
        /// <summary>
        /// There are no comments for Property BuchungslisteID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="BuchungslisteID is required.")]
        public virtual int BuchungslisteID
        {
            get
            {
                return this._BuchungslisteID;
            }
            set
            {
                this._BuchungslisteID = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _BuchungslisteID;
        
        /// <summary>
        /// There are no comments for Property LeistungsartID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="LeistungsartID is required.")]
        public virtual int LeistungsartID
        {
            get
            {
                return this._LeistungsartID;
            }
            set
            {
                this._LeistungsartID = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _LeistungsartID;
        #endregion
        #region Navigation Properties
        /// <summary>
        /// There are no comments for Buchungsliste in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Buchungsliste is required.")]
        public virtual Buchungslisten Buchungsliste
        {
            get
            {
                return this._Buchungsliste;
            }
            set
            {
                this._Buchungsliste = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Buchungslisten _Buchungsliste;
        
        /// <summary>
        /// There are no comments for Leistungsart in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Leistungsart is required.")]
        public virtual Leistungsarten Leistungsart
        {
            get
            {
                return this._Leistungsart;
            }
            set
            {
                this._Leistungsart = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Leistungsarten _Leistungsart;
        #endregion
    }
    /// <summary>
    /// Class to represent a query projection ending with a singleton entity.
    /// </summary>
    public partial class BuchungsstapelSingle : Microsoft.OData.Client.DataServiceQuerySingle<Buchungsstapel>
    {
        /// <summary>
        /// Initialize a new BuchungsstapelSingle object.
        /// </summary>
        public BuchungsstapelSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        /// <summary>
        /// Initialize a new BuchungsstapelSingle object.
        /// </summary>
        public BuchungsstapelSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        /// <summary>
        /// Initialize a new BuchungsstapelSingle object.
        /// </summary>
        public BuchungsstapelSingle(Microsoft.OData.Client.DataServiceQuerySingle<Buchungsstapel> query) : 
                base(query)
        {
        }
        #region Navigation Properties
        /// <summary>
        /// Get the property BuchungenBase for the single contained in this query.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Buchungen> Buchungen
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Buchungen == null))
                {
                    this._Buchungen = this.Context.CreateQuery<Buchungen>(this.GetPath("Buchungen"));
                }
                return this._Buchungen;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Buchungen> _Buchungen;
        /// <summary>
        /// Get the property WirtschaftsjahreSingle for the single contained in this query.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual WirtschaftsjahreSingle Wirtschaftsjahr
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Wirtschaftsjahr == null))
                {
                    this._Wirtschaftsjahr = new WirtschaftsjahreSingle(this.Context, this.GetPath("Wirtschaftsjahr"));
                }
                return this._Wirtschaftsjahr;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private WirtschaftsjahreSingle _Wirtschaftsjahr;
        #endregion
    }
    /// <summary>
    /// There are no comments for Buchungsstapel in the schema.
    /// </summary>
    /// <KeyProperties>
    /// ID
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public partial class Buchungsstapel : Microsoft.OData.Client.BaseEntityType
    {
        /// <summary>
        /// Create a new Buchungsstapel object.
        /// </summary>
        /// <param name="ID">Initial value ofID.</param>
        /// <param name="bezeichnung">Initial value ofBezeichnung.</param>
        /// <param name="wirtschaftsjahr">Initial value ofWirtschaftsjahr.</param>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Buchungsstapel CreateBuchungsstapel(int ID, string bezeichnung, Wirtschaftsjahre wirtschaftsjahr)
        {
            Buchungsstapel buchungsstapel = new Buchungsstapel();
            buchungsstapel.ID = ID;
            buchungsstapel.Bezeichnung = bezeichnung;
            if ((wirtschaftsjahr == null))
            {
                throw new System.ArgumentNullException("wirtschaftsjahr");
            }
            buchungsstapel.Wirtschaftsjahr = wirtschaftsjahr;
            return buchungsstapel;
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
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;
        
        /// <summary>
        /// There are no comments for Property WirtschaftsjahrID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> WirtschaftsjahrID
        {
            get
            {
                return this._WirtschaftsjahrID;
            }
            set
            {
                this._WirtschaftsjahrID = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _WirtschaftsjahrID;
        
        /// <summary>
        /// There are no comments for Property Zeitraum in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual ZeitraumType Zeitraum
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
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ZeitraumType _Zeitraum;
        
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
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Bezeichnung;
        
        /// <summary>
        /// There are no comments for Property TechDaten in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;
        
        /// <summary>
        /// There are no comments for Property Status in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Status
        {
            get
            {
                return this._Status;
            }
            set
            {
                this._Status = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Status;
        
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
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Eigenschaften;
        #endregion
        #region Navigation Properties
        /// <summary>
        /// There are no comments for Buchungen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Buchungen> Buchungen
        {
            get
            {
                return this._Buchungen;
            }
            set
            {
                this._Buchungen = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<Buchungen> _Buchungen = new System.Collections.ObjectModel.Collection<Buchungen>();
        
        /// <summary>
        /// There are no comments for Wirtschaftsjahr in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Wirtschaftsjahr is required.")]
        public virtual Wirtschaftsjahre Wirtschaftsjahr
        {
            get
            {
                return this._Wirtschaftsjahr;
            }
            set
            {
                this._Wirtschaftsjahr = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Wirtschaftsjahre _Wirtschaftsjahr;
        #endregion
    }
    /// <summary>
    /// Class to represent a query projection ending with a singleton entity.
    /// </summary>
    public partial class BundeslaenderSingle : Microsoft.OData.Client.DataServiceQuerySingle<Bundeslaender>
    {
        /// <summary>
        /// Initialize a new BundeslaenderSingle object.
        /// </summary>
        public BundeslaenderSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        /// <summary>
        /// Initialize a new BundeslaenderSingle object.
        /// </summary>
        public BundeslaenderSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        /// <summary>
        /// Initialize a new BundeslaenderSingle object.
        /// </summary>
        public BundeslaenderSingle(Microsoft.OData.Client.DataServiceQuerySingle<Bundeslaender> query) : 
                base(query)
        {
        }
        #region Navigation Properties
        /// <summary>
        /// Get the property LaenderSingle for the single contained in this query.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual LaenderSingle Land
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Land == null))
                {
                    this._Land = new LaenderSingle(this.Context, this.GetPath("Land"));
                }
                return this._Land;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private LaenderSingle _Land;
        /// <summary>
        /// Get the property AdressenBase for the single contained in this query.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<AdressenBase> AdressenBase
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._AdressenBase == null))
                {
                    this._AdressenBase = this.Context.CreateQuery<AdressenBase>(this.GetPath("AdressenBase"));
                }
                return this._AdressenBase;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<AdressenBase> _AdressenBase;
        /// <summary>
        /// Get the property FeiertageBundesländer for the single contained in this query.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<FeiertageBundesländer> Feiertage
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Feiertage == null))
                {
                    this._Feiertage = this.Context.CreateQuery<FeiertageBundesländer>(this.GetPath("Feiertage"));
                }
                return this._Feiertage;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<FeiertageBundesländer> _Feiertage;
        #endregion
    }
}
