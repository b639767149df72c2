namespace Raldero.connect.core.Clients
{
    /// <summary>
    /// Es gibt keine Dokumentation für diesen Typ in den Metadaten.
    /// </summary>
    [Microsoft.OData.Client.KeyAttribute("Id")]
    public class EinträgeGesprächsnotizenPartner : Microsoft.OData.Client.BaseEntityType
    {
        /// <summary>
        /// Create a new EinträgeGesprächsnotizenPartner object.
        /// </summary>
        /// <param name="ID">Initial value of Id.</param>
        /// <param name="rolle">Initial value of Rolle.</param>
        /// <param name="gesprächsnotizen">Initial value of Gesprächsnotizen.</param>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static EinträgeGesprächsnotizenPartner CreateEinträgeGesprächsnotizenPartner(int ID, string rolle, Raldero.connect.core.Clients.EintraegeGespraechsnotizen gesprächsnotizen)
        {
            EinträgeGesprächsnotizenPartner einträgeGesprächsnotizenPartner = new EinträgeGesprächsnotizenPartner();
            einträgeGesprächsnotizenPartner.Id = ID;
            einträgeGesprächsnotizenPartner.Rolle = rolle;
            if ((gesprächsnotizen == null))
            {
                throw new System.ArgumentNullException("gesprächsnotizen");
            }
            einträgeGesprächsnotizenPartner.Gesprächsnotizen = gesprächsnotizen;
            return einträgeGesprächsnotizenPartner;
        }
        /// <summary>
        /// There are no comments for Id in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="Id is required.")]
        public virtual int Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                this._Id = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _Id;
        /// <summary>
        /// There are no comments for GesprächsnotizenID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<long> GesprächsnotizenID
        {
            get
            {
                return this._GesprächsnotizenID;
            }
            set
            {
                this._GesprächsnotizenID = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _GesprächsnotizenID;
        /// <summary>
        /// There are no comments for Quelle in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Quelle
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
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Quelle;
        /// <summary>
        /// There are no comments for QuelleId in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> QuelleId
        {
            get
            {
                return this._QuelleId;
            }
            set
            {
                this._QuelleId = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _QuelleId;
        /// <summary>
        /// There are no comments for Rolle in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="Rolle is required.")]
        public virtual string Rolle
        {
            get
            {
                return this._Rolle;
            }
            set
            {
                this._Rolle = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Rolle;
        /// <summary>
        /// There are no comments for TechDaten in the schema.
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
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Raldero.connect.core.Clients.TechDatenType _TechDaten;
        /// <summary>
        /// There are no comments for Eigenschaften in the schema.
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
        /// There are no comments for Gesprächsnotizen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="Gesprächsnotizen is required.")]
        public virtual Raldero.connect.core.Clients.EintraegeGespraechsnotizen Gesprächsnotizen
        {
            get
            {
                return this._Gesprächsnotizen;
            }
            set
            {
                this._Gesprächsnotizen = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Raldero.connect.core.Clients.EintraegeGespraechsnotizen _Gesprächsnotizen;
    }
    /// <summary>
    /// Es gibt keine Dokumentation für diesen Typ in den Metadaten.
    /// </summary>
    public class EinträgeThemenSingle : Microsoft.OData.Client.DataServiceQuerySingle<EinträgeThemen>
    {
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Raldero.connect.core.Clients.MandantenSingle _Mandant;
        /// <summary>
        /// Initializes a new EinträgeThemenSingle object.
        /// </summary>
        public EinträgeThemenSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        /// <summary>
        /// Initializes a new EinträgeThemenSingle object.
        /// </summary>
        public EinträgeThemenSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        /// <summary>
        /// Initializes a new EinträgeThemenSingle object.
        /// </summary>
        public EinträgeThemenSingle(Microsoft.OData.Client.DataServiceQuerySingle<EinträgeThemen> query) : 
                base(query)
        {
        }
        /// <summary>
        /// There are no comments for Mandant in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Raldero.connect.core.Clients.MandantenSingle Mandant
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Mandant == null))
                {
                    this._Mandant = new Raldero.connect.core.Clients.MandantenSingle(this.Context, this.GetPath("Mandant"));
                }
                return this._Mandant;
            }
        }
    }
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class EinträgeThemen : Microsoft.OData.Client.BaseEntityType
    {
        /// <summary>
        /// Create a new EinträgeThemen object.
        /// </summary>
        /// <param name="ID">Initial value of ID.</param>
        /// <param name="thema">Initial value of Thema.</param>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static EinträgeThemen CreateEinträgeThemen(int ID, string thema)
        {
            EinträgeThemen einträgeThemen = new EinträgeThemen();
            einträgeThemen.ID = ID;
            einträgeThemen.Thema = thema;
            return einträgeThemen;
        }
        /// <summary>
        /// There are no comments for ID in the schema.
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
        /// There are no comments for MandantID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _MandantID;
        /// <summary>
        /// There are no comments for Thema in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="Thema is required.")]
        public virtual string Thema
        {
            get
            {
                return this._Thema;
            }
            set
            {
                this._Thema = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Thema;
        /// <summary>
        /// There are no comments for Beschreibung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Beschreibung;
        /// <summary>
        /// There are no comments for IstAusbildungsdoku in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> IstAusbildungsdoku
        {
            get
            {
                return this._IstAusbildungsdoku;
            }
            set
            {
                this._IstAusbildungsdoku = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _IstAusbildungsdoku;
        /// <summary>
        /// There are no comments for IstGesprächsnotizen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> IstGesprächsnotizen
        {
            get
            {
                return this._IstGesprächsnotizen;
            }
            set
            {
                this._IstGesprächsnotizen = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _IstGesprächsnotizen;
        /// <summary>
        /// There are no comments for IstNotizen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> IstNotizen
        {
            get
            {
                return this._IstNotizen;
            }
            set
            {
                this._IstNotizen = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _IstNotizen;
        /// <summary>
        /// There are no comments for IstSozPädBetreuung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> IstSozPädBetreuung
        {
            get
            {
                return this._IstSozPädBetreuung;
            }
            set
            {
                this._IstSozPädBetreuung = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _IstSozPädBetreuung;
        /// <summary>
        /// There are no comments for IstVerlausErfolgskontrolle in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> IstVerlausErfolgskontrolle
        {
            get
            {
                return this._IstVerlausErfolgskontrolle;
            }
            set
            {
                this._IstVerlausErfolgskontrolle = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _IstVerlausErfolgskontrolle;
        /// <summary>
        /// There are no comments for IstTBetreuung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> IstTBetreuung
        {
            get
            {
                return this._IstTBetreuung;
            }
            set
            {
                this._IstTBetreuung = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _IstTBetreuung;
        /// <summary>
        /// There are no comments for IstPBetreuung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> IstPBetreuung
        {
            get
            {
                return this._IstPBetreuung;
            }
            set
            {
                this._IstPBetreuung = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _IstPBetreuung;
        /// <summary>
        /// There are no comments for TechDaten in the schema.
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
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Raldero.connect.core.Clients.TechDatenType _TechDaten;
        /// <summary>
        /// There are no comments for Mandant in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Raldero.connect.core.Clients.Mandanten Mandant
        {
            get
            {
                return this._Mandant;
            }
            set
            {
                this._Mandant = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Raldero.connect.core.Clients.Mandanten _Mandant;
    }
    /// <summary>
    /// Es gibt keine Dokumentation für diesen Typ in den Metadaten.
    /// </summary>
    public class EntryBaseSingle : Microsoft.OData.Client.DataServiceQuerySingle<EntryBase>
    {
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.EintraegeBase> _Dokumentationseinträge;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.EntryBaseCategoryLinks> _Categories;
        /// <summary>
        /// Initializes a new EntryBaseSingle object.
        /// </summary>
        public EntryBaseSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        /// <summary>
        /// Initializes a new EntryBaseSingle object.
        /// </summary>
        public EntryBaseSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        /// <summary>
        /// Initializes a new EntryBaseSingle object.
        /// </summary>
        public EntryBaseSingle(Microsoft.OData.Client.DataServiceQuerySingle<EntryBase> query) : 
                base(query)
        {
        }
        /// <summary>
        /// There are no comments for Dokumentationseinträge in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.EintraegeBase> Dokumentationseinträge
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Dokumentationseinträge == null))
                {
                    this._Dokumentationseinträge = this.Context.CreateQuery<Raldero.connect.core.Clients.EintraegeBase>(this.GetPath("Dokumentationseinträge"));
                }
                return this._Dokumentationseinträge;
            }
        }
        /// <summary>
        /// There are no comments for Categories in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.EntryBaseCategoryLinks> Categories
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Categories == null))
                {
                    this._Categories = this.Context.CreateQuery<Raldero.connect.core.Clients.EntryBaseCategoryLinks>(this.GetPath("Categories"));
                }
                return this._Categories;
            }
        }
    }
    /// <summary>
    /// Es gibt keine Dokumentation für diesen Typ in den Metadaten.
    /// </summary>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class EntryBase : Microsoft.OData.Client.BaseEntityType
    {
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<Raldero.connect.core.Clients.EintraegeBase> _Dokumentationseinträge = new System.Collections.ObjectModel.Collection<Raldero.connect.core.Clients.EintraegeBase>();
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<Raldero.connect.core.Clients.EntryBaseCategoryLinks> _Categories = new System.Collections.ObjectModel.Collection<Raldero.connect.core.Clients.EntryBaseCategoryLinks>();
        /// <summary>
        /// Create a new EntryBase object.
        /// </summary>
        /// <param name="ID">Initial value of ID.</param>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static EntryBase CreateEntryBase(long ID)
        {
            EntryBase entryBase = new EntryBase();
            entryBase.ID = ID;
            return entryBase;
        }
        /// <summary>
        /// There are no comments for ID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="ID is required.")]
        public virtual long ID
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
        private long _ID;
        /// <summary>
        /// There are no comments for Handlungsbedarf in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Raldero.connect.core.Clients.HandlungsbedarfType Handlungsbedarf
        {
            get
            {
                return this._Handlungsbedarf;
            }
            set
            {
                this._Handlungsbedarf = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Raldero.connect.core.Clients.HandlungsbedarfType _Handlungsbedarf;
        /// <summary>
        /// There are no comments for TechDaten in the schema.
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
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Raldero.connect.core.Clients.TechDatenType _TechDaten;
        /// <summary>
        /// There are no comments for Eigenschaften in the schema.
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
        /// There are no comments for Sichtbarkeit in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Sichtbarkeit
        {
            get
            {
                return this._Sichtbarkeit;
            }
            set
            {
                this._Sichtbarkeit = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Sichtbarkeit;
        /// <summary>
        /// There are no comments for Name in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                this._Name = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Name;
        /// <summary>
        /// There are no comments for ErledigungProzent in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<double> ErledigungProzent
        {
            get
            {
                return this._ErledigungProzent;
            }
            set
            {
                this._ErledigungProzent = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<double> _ErledigungProzent;
        /// <summary>
        /// There are no comments for Dokumentationseinträge in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Raldero.connect.core.Clients.EintraegeBase> Dokumentationseinträge
        {
            get
            {
                return this._Dokumentationseinträge;
            }
            set
            {
                this._Dokumentationseinträge = value;
            }
        }
        /// <summary>
        /// There are no comments for Categories in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Raldero.connect.core.Clients.EntryBaseCategoryLinks> Categories
        {
            get
            {
                return this._Categories;
            }
            set
            {
                this._Categories = value;
            }
        }
    }
    /// <summary>
    /// Es gibt keine Dokumentation für diesen Typ in den Metadaten.
    /// </summary>
    public class EntryBaseCategoryLinksSingle : Microsoft.OData.Client.DataServiceQuerySingle<EntryBaseCategoryLinks>
    {
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Raldero.connect.core.Clients.EintraegeBaseSingle _EintraegeBase;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Raldero.connect.core.Clients.EntryBaseSingle _EntryBase;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Raldero.connect.core.Clients.EntryCategoriesSingle _Category;
        /// <summary>
        /// Initializes a new EntryBaseCategoryLinksSingle object.
        /// </summary>
        public EntryBaseCategoryLinksSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        /// <summary>
        /// Initializes a new EntryBaseCategoryLinksSingle object.
        /// </summary>
        public EntryBaseCategoryLinksSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        /// <summary>
        /// Initializes a new EntryBaseCategoryLinksSingle object.
        /// </summary>
        public EntryBaseCategoryLinksSingle(Microsoft.OData.Client.DataServiceQuerySingle<EntryBaseCategoryLinks> query) : 
                base(query)
        {
        }
        /// <summary>
        /// There are no comments for EintraegeBase in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Raldero.connect.core.Clients.EintraegeBaseSingle EintraegeBase
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._EintraegeBase == null))
                {
                    this._EintraegeBase = new Raldero.connect.core.Clients.EintraegeBaseSingle(this.Context, this.GetPath("EintraegeBase"));
                }
                return this._EintraegeBase;
            }
        }
        /// <summary>
        /// There are no comments for EntryBase in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Raldero.connect.core.Clients.EntryBaseSingle EntryBase
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._EntryBase == null))
                {
                    this._EntryBase = new Raldero.connect.core.Clients.EntryBaseSingle(this.Context, this.GetPath("EntryBase"));
                }
                return this._EntryBase;
            }
        }
        /// <summary>
        /// There are no comments for Category in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Raldero.connect.core.Clients.EntryCategoriesSingle Category
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Category == null))
                {
                    this._Category = new Raldero.connect.core.Clients.EntryCategoriesSingle(this.Context, this.GetPath("Category"));
                }
                return this._Category;
            }
        }
    }
    /// <summary>
    /// Es gibt keine Dokumentation für diesen Typ in den Metadaten.
    /// </summary>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class EntryBaseCategoryLinks : Microsoft.OData.Client.BaseEntityType
    {
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _ID;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Raldero.connect.core.Clients.EintraegeBase _EintraegeBase;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Raldero.connect.core.Clients.EntryBase _EntryBase;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Raldero.connect.core.Clients.EntryCategories _Category;
        /// <summary>
        /// Create a new EntryBaseCategoryLinks object.
        /// </summary>
        /// <param name="ID">Initial value of ID.</param>
        /// <param name="category">Initial value of Category.</param>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static EntryBaseCategoryLinks CreateEntryBaseCategoryLinks(long ID, Raldero.connect.core.Clients.EntryCategories category)
        {
            EntryBaseCategoryLinks entryBaseCategoryLinks = new EntryBaseCategoryLinks();
            entryBaseCategoryLinks.ID = ID;
            if ((category == null))
            {
                throw new System.ArgumentNullException("category");
            }
            entryBaseCategoryLinks.Category = category;
            return entryBaseCategoryLinks;
        }
        /// <summary>
        /// There are no comments for ID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="ID is required.")]
        public virtual long ID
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
        /// There are no comments for CategoryID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> CategoryID
        {
            get
            {
                return this._CategoryID;
            }
            set
            {
                this._CategoryID = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _CategoryID;
        /// <summary>
        /// There are no comments for EintraegeBaseID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<long> EintraegeBaseID
        {
            get
            {
                return this._EintraegeBaseID;
            }
            set
            {
                this._EintraegeBaseID = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _EintraegeBaseID;
        /// <summary>
        /// There are no comments for EntryBaseID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<long> EntryBaseID
        {
            get
            {
                return this._EntryBaseID;
            }
            set
            {
                this._EntryBaseID = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _EntryBaseID;
        /// <summary>
        /// There are no comments for EintraegeBase in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Raldero.connect.core.Clients.EintraegeBase EintraegeBase
        {
            get
            {
                return this._EintraegeBase;
            }
            set
            {
                this._EintraegeBase = value;
            }
        }
        /// <summary>
        /// There are no comments for EntryBase in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Raldero.connect.core.Clients.EntryBase EntryBase
        {
            get
            {
                return this._EntryBase;
            }
            set
            {
                this._EntryBase = value;
            }
        }
        /// <summary>
        /// There are no comments for Category in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="Category is required.")]
        public virtual Raldero.connect.core.Clients.EntryCategories Category
        {
            get
            {
                return this._Category;
            }
            set
            {
                this._Category = value;
            }
        }
    }
    /// <summary>
    /// Es gibt keine Dokumentation für diesen Typ in den Metadaten.
    /// </summary>
    public class EntryCategoriesSingle : Microsoft.OData.Client.DataServiceQuerySingle<EntryCategories>
    {
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Raldero.connect.core.Clients.MandantenSingle _Mandant;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.EntryBaseCategoryLinks> _Links;
        /// <summary>
        /// Initializes a new EntryCategoriesSingle object.
        /// </summary>
        public EntryCategoriesSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        /// <summary>
        /// Initializes a new EntryCategoriesSingle object.
        /// </summary>
        public EntryCategoriesSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        /// <summary>
        /// Initializes a new EntryCategoriesSingle object.
        /// </summary>
        public EntryCategoriesSingle(Microsoft.OData.Client.DataServiceQuerySingle<EntryCategories> query) : 
                base(query)
        {
        }
        /// <summary>
        /// There are no comments for Mandant in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Raldero.connect.core.Clients.MandantenSingle Mandant
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Mandant == null))
                {
                    this._Mandant = new Raldero.connect.core.Clients.MandantenSingle(this.Context, this.GetPath("Mandant"));
                }
                return this._Mandant;
            }
        }
        /// <summary>
        /// There are no comments for Links in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.EntryBaseCategoryLinks> Links
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Links == null))
                {
                    this._Links = this.Context.CreateQuery<Raldero.connect.core.Clients.EntryBaseCategoryLinks>(this.GetPath("Links"));
                }
                return this._Links;
            }
        }
    }
}
