namespace Raldero.connect.core.Clients
{
    /// <summary>
    /// There are no comments for Haushalt in the schema.
    /// </summary>
    public partial class HaushaltSingle : Microsoft.OData.Client.DataServiceQuerySingle<Haushalt>
    {
        /// <summary>
        /// Initializes a new HaushaltSingle class.
        /// </summary>
        /// <param name="context">Context that the query is in.</param>
        /// <param name="path">Path for the query.</param>
        public HaushaltSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) 
        {
        }
        /// <summary>
        /// Initializes a new HaushaltSingle class.
        /// </summary>
        /// <param name="context">Context that the query is in.</param>
        /// <param name="path">Path for the query.</param>
        /// <param name="isComposable">Specifies whether the new query is composable.</param>
        public HaushaltSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) 
        {
        }
        /// <summary>
        /// Initializes a new HaushaltSingle class.
        /// </summary>
        /// <param name="query">Query with which to initialize this new query</param>
        public HaushaltSingle(Microsoft.OData.Client.DataServiceQuerySingle<Haushalt> query) : 
                base(query)
        {
        }
        /// <summary>
        /// There are no comments for Wirtschaftsjahr in the schema.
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
        /// <summary>
        /// There are no comments for Positionen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<HaushaltPositionen> Positionen
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Positionen == null))
                {
                    this._Positionen = this.Context.CreateQuery<HaushaltPositionen>(this.GetPath("Positionen"));
                }
                return this._Positionen;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<HaushaltPositionen> _Positionen;
        /// <summary>
        /// There are no comments for VorstandBericht in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual MitgliederFunktionenSingle VorstandBericht
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._VorstandBericht == null))
                {
                    this._VorstandBericht = new MitgliederFunktionenSingle(this.Context, this.GetPath("VorstandBericht"));
                }
                return this._VorstandBericht;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private MitgliederFunktionenSingle _VorstandBericht;
        /// <summary>
        /// There are no comments for VorstandVorschlag in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual MitgliederFunktionenSingle VorstandVorschlag
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._VorstandVorschlag == null))
                {
                    this._VorstandVorschlag = new MitgliederFunktionenSingle(this.Context, this.GetPath("VorstandVorschlag"));
                }
                return this._VorstandVorschlag;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private MitgliederFunktionenSingle _VorstandVorschlag;
        /// <summary>
        /// There are no comments for Vereinsdaten in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual VereinsdatenSingle Vereinsdaten
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Vereinsdaten == null))
                {
                    this._Vereinsdaten = new VereinsdatenSingle(this.Context, this.GetPath("Vereinsdaten"));
                }
                return this._Vereinsdaten;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private VereinsdatenSingle _Vereinsdaten;
    }
    /// <summary>
    /// There are no comments for Haushalt in the schema.
    /// </summary>
    /// <KeyProperties>
    /// ID
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public partial class Haushalt : Microsoft.OData.Client.BaseEntityType
    {
        /// <summary>
        /// Create a new Haushalt object.
        /// </summary>
        /// <param name="ID">Initial value of ID.</param>
        /// <param name="vereinsdatenID">Initial value of VereinsdatenID.</param>
        /// <param name="wirtschaftsjahr">Initial value of Wirtschaftsjahr.</param>
        /// <param name="vereinsdaten">Initial value of Vereinsdaten.</param>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Haushalt CreateHaushalt(int ID, int vereinsdatenID, Wirtschaftsjahre wirtschaftsjahr, Vereinsdaten vereinsdaten)
        {
            Haushalt haushalt = new Haushalt();
            haushalt.ID = ID;
            haushalt.VereinsdatenID = vereinsdatenID;
            if ((wirtschaftsjahr == null))
            {
                throw new System.ArgumentNullException("wirtschaftsjahr");
            }
            haushalt.Wirtschaftsjahr = wirtschaftsjahr;
            if ((vereinsdaten == null))
            {
                throw new System.ArgumentNullException("vereinsdaten");
            }
            haushalt.Vereinsdaten = vereinsdaten;
            return haushalt;
        }
        /// <summary>
        /// There are no comments for Property ID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="ID is required.")]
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
        /// There are no comments for Property VereinsdatenID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="VereinsdatenID is required.")]
        public virtual int VereinsdatenID
        {
            get
            {
                return this._VereinsdatenID;
            }
            set
            {
                this._VereinsdatenID = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _VereinsdatenID;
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
        /// There are no comments for Property DatumVorschlag in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.DateTimeOffset> DatumVorschlag
        {
            get
            {
                return this._DatumVorschlag;
            }
            set
            {
                this._DatumVorschlag = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.DateTimeOffset> _DatumVorschlag;
        /// <summary>
        /// There are no comments for Property DatumBericht in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.DateTimeOffset> DatumBericht
        {
            get
            {
                return this._DatumBericht;
            }
            set
            {
                this._DatumBericht = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.DateTimeOffset> _DatumBericht;
        /// <summary>
        /// There are no comments for Property GenehmigtVorschlag in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.DateTimeOffset> GenehmigtVorschlag
        {
            get
            {
                return this._GenehmigtVorschlag;
            }
            set
            {
                this._GenehmigtVorschlag = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.DateTimeOffset> _GenehmigtVorschlag;
        /// <summary>
        /// There are no comments for Property GenehmigtBericht in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.DateTimeOffset> GenehmigtBericht
        {
            get
            {
                return this._GenehmigtBericht;
            }
            set
            {
                this._GenehmigtBericht = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.DateTimeOffset> _GenehmigtBericht;
        /// <summary>
        /// There are no comments for Property EinnahmenVorschlag in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<decimal> EinnahmenVorschlag
        {
            get
            {
                return this._EinnahmenVorschlag;
            }
            set
            {
                this._EinnahmenVorschlag = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<decimal> _EinnahmenVorschlag;
        /// <summary>
        /// There are no comments for Property EinnahmenBericht in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<decimal> EinnahmenBericht
        {
            get
            {
                return this._EinnahmenBericht;
            }
            set
            {
                this._EinnahmenBericht = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<decimal> _EinnahmenBericht;
        /// <summary>
        /// There are no comments for Property AusgabenVorschlag in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<decimal> AusgabenVorschlag
        {
            get
            {
                return this._AusgabenVorschlag;
            }
            set
            {
                this._AusgabenVorschlag = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<decimal> _AusgabenVorschlag;
        /// <summary>
        /// There are no comments for Property AusgabenBericht in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<decimal> AusgabenBericht
        {
            get
            {
                return this._AusgabenBericht;
            }
            set
            {
                this._AusgabenBericht = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<decimal> _AusgabenBericht;
        /// <summary>
        /// There are no comments for Property VorstandVorschlagID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> VorstandVorschlagID
        {
            get
            {
                return this._VorstandVorschlagID;
            }
            set
            {
                this._VorstandVorschlagID = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _VorstandVorschlagID;
        /// <summary>
        /// There are no comments for Property VorstandBerichtID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> VorstandBerichtID
        {
            get
            {
                return this._VorstandBerichtID;
            }
            set
            {
                this._VorstandBerichtID = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _VorstandBerichtID;
        /// <summary>
        /// There are no comments for Property Revisionsbericht in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Revisionsbericht
        {
            get
            {
                return this._Revisionsbericht;
            }
            set
            {
                this._Revisionsbericht = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Revisionsbericht;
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
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Modus;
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
        /// <summary>
        /// There are no comments for Wirtschaftsjahr in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="Wirtschaftsjahr is required.")]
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
        /// <summary>
        /// There are no comments for Positionen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<HaushaltPositionen> Positionen
        {
            get
            {
                return this._Positionen;
            }
            set
            {
                this._Positionen = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<HaushaltPositionen> _Positionen = new System.Collections.ObjectModel.Collection<HaushaltPositionen>();
        /// <summary>
        /// There are no comments for VorstandBericht in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual MitgliederFunktionen VorstandBericht
        {
            get
            {
                return this._VorstandBericht;
            }
            set
            {
                this._VorstandBericht = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private MitgliederFunktionen _VorstandBericht;
        /// <summary>
        /// There are no comments for VorstandVorschlag in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual MitgliederFunktionen VorstandVorschlag
        {
            get
            {
                return this._VorstandVorschlag;
            }
            set
            {
                this._VorstandVorschlag = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private MitgliederFunktionen _VorstandVorschlag;
        /// <summary>
        /// There are no comments for Vereinsdaten in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="Vereinsdaten is required.")]
        public virtual Vereinsdaten Vereinsdaten
        {
            get
            {
                return this._Vereinsdaten;
            }
            set
            {
                this._Vereinsdaten = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Vereinsdaten _Vereinsdaten;
    }
}
