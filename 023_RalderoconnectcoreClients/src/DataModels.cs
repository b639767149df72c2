namespace Raldero.connect.core.Clients
{
    /// <summary>
    /// There are no comments for connect_AuftraegeDebitoren in the schema.
    /// </summary>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class AuftraegeDebitoren : Microsoft.OData.Client.BaseEntityType
    {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _AuftragID;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _IstPrimaer;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _DebitorID;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _DebitorAnsprechpartnerID;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Auftraege _Auftrag;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<Akquise> _Akquiseliste = new System.Collections.ObjectModel.Collection<Akquise>();

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Kontakte _Debitor;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private KontakteAnsprechpartner _DebitorAnsprechpartner;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<Teilnahmeverlauf> _Teilnahmeverlauf = new System.Collections.ObjectModel.Collection<Teilnahmeverlauf>();

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<AufträgeLeistungen> _AufträgeLeistungen = new System.Collections.ObjectModel.Collection<AufträgeLeistungen>();

        public AuftraegeDebitoren()
        {
        }

        /// <summary>
        /// Create a new AuftraegeDebitoren object.
        /// </summary>
        /// <param name="iD">Initial value of the ID property.</param>
        /// <param name="auftrag">Initial value of the Auftrag property.</param>
        /// <param name="debitor">Initial value of the Debitor property.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static AuftraegeDebitoren CreateAuftraegeDebitoren(int ID, Auftraege auftrag, Kontakte debitor)
        {
            AuftraegeDebitoren auftraegeDebitoren = new AuftraegeDebitoren();
            auftraegeDebitoren.ID = ID;
            if ((auftrag == null))
            {
                throw new System.ArgumentNullException("auftrag");
            }
            auftraegeDebitoren.Auftrag = auftrag;
            if ((debitor == null))
            {
                throw new System.ArgumentNullException("debitor");
            }
            auftraegeDebitoren.Debitor = debitor;
            return auftraegeDebitoren;
        }
        /// <summary>
        /// There are no comments for Property ID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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

        /// <summary>
        /// There are no comments for Property AuftragID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> AuftragID
        {
            get
            {
                return this._AuftragID;
            }
            set
            {
                this._AuftragID = value;
            }
        }

        /// <summary>
        /// There are no comments for Property IstPrimaer in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> IstPrimaer
        {
            get
            {
                return this._IstPrimaer;
            }
            set
            {
                this._IstPrimaer = value;
            }
        }

        /// <summary>
        /// There are no comments for Property DebitorID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> DebitorID
        {
            get
            {
                return this._DebitorID;
            }
            set
            {
                this._DebitorID = value;
            }
        }

        /// <summary>
        /// There are no comments for Property DebitorAnsprechpartnerID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> DebitorAnsprechpartnerID
        {
            get
            {
                return this._DebitorAnsprechpartnerID;
            }
            set
            {
                this._DebitorAnsprechpartnerID = value;
            }
        }

        /// <summary>
        /// There are no comments for Property TechDaten in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        /// There are no comments for Akquiseliste in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Akquise> Akquiseliste
        {
            get
            {
                return this._Akquiseliste;
            }
            set
            {
                this._Akquiseliste = value;
            }
        }

        /// <summary>
        /// There are no comments for Auftrag in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Auftrag is required.")]
        public virtual Auftraege Auftrag
        {
            get
            {
                return this._Auftrag;
            }
            set
            {
                this._Auftrag = value;
            }
        }

        /// <summary>
        /// There are no comments for Debitor in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Debitor is required.")]
        public virtual Kontakte Debitor
        {
            get
            {
                return this._Debitor;
            }
            set
            {
                this._Debitor = value;
            }
        }

        /// <summary>
        /// There are no comments for DebitorAnsprechpartner in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual KontakteAnsprechpartner DebitorAnsprechpartner
        {
            get
            {
                return this._DebitorAnsprechpartner;
            }
            set
            {
                this._DebitorAnsprechpartner = value;
            }
        }

        /// <summary>
        /// There are no comments for Teilnahmeverlauf in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Teilnahmeverlauf> Teilnahmeverlauf
        {
            get
            {
                return this._Teilnahmeverlauf;
            }
            set
            {
                this._Teilnahmeverlauf = value;
            }
        }

        /// <summary>
        /// There are no comments for AufträgeLeistungen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<AufträgeLeistungen> AufträgeLeistungen
        {
            get
            {
                return this._AufträgeLeistungen;
            }
            set
            {
                this._AufträgeLeistungen = value;
            }
        }
    }
    /// <summary>
    /// Class representing a single value query operation against the Microsoft.OData.Client.ODataEntitySetBindingInfo.Multiple relationship between the containing entities&apos; 'Auftraege' entity set and the target 'AuftraegeDebitoren' entity type.
    /// </summary>
    public class AuftraegeDebitorenSingle : Microsoft.OData.Client.DataServiceQuerySingle<AuftraegeDebitoren>
    {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Akquise> _Akquiseliste;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AuftraegeSingle _Auftrag;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private KontakteSingle _Debitor;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private KontakteAnsprechpartnerSingle _DebitorAnsprechpartner;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Teilnahmeverlauf> _Teilnahmeverlauf;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<AufträgeLeistungen> _AufträgeLeistungen;

        /// <summary>
        /// Initialize a new AuftraegeDebitorenSingle object.
        /// </summary>
        public AuftraegeDebitorenSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }

        /// <summary>
        /// Initialize a new AuftraegeDebitorenSingle object.
        /// </summary>
        public AuftraegeDebitorenSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }

        /// <summary>
        /// Initialize a new AuftraegeDebitorenSingle object.
        /// </summary>
        public AuftraegeDebitorenSingle(Microsoft.OData.Client.DataServiceQuerySingle<AuftraegeDebitoren> query) : 
                base(query)
        {
        }

        /// <summary>
        /// There are no comments for Akquiseliste in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Akquise> Akquiseliste
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Akquiseliste == null))
                {
                    this._Akquiseliste = this.Context.CreateQuery<Akquise>(GetPath("Akquiseliste"));
                }
                return this._Akquiseliste;
            }
        }

        /// <summary>
        /// There are no comments for Auftrag in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual AuftraegeSingle Auftrag
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Auftrag == null))
                {
                    this._Auftrag = new AuftraegeSingle(this.Context, GetPath("Auftrag"));
                }
                return this._Auftrag;
            }
        }

        /// <summary>
        /// There are no comments for Debitor in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual KontakteSingle Debitor
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Debitor == null))
                {
                    this._Debitor = new KontakteSingle(this.Context, GetPath("Debitor"));
                }
                return this._Debitor;
            }
        }

        /// <summary>
        /// There are no comments for DebitorAnsprechpartner in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual KontakteAnsprechpartnerSingle DebitorAnsprechpartner
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._DebitorAnsprechpartner == null))
                {
                    this._DebitorAnsprechpartner = new KontakteAnsprechpartnerSingle(this.Context, GetPath("DebitorAnsprechpartner"));
                }
                return this._DebitorAnsprechpartner;
            }
        }

        /// <summary>
        /// There are no comments for Teilnahmeverlauf in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Teilnahmeverlauf> Teilnahmeverlauf
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Teilnahmeverlauf == null))
                {
                    this._Teilnahmeverlauf = this.Context.CreateQuery<Teilnahmeverlauf>(GetPath("Teilnahmeverlauf"));
                }
                return this._Teilnahmeverlauf;
            }
        }

        /// <summary>
        /// There are no comments for AufträgeLeistungen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<AufträgeLeistungen> AufträgeLeistungen
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._AufträgeLeistungen == null))
                {
                    this._AufträgeLeistungen = this.Context.CreateQuery<AufträgeLeistungen>(GetPath("AufträgeLeistungen"));
                }
                return this._AufträgeLeistungen;
            }
        }
    }
    /// <summary>
    /// There are no comments for connect_AuftraegeDurchfuehrungsorte in the schema.
    /// </summary>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class AuftraegeDurchführungsorte : Microsoft.OData.Client.BaseEntityType
    {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _AuftragID;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ZeitraumType _Gültigkeitszeitraum;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _StandortID;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Bemerkungen;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _BamfZulassungsstatus;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Auftraege _Auftrag;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private FirmenAdressen _Standort;

        public AuftraegeDurchführungsorte()
        {
        }

        /// <summary>
        /// Create a new AuftraegeDurchführungsorte object.
        /// </summary>
        /// <param name="iD">Initial value of the ID property.</param>
        /// <param name="auftrag">Initial value of the Auftrag property.</param>
        /// <param name="standort">Initial value of the Standort property.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static AuftraegeDurchführungsorte CreateAuftraegeDurchführungsorte(int ID, Auftraege auftrag, FirmenAdressen standort)
        {
            AuftraegeDurchführungsorte auftraegeDurchführungsorte = new AuftraegeDurchführungsorte();
            auftraegeDurchführungsorte.ID = ID;
            if ((auftrag == null))
            {
                throw new System.ArgumentNullException("auftrag");
            }
            auftraegeDurchführungsorte.Auftrag = auftrag;
            if ((standort == null))
            {
                throw new System.ArgumentNullException("standort");
            }
            auftraegeDurchführungsorte.Standort = standort;
            return auftraegeDurchführungsorte;
        }
        /// <summary>
        /// There are no comments for Property ID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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

        /// <summary>
        /// There are no comments for Property AuftragID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> AuftragID
        {
            get
            {
                return this._AuftragID;
            }
            set
            {
                this._AuftragID = value;
            }
        }

        /// <summary>
        /// There are no comments for Property Gültigkeitszeitraum in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual ZeitraumType Gültigkeitszeitraum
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

        /// <summary>
        /// There are no comments for Property StandortID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> StandortID
        {
            get
            {
                return this._StandortID;
            }
            set
            {
                this._StandortID = value;
            }
        }

        /// <summary>
        /// There are no comments for Property Bemerkungen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        /// There are no comments for Property TechDaten in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        /// There are no comments for Property BamfZulassungsstatus in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> BamfZulassungsstatus
        {
            get
            {
                return this._BamfZulassungsstatus;
            }
            set
            {
                this._BamfZulassungsstatus = value;
            }
        }

        /// <summary>
        /// There are no comments for Auftrag in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Auftrag is required.")]
        public virtual Auftraege Auftrag
        {
            get
            {
                return this._Auftrag;
            }
            set
            {
                this._Auftrag = value;
            }
        }

        /// <summary>
        /// There are no comments for Standort in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Standort is required.")]
        public virtual FirmenAdressen Standort
        {
            get
            {
                return this._Standort;
            }
            set
            {
                this._Standort = value;
            }
        }
    }
    /// <summary>
    /// Class representing a single value query operation against the Microsoft.OData.Client.ODataEntitySetBindingInfo.Multiple relationship between the containing entities&apos; 'Auftraege' entity set and the target 'AuftraegeDurchfuehrungsorte' entity type.
    /// </summary>
    public class AuftraegeDurchführungsorteSingle : Microsoft.OData.Client.DataServiceQuerySingle<AuftraegeDurchführungsorte>
    {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AuftraegeSingle _Auftrag;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private FirmenAdressenSingle _Standort;

        /// <summary>
        /// Initialize a new AuftraegeDurchführungsorteSingle object.
        /// </summary>
        public AuftraegeDurchführungsorteSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }

        /// <summary>
        /// Initialize a new AuftraegeDurchführungsorteSingle object.
        /// </summary>
        public AuftraegeDurchführungsorteSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }

        /// <summary>
        /// Initialize a new AuftraegeDurchführungsorteSingle object.
        /// </summary>
        public AuftraegeDurchführungsorteSingle(Microsoft.OData.Client.DataServiceQuerySingle<AuftraegeDurchführungsorte> query) : 
                base(query)
        {
        }

        /// <summary>
        /// There are no comments for Auftrag in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual AuftraegeSingle Auftrag
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Auftrag == null))
                {
                    this._Auftrag = new AuftraegeSingle(this.Context, GetPath("Auftrag"));
                }
                return this._Auftrag;
            }
        }

        /// <summary>
        /// There are no comments for Standort in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual FirmenAdressenSingle Standort
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Standort == null))
                {
                    this._Standort = new FirmenAdressenSingle(this.Context, GetPath("Standort"));
                }
                return this._Standort;
            }
        }
    }
    /// <summary>
    /// There are no comments for connect_AuftraegeEmawAwAutomatikLog in the schema.
    /// </summary>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class AuftraegeEmawAwAutomatikLog : Microsoft.OData.Client.BaseEntityType
    {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _AuftragID;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _IstAutosendAw;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _IstAutosendWfz;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _AlterWert;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _NeuerWert;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Grund;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Auftraege _Auftrag;

        public AuftraegeEmawAwAutomatikLog()
        {
        }

        /// <summary>
        /// Create a new AuftraegeEmawAwAutomatikLog object.
        /// </summary>
        /// <param name="iD">Initial value of the ID property.</param>
        /// <param name="grund">Initial value of the Grund property.</param>
        /// <param name="auftrag">Initial value of the Auftrag property.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static AuftraegeEmawAwAutomatikLog CreateAuftraegeEmawAwAutomatikLog(int ID, string grund, Auftraege auftrag)
        {
            AuftraegeEmawAwAutomatikLog auftraegeEmawAwAutomatikLog = new AuftraegeEmawAwAutomatikLog();
            auftraegeEmawAwAutomatikLog.ID = ID;
            auftraegeEmawAwAutomatikLog.Grund = grund;
            if ((auftrag == null))
            {
                throw new System.ArgumentNullException("auftrag");
            }
            auftraegeEmawAwAutomatikLog.Auftrag = auftrag;
            return auftraegeEmawAwAutomatikLog;
        }
        /// <summary>
        /// There are no comments for Property ID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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

        /// <summary>
        /// There are no comments for Property AuftragID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> AuftragID
        {
            get
            {
                return this._AuftragID;
            }
            set
            {
                this._AuftragID = value;
            }
        }

        /// <summary>
        /// There are no comments for Property IstAutosendAw in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> IstAutosendAw
        {
            get
            {
                return this._IstAutosendAw;
            }
            set
            {
                this._IstAutosendAw = value;
            }
        }

        /// <summary>
        /// There are no comments for Property IstAutosendWfz in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> IstAutosendWfz
        {
            get
            {
                return this._IstAutosendWfz;
            }
            set
            {
                this._IstAutosendWfz = value;
            }
        }

        /// <summary>
        /// There are no comments for Property AlterWert in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> AlterWert
        {
            get
            {
                return this._AlterWert;
            }
            set
            {
                this._AlterWert = value;
            }
        }

        /// <summary>
        /// There are no comments for Property NeuerWert in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> NeuerWert
        {
            get
            {
                return this._NeuerWert;
            }
            set
            {
                this._NeuerWert = value;
            }
        }

        /// <summary>
        /// There are no comments for Property Grund in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Grund is required.")]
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

        /// <summary>
        /// There are no comments for Auftrag in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Auftrag is required.")]
        public virtual Auftraege Auftrag
        {
            get
            {
                return this._Auftrag;
            }
            set
            {
                this._Auftrag = value;
            }
        }
    }
    /// <summary>
    /// Class representing a single value query operation against the Microsoft.OData.Client.ODataEntitySetBindingInfo.Multiple relationship between the containing entities&apos; 'Auftraege' entity set and the target 'AuftraegeEmawAwAutomatikLog' entity type.
    /// </summary>
    public class AuftraegeEmawAwAutomatikLogSingle : Microsoft.OData.Client.DataServiceQuerySingle<AuftraegeEmawAwAutomatikLog>
    {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AuftraegeSingle _Auftrag;

        /// <summary>
        /// Initialize a new AuftraegeEmawAwAutomatikLogSingle object.
        /// </summary>
        public AuftraegeEmawAwAutomatikLogSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }

        /// <summary>
        /// Initialize a new AuftraegeEmawAwAutomatikLogSingle object.
        /// </summary>
        public AuftraegeEmawAwAutomatikLogSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }

        /// <summary>
        /// Initialize a new AuftraegeEmawAwAutomatikLogSingle object.
        /// </summary>
        public AuftraegeEmawAwAutomatikLogSingle(Microsoft.OData.Client.DataServiceQuerySingle<AuftraegeEmawAwAutomatikLog> query) : 
                base(query)
        {
        }

        /// <summary>
        /// There are no comments for Auftrag in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual AuftraegeSingle Auftrag
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Auftrag == null))
                {
                    this._Auftrag = new AuftraegeSingle(this.Context, GetPath("Auftrag"));
                }
                return this._Auftrag;
            }
        }
    }
    /// <summary>
    /// There are no comments for connect_AuftraegeEmawDaten in the schema.
    /// </summary>
    [Microsoft.OData.Client.KeyAttribute("AuftragID")]
    public class AuftraegeEmawDaten : Microsoft.OData.Client.BaseEntityType
    {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _AuftragID;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _EmawAktiv;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _AutoSendAW;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _AutoSendFZ;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Verfahrenszweig;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Auftraege _Auftrag;

        public AuftraegeEmawDaten()
        {
        }

        /// <summary>
        /// Create a new AuftraegeEmawDaten object.
        /// </summary>
        /// <param name="auftragID">Initial value of the AuftragID property.</param>
        /// <param name="auftrag">Initial value of the Auftrag property.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static AuftraegeEmawDaten CreateAuftraegeEmawDaten(int auftragID, Auftraege auftrag)
        {
            AuftraegeEmawDaten auftraegeEmawDaten = new AuftraegeEmawDaten();
            auftraegeEmawDaten.AuftragID = auftragID;
            if ((auftrag == null))
            {
                throw new System.ArgumentNullException("auftrag");
            }
            auftraegeEmawDaten.Auftrag = auftrag;
            return auftraegeEmawDaten;
        }
        /// <summary>
        /// There are no comments for Property AuftragID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="AuftragID is required.")]
        public virtual int AuftragID
        {
            get
            {
                return this._AuftragID;
            }
            set
            {
                this._AuftragID = value;
            }
        }

        /// <summary>
        /// There are no comments for Property EmawAktiv in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> EmawAktiv
        {
            get
            {
                return this._EmawAktiv;
            }
            set
            {
                this._EmawAktiv = value;
            }
        }

        /// <summary>
        /// There are no comments for Property AutoSendAW in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> AutoSendAW
        {
            get
            {
                return this._AutoSendAW;
            }
            set
            {
                this._AutoSendAW = value;
            }
        }

        /// <summary>
        /// There are no comments for Property AutoSendFZ in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> AutoSendFZ
        {
            get
            {
                return this._AutoSendFZ;
            }
            set
            {
                this._AutoSendFZ = value;
            }
        }

        /// <summary>
        /// There are no comments for Property Verfahrenszweig in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Verfahrenszweig
        {
            get
            {
                return this._Verfahrenszweig;
            }
            set
            {
                this._Verfahrenszweig = value;
            }
        }

        /// <summary>
        /// There are no comments for Auftrag in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Auftrag is required.")]
        public virtual Auftraege Auftrag
        {
            get
            {
                return this._Auftrag;
            }
            set
            {
                this._Auftrag = value;
            }
        }
    }
    /// <summary>
    /// Class representing a single value query operation against the Microsoft.OData.Client.ODataEntitySetBindingInfo.Multiple relationship between the containing entities&apos; 'Auftraege' entity set and the target 'AuftraegeEmawDaten' entity type.
    /// </summary>
    public class AuftraegeEmawDatenSingle : Microsoft.OData.Client.DataServiceQuerySingle<AuftraegeEmawDaten>
    {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AuftraegeSingle _Auftrag;

        /// <summary>
        /// Initialize a new AuftraegeEmawDatenSingle object.
        /// </summary>
        public AuftraegeEmawDatenSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }

        /// <summary>
        /// Initialize a new AuftraegeEmawDatenSingle object.
        /// </summary>
        public AuftraegeEmawDatenSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }

        /// <summary>
        /// Initialize a new AuftraegeEmawDatenSingle object.
        /// </summary>
        public AuftraegeEmawDatenSingle(Microsoft.OData.Client.DataServiceQuerySingle<AuftraegeEmawDaten> query) : 
                base(query)
        {
        }

        /// <summary>
        /// There are no comments for Auftrag in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual AuftraegeSingle Auftrag
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Auftrag == null))
                {
                    this._Auftrag = new AuftraegeSingle(this.Context, GetPath("Auftrag"));
                }
                return this._Auftrag;
            }
        }
    }
    /// <summary>
    /// Class representing a single value query operation against the Microsoft.OData.Client.ODataEntitySetBindingInfo.Multiple relationship between the containing entities&apos; 'Auftraege' entity set and the target 'AuftraegeEmawNummern' entity type.
    /// </summary>
    public class AuftraegeEmawNummernSingle : Microsoft.OData.Client.DataServiceQuerySingle<AuftraegeEmawNummern>
    {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private VerfahrenszweigeSingle _Verfahrenszweig;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AuftraegeSingle _Auftrag;

        /// <summary>
        /// Initialize a new AuftraegeEmawNummernSingle object.
        /// </summary>
        public AuftraegeEmawNummernSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }

        /// <summary>
        /// Initialize a new AuftraegeEmawNummernSingle object.
        /// </summary>
        public AuftraegeEmawNummernSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }

        /// <summary>
        /// Initialize a new AuftraegeEmawNummernSingle object.
        /// </summary>
        public AuftraegeEmawNummernSingle(Microsoft.OData.Client.DataServiceQuerySingle<AuftraegeEmawNummern> query) : 
                base(query)
        {
        }

        /// <summary>
        /// There are no comments for Verfahrenszweig in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual VerfahrenszweigeSingle Verfahrenszweig
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Verfahrenszweig == null))
                {
                    this._Verfahrenszweig = new VerfahrenszweigeSingle(this.Context, GetPath("Verfahrenszweig"));
                }
                return this._Verfahrenszweig;
            }
        }

        /// <summary>
        /// There are no comments for Auftrag in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual AuftraegeSingle Auftrag
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Auftrag == null))
                {
                    this._Auftrag = new AuftraegeSingle(this.Context, GetPath("Auftrag"));
                }
                return this._Auftrag;
            }
        }
    }
}
