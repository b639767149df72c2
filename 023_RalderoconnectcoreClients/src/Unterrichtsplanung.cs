using Microsoft.OData.Client;
using Raldero.emaw.Types;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.DataAnnotations;

namespace Raldero.connect.core.Clients
{
    /// <summary>
    /// There are no comments for UnterrichtsplanungSingle in the schema.
    /// </summary>
    public partial class UnterrichtsplanungSingle : DataServiceQuerySingle<Unterrichtsplanung>
    {
        /// <summary>
        /// Initialize a new UnterrichtsplanungSingle object.
        /// </summary>
        public UnterrichtsplanungSingle(DataServiceContext context, string path)
            : base(context, path) {}
    
        /// <summary>
        /// Initialize a new UnterrichtsplanungSingle object.
        /// </summary>
        public UnterrichtsplanungSingle(DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable) {}
    
        /// <summary>
        /// Initialize a new UnterrichtsplanungSingle object.
        /// </summary>
        public UnterrichtsplanungSingle(DataServiceQuerySingle<Unterrichtsplanung> query)
            : base(query) {}
    
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AdressenBaseSingle _Standort;
        /// <summary>
        /// There are no comments for Standort in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual AdressenBaseSingle Standort
        {
            get
            {
                if (!this.IsComposable)
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Standort == null))
                {
                    this._Standort = new AdressenBaseSingle(this.Context, this.GetPath("Standort"));
                }
                return this._Standort;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private PersonenBaseSingle _Lehrkraft;
        /// <summary>
        /// There are no comments for Lehrkraft in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual PersonenBaseSingle Lehrkraft
        {
            get
            {
                if (!this.IsComposable)
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Lehrkraft == null))
                {
                    this._Lehrkraft = new PersonenBaseSingle(this.Context, this.GetPath("Lehrkraft"));
                }
                return this._Lehrkraft;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TeilnahmeverlaufSingle _Teilnahmeverlauf;
        /// <summary>
        /// There are no comments for Teilnahmeverlauf in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual TeilnahmeverlaufSingle Teilnahmeverlauf
        {
            get
            {
                if (!this.IsComposable)
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Teilnahmeverlauf == null))
                {
                    this._Teilnahmeverlauf = new TeilnahmeverlaufSingle(this.Context, this.GetPath("Teilnahmeverlauf"));
                }
                return this._Teilnahmeverlauf;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private DataServiceQuery<EintraegeBase> _Dokumentationseinträge;
        /// <summary>
        /// There are no comments for Dokumentationseinträge in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual DataServiceQuery<EintraegeBase> Dokumentationseinträge
        {
            get
            {
                if (!this.IsComposable)
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Dokumentationseinträge == null))
                {
                    this._Dokumentationseinträge = this.Context.CreateQuery<EintraegeBase>(this.GetPath("Dokumentationseinträge"));
                }
                return this._Dokumentationseinträge;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private DataServiceQuery<EntryBaseCategoryLinks> _Categories;
        /// <summary>
        /// There are no comments for Categories in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual DataServiceQuery<EntryBaseCategoryLinks> Categories
        {
            get
            {
                if (!this.IsComposable)
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Categories == null))
                {
                    this._Categories = this.Context.CreateQuery<EntryBaseCategoryLinks>(this.GetPath("Categories"));
                }
                return this._Categories;
            }
        }
    }

    /// <summary>
    /// There are no comments for Unterrichtsplanung in the schema.
    /// </summary>
    [Microsoft.OData.Client.Key("ID")]
    public partial class Unterrichtsplanung : EntryBase
    {
        /// <summary>
        /// Create a new Unterrichtsplanung object.
        /// </summary>
        /// <param name="ID">Initial value of ID.</param>
        /// <param name="teilnahmeverlaufID">Initial value of TeilnahmeverlaufID.</param>
        /// <param name="teilnahmeverlauf">Initial value of Teilnahmeverlauf.</param>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Unterrichtsplanung CreateUnterrichtsplanung(long ID, int teilnahmeverlaufID, Teilnahmeverlauf teilnahmeverlauf)
        {
            Unterrichtsplanung unterrichtsplanung = new Unterrichtsplanung();
            unterrichtsplanung.ID = ID;
            unterrichtsplanung.TeilnahmeverlaufID = teilnahmeverlaufID;
            if ((teilnahmeverlauf == null))
            {
                throw new System.ArgumentNullException("teilnahmeverlauf");
            }
            unterrichtsplanung.Teilnahmeverlauf = teilnahmeverlauf;
            return unterrichtsplanung;
        }
    
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _TeilnahmeverlaufID;
        /// <summary>
        /// There are no comments for Property TeilnahmeverlaufID in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Required(ErrorMessage="TeilnahmeverlaufID is required.")]
        public virtual int TeilnahmeverlaufID
        {
            get
            {
                return this._TeilnahmeverlaufID;
            }
            set
            {
                this._TeilnahmeverlaufID = value;
            }
        }
    
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Bemerkung;
        /// <summary>
        /// There are no comments for Property Bemerkung in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Bemerkung
        {
            get
            {
                return this._Bemerkung;
            }
            set
            {
                this._Bemerkung = value;
            }
        }
    
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Bezeichnung;
        /// <summary>
        /// There are no comments for Property Bezeichnung in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
    
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ZeitraumType _Zeitraum;
        /// <summary>
        /// There are no comments for Property Zeitraum in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
    
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _LehrkraftQL5;
        /// <summary>
        /// There are no comments for Property LehrkraftQL5 in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string LehrkraftQL5
        {
            get
            {
                return this._LehrkraftQL5;
            }
            set
            {
                this._LehrkraftQL5 = value;
            }
        }
    
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private UnterrichtszeitType _Mo;
        /// <summary>
        /// There are no comments for Property Mo in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual UnterrichtszeitType Mo
        {
            get
            {
                return this._Mo;
            }
            set
            {
                this._Mo = value;
            }
        }
    
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private UnterrichtszeitType _Di;
        /// <summary>
        /// There are no comments for Property Di in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual UnterrichtszeitType Di
        {
            get
            {
                return this._Di;
            }
            set
            {
                this._Di = value;
            }
        }
    
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private UnterrichtszeitType _Mi;
        /// <summary>
        /// There are no comments for Property Mi in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual UnterrichtszeitType Mi
        {
            get
            {
                return this._Mi;
            }
            set
            {
                this._Mi = value;
            }
        }
    
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private UnterrichtszeitType _Do;
        /// <summary>
        /// There are no comments for Property Do in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual UnterrichtszeitType Do
        {
            get
            {
                return this._Do;
            }
            set
            {
                this._Do = value;
            }
        }
    
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private UnterrichtszeitType _Fr;
        /// <summary>
        /// There are no comments for Property Fr in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual UnterrichtszeitType Fr
        {
            get
            {
                return this._Fr;
            }
            set
            {
                this._Fr = value;
            }
        }
    
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private UnterrichtszeitType _Sa;
        /// <summary>
        /// There are no comments for Property Sa in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual UnterrichtszeitType Sa
        {
            get
            {
                return this._Sa;
            }
            set
            {
                this._Sa = value;
            }
        }
    
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private UnterrichtszeitType _So;
        /// <summary>
        /// There are no comments for Property So in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual UnterrichtszeitType So
        {
            get
            {
                return this._So;
            }
            set
            {
                this._So = value;
            }
        }
    
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _LehrkraftID;
        /// <summary>
        /// There are no comments for Property LehrkraftID in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> LehrkraftID
        {
            get
            {
                return this._LehrkraftID;
            }
            set
            {
                this._LehrkraftID = value;
            }
        }
    
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _StandortID;
        /// <summary>
        /// There are no comments for Property StandortID in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> StandortID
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
    
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Lerninhalte;
        /// <summary>
        /// There are no comments for Property Lerninhalte in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Lerninhalte
        {
            get
            {
                return this._Lerninhalte;
            }
            set
            {
                this._Lerninhalte = value;
            }
        }
    
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Methoden;
        /// <summary>
        /// There are no comments for Property Methoden in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Methoden
        {
            get
            {
                return this._Methoden;
            }
            set
            {
                this._Methoden = value;
            }
        }
    
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AdressenBase _Standort;
        /// <summary>
        /// There are no comments for Property Standort in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual AdressenBase Standort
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
    
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private PersonenBase _Lehrkraft;
        /// <summary>
        /// There are no comments for Property Lehrkraft in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual PersonenBase Lehrkraft
        {
            get
            {
                return this._Lehrkraft;
            }
            set
            {
                this._Lehrkraft = value;
            }
        }
    
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Teilnahmeverlauf _Teilnahmeverlauf;
        /// <summary>
        /// There are no comments for Property Teilnahmeverlauf in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Required(ErrorMessage="Teilnahmeverlauf is required.")]
        public virtual Teilnahmeverlauf Teilnahmeverlauf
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
    }

    /// <summary>
    /// There are no comments for UnterrichtszeitType in the schema.
    /// </summary>
    public partial class UnterrichtszeitType
    {
        /// <summary>
        /// Create a new UnterrichtszeitType object.
        /// </summary>
        /// <param name="zeitraum">Initial value of Zeitraum.</param>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static UnterrichtszeitType CreateUnterrichtszeitType(ZeitraumType zeitraum)
        {
            UnterrichtszeitType unterrichtszeitType = new UnterrichtszeitType();
            if ((zeitraum == null))
            {
                throw new System.ArgumentNullException("zeitraum");
            }
            unterrichtszeitType.Zeitraum = zeitraum;
            return unterrichtszeitType;
        }
    
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<bool> _IstBerechnet;
        /// <summary>
        /// There are no comments for Property IstBerechnet in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<bool> IstBerechnet
        {
            get
            {
                return this._IstBerechnet;
            }
            set
            {
                this._IstBerechnet = value;
            }
        }
    
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<double> _UE;
        /// <summary>
        /// There are no comments for Property UE in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<double> UE
        {
            get
            {
                return this._UE;
            }
            set
            {
                this._UE = value;
            }
        }
    
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<double> _UeBasis;
        /// <summary>
        /// There are no comments for Property UeBasis in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<double> UeBasis
        {
            get
            {
                return this._UeBasis;
            }
            set
            {
                this._UeBasis = value;
            }
        }
    
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ZeitraumType _Zeitraum;
        /// <summary>
        /// There are no comments for Property Zeitraum in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Required(ErrorMessage="Zeitraum is required.")]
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
    }

    /// <summary>
    /// There are no comments for UrlaubSingle in the schema.
    /// </summary>
    public partial class UrlaubSingle : DataServiceQuerySingle<Urlaub>
    {
        /// <summary>
        /// Initialize a new UrlaubSingle object.
        /// </summary>
        public UrlaubSingle(DataServiceContext context, string path)
            : base(context, path) {}
    
        /// <summary>
        /// Initialize a new UrlaubSingle object.
        /// </summary>
        public UrlaubSingle(DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable) {}
    
        /// <summary>
        /// Initialize a new UrlaubSingle object.
        /// </summary>
        public UrlaubSingle(DataServiceQuerySingle<Urlaub> query)
            : base(query) {}
    
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TeilnahmeverlaufSingle _Teilnahmeverlauf;
        /// <summary>
        /// There are no comments for Teilnahmeverlauf in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual TeilnahmeverlaufSingle Teilnahmeverlauf
        {
            get
            {
                if (!this.IsComposable)
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Teilnahmeverlauf == null))
                {
                    this._Teilnahmeverlauf = new TeilnahmeverlaufSingle(this.Context, this.GetPath("Teilnahmeverlauf"));
                }
                return this._Teilnahmeverlauf;
            }
        }
    }

    /// <summary>
    /// There are no comments for Urlaub in the schema.
    /// </summary>
    [Microsoft.OData.Client.Key("ID")]
    public partial class Urlaub : BaseEntityType
    {
        /// <summary>
        /// Create a new Urlaub object.
        /// </summary>
        /// <param name="ID">Initial value of ID.</param>
        /// <param name="grund">Initial value of Grund.</param>
        /// <param name="teilnahmeverlaufID">Initial value of TeilnahmeverlaufID.</param>
        /// <param name="teilnahmeverlauf">Initial value of Teilnahmeverlauf.</param>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Urlaub CreateUrlaub(int ID, string grund, int teilnahmeverlaufID, Teilnahmeverlauf teilnahmeverlauf)
        {
            Urlaub urlaub = new Urlaub();
            urlaub.ID = ID;
            urlaub.Grund = grund;
            urlaub.TeilnahmeverlaufID = teilnahmeverlaufID;
            if ((teilnahmeverlauf == null))
            {
                throw new System.ArgumentNullException("teilnahmeverlauf");
            }
            urlaub.Teilnahmeverlauf = teilnahmeverlauf;
            return urlaub;
        }
    
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;
        /// <summary>
        /// There are no comments for Property ID in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Required(ErrorMessage="ID is required.")]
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
    
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ZeitraumType _Zeitraum;
        /// <summary>
        /// There are no comments for Property Zeitraum in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
    
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _Tage;
        /// <summary>
        /// There are no comments for Property Tage in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> Tage
        {
            get
            {
                return this._Tage;
            }
            set
            {
                this._Tage = value;
            }
        }
    
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _Richtung;
        /// <summary>
        /// There are no comments for Property Richtung in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> Richtung
        {
            get
            {
                return this._Richtung;
            }
            set
            {
                this._Richtung = value;
            }
        }
    
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Grund;
        /// <summary>
        /// There are no comments for Property Grund in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Required(ErrorMessage="Grund is required.")]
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
    
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;
        /// <summary>
        /// There are no comments for Property TechDaten in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
    
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _TeilnahmeverlaufID;
        /// <summary>
        /// There are no comments for Property TeilnahmeverlaufID in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Required(ErrorMessage="TeilnahmeverlaufID is required.")]
        public virtual int TeilnahmeverlaufID
        {
            get
            {
                return this._TeilnahmeverlaufID;
            }
            set
            {
                this._TeilnahmeverlaufID = value;
            }
        }
    
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<double> _Tage2;
        /// <summary>
        /// There are no comments for Property Tage2 in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<double> Tage2
        {
            get
            {
                return this._Tage2;
            }
            set
            {
                this._Tage2 = value;
            }
        }
    
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Eigenschaften;
        /// <summary>
        /// There are no comments for Property Eigenschaften in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
    
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Teilnahmeverlauf _Teilnahmeverlauf;
        /// <summary>
        /// There are no comments for Property Teilnahmeverlauf in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Required(ErrorMessage="Teilnahmeverlauf is required.")]
        public virtual Teilnahmeverlauf Teilnahmeverlauf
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
    }

    /// <summary>
    /// There are no comments for UserSingle in the schema.
    /// </summary>
    public partial class UserSingle : DataServiceQuerySingle<User>
    {
        /// <summary>
        /// Initialize a new UserSingle object.
        /// </summary>
        public UserSingle(DataServiceContext context, string path)
            : base(context, path) {}
    
        /// <summary>
        /// Initialize a new UserSingle object.
        /// </summary>
        public UserSingle(DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable) {}
    
        /// <summary>
        /// Initialize a new UserSingle object.
        /// </summary>
        public UserSingle(DataServiceQuerySingle<User> query)
            : base(query) {}
    
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private DeBeVUsersSingle _DeBeVUser;
        /// <summary>
        /// There are no comments for DeBeVUser in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual DeBeVUsersSingle DeBeVUser
        {
            get
            {
                if (!this.IsComposable)
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._DeBeVUser == null))
                {
                    this._DeBeVUser = new DeBeVUsersSingle(this.Context, this.GetPath("DeBeVUser"));
                }
                return this._DeBeVUser;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private DataServiceQuery<Config> _Config;
        /// <summary>
        /// There are no comments for Config in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual DataServiceQuery<Config> Config
        {
            get
            {
                if (!this.IsComposable)
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Config == null))
                {
                    this._Config = this.Context.CreateQuery<Config>(this.GetPath("Config"));
                }
                return this._Config;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private PersonenBaseSingle _Person;
        /// <summary>
        /// There are no comments for Person in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual PersonenBaseSingle Person
        {
            get
            {
                if (!this.IsComposable)
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Person == null))
                {
                    this._Person = new PersonenBaseSingle(this.Context, this.GetPath("Person"));
                }
                return this._Person;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private DataServiceQuery<UserMessageReg> _MessageReg;
        /// <summary>
        /// There are no comments for MessageReg in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual DataServiceQuery<UserMessageReg> MessageReg
        {
            get
            {
                if (!this.IsComposable)
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._MessageReg == null))
                {
                    this._MessageReg = this.Context.CreateQuery<UserMessageReg>(this.GetPath("MessageReg"));
                }
                return this._MessageReg;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private DataServiceQuery<ExternalProviders> _ExternalProviders;
        /// <summary>
        /// There are no comments for ExternalProviders in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual DataServiceQuery<ExternalProviders> ExternalProviders
        {
            get
            {
                if (!this.IsComposable)
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._ExternalProviders == null))
                {
                    this._ExternalProviders = this.Context.CreateQuery<ExternalProviders>(this.GetPath("ExternalProviders"));
                }
                return this._ExternalProviders;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private DataServiceQuery<MandantAccess> _MandantAccess;
        /// <summary>
        /// There are no comments for MandantAccess in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual DataServiceQuery<MandantAccess> MandantAccess
        {
            get
            {
                if (!this.IsComposable)
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._MandantAccess == null))
                {
                    this._MandantAccess = this.Context.CreateQuery<MandantAccess>(this.GetPath("MandantAccess"));
                }
                return this._MandantAccess;
            }
        }
    }
}
