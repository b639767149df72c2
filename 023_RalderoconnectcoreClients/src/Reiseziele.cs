namespace Raldero.connect.core.Clients {
    /// <summary>*
    /// There are no comments for Reisende in the schema.*/</summary>
    [Microsoft.OData.Client.KeyAttribute("Id")]
    public partial class Reisende : Microsoft.OData.Client.BaseEntityType {
        /// <summary>
        /// Create a new Reisende object.
        /// </summary>
        /// <param name="ID">Initial value of Id.</param>
        /// <param name="personenname">Initial value of Personenname.</param>
        /// <param name="person">Initial value of Person.</param>
        /// <param name="reise">Initial value of Reise.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Reisende CreateReisende(int ID, string personenname, PersonenBase person, Reisen reise) {
            Reisende reisende = new Reisende();
            reisende.Id = ID;
            reisende.Personenname = personenname;
            if ((person == null)) {
                throw new System.ArgumentNullException("person");
            }
            reisende.Person = person;
            if ((reise == null)) {
                throw new System.ArgumentNullException("reise");
            }
            reisende.Reise = reise;
            return reisende;
        }
        #region Properties
        /// <summary>*
        /// There are no comments for Property Id in the schema.*/</summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Id is required.")]
        public virtual int Id {
            get {
                return this._Id;
            }
            set {
                this._Id = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _Id;

        /// <summary>*
        /// There are no comments for Property ReiseId in the schema.*/</summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> ReiseId {
            get {
                return this._ReiseId;
            }
            set {
                this._ReiseId = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _ReiseId;

        /// <summary>*
        /// There are no comments for Property PersonID in the schema.*/</summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> PersonID {
            get {
                return this._PersonID;
            }
            set {
                this._PersonID = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _PersonID;

        /// <summary>*
        /// There are no comments for Property Personenname in the schema.*/</summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Personenname is required.")]
        public virtual string Personenname {
            get {
                return this._Personenname;
            }
            set {
                this._Personenname = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Personenname;

        /// <summary>*
        /// There are no comments for Property Bemerkungen in the schema.*/</summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Bemerkungen {
            get {
                return this._Bemerkungen;
            }
            set {
                this._Bemerkungen = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Bemerkungen;

        /// <summary>*
        /// There are no comments for Property TechDaten in the schema.*/</summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual TechDatenType TechDaten {
            get {
                return this._TechDaten;
            }
            set {
                this._TechDaten = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;

        /// <summary>*
        /// There are no comments for Property Eigenschaften in the schema.*/</summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Eigenschaften {
            get {
                return this._Eigenschaften;
            }
            set {
                this._Eigenschaften = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Eigenschaften;

        /// <summary>*
        /// There are no comments for Property Person in the schema.*/</summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Person is required.")]
        public virtual PersonenBase Person {
            get {
                return this._Person;
            }
            set {
                this._Person = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private PersonenBase _Person;

        /// <summary>*
        /// There are no comments for Property Reise in the schema.*/</summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Reise is required.")]
        public virtual Reisen Reise {
            get {
                return this._Reise;
            }
            set {
                this._Reise = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Reisen _Reise;
        #endregion
        public Reisende() {
        }
    }

    public partial class ReisezieleSingle : Microsoft.OData.Client.DataServiceQuerySingle<Reiseziele> {
        public ReisezieleSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }
        public ReisezieleSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }
        public ReisezieleSingle(Microsoft.OData.Client.DataServiceQuerySingle<Reiseziele> query) : 
                base(query) {
        }


        /// <summary>*
        /// There are no comments for Property StartAdresse in the schema.*/</summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual AdressenBaseSingle StartAdresse {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._StartAdresse == null)) {
                    this._StartAdresse = new AdressenBaseSingle(this.Context, this.GetPath("StartAdresse"));
                }
                return this._StartAdresse;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AdressenBaseSingle _StartAdresse;

        /// <summary>*
        /// There are no comments for Property ZielAdresse in the schema.*/</summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual AdressenBaseSingle ZielAdresse {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._ZielAdresse == null)) {
                    this._ZielAdresse = new AdressenBaseSingle(this.Context, this.GetPath("ZielAdresse"));
                }
                return this._ZielAdresse;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AdressenBaseSingle _ZielAdresse;

        /// <summary>*
        /// There are no comments for Property Reise in the schema.*/</summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual ReisenSingle Reise {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Reise == null)) {
                    this._Reise = new ReisenSingle(this.Context, this.GetPath("Reise"));
                }
                return this._Reise;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ReisenSingle _Reise;
    }

    /// <summary>*
    /// There are no comments for Reiseziele in the schema.*/</summary>
    [Microsoft.OData.Client.KeyAttribute("Id")]
    public partial class Reiseziele : Microsoft.OData.Client.BaseEntityType {
        /// <summary>
        /// Create a new Reiseziele object.
        /// </summary>
        /// <param name="ID">Initial value of Id.</param>
        /// <param name="bezeichnung">Initial value of Bezeichnung.</param>
        /// <param name="startAdresse">Initial value of StartAdresse.</param>
        /// <param name="reise">Initial value of Reise.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Reiseziele CreateReiseziele(int ID, string bezeichnung, AdressenBase startAdresse, Reisen reise) {
            Reiseziele reiseziele = new Reiseziele();
            reiseziele.Id = ID;
            reiseziele.Bezeichnung = bezeichnung;
            if ((startAdresse == null)) {
                throw new System.ArgumentNullException("startAdresse");
            }
            reiseziele.StartAdresse = startAdresse;
            if ((reise == null)) {
                throw new System.ArgumentNullException("reise");
            }
            reiseziele.Reise = reise;
            return reiseziele;
        }
        #region Properties
        /// <summary>*
        /// There are no comments for Property Id in the schema.*/</summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Id is required.")]
        public virtual int Id {
            get {
                return this._Id;
            }
            set {
                this._Id = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _Id;

        /// <summary>*
        /// There are no comments for Property ReiseId in the schema.*/</summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> ReiseId {
            get {
                return this._ReiseId;
            }
            set {
                this._ReiseId = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _ReiseId;

        /// <summary>*
        /// There are no comments for Property Positionsnummer in the schema.*/</summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Positionsnummer {
            get {
                return this._Positionsnummer;
            }
            set {
                this._Positionsnummer = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Positionsnummer;

        /// <summary>*
        /// There are no comments for Property Bezeichnung in the schema.*/</summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Bezeichnung is required.")]
        public virtual string Bezeichnung {
            get {
                return this._Bezeichnung;
            }
            set {
                this._Bezeichnung = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Bezeichnung;

        /// <summary>*
        /// There are no comments for Property Beförderungsmittel in the schema.*/</summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<Fahrtkostenarten> Beförderungsmittel {
            get {
                return this._Beförderungsmittel;
            }
            set {
                this._Beförderungsmittel = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<Fahrtkostenarten> _Beförderungsmittel;

        /// <summary>*
        /// There are no comments for Property RouteModus in the schema.*/</summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<BingTravelMode> RouteModus {
            get {
                return this._RouteModus;
            }
            set {
                this._RouteModus = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<BingTravelMode> _RouteModus;

        /// <summary>*
        /// There are no comments for Property RouteOptimierung in the schema.*/</summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<BingRouteOptimization> RouteOptimierung {
            get {
                return this._RouteOptimierung;
            }
            set {
                this._RouteOptimierung = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<BingRouteOptimization> _RouteOptimierung;

        /// <summary>*
        /// There are no comments for Property StartAdresseID in the schema.*/</summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> StartAdresseID {
            get {
                return this._StartAdresseID;
            }
            set {
                this._StartAdresseID = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _StartAdresseID;

        /// <summary>*
        /// There are no comments for Property ZielAdresseID in the schema.*/</summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> ZielAdresseID {
            get {
                return this._ZielAdresseID;
            }
            set {
                this._ZielAdresseID = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _ZielAdresseID;

        /// <summary>*
        /// There are no comments for Property Entfernung in the schema.*/</summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<decimal> Entfernung {
            get {
                return this._Entfernung;
            }
            set {
                this._Entfernung = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<decimal> _Entfernung;

        /// <summary>*
        /// There are no comments for Property Zeit in the schema.*/</summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<decimal> Zeit {
            get {
                return this._Zeit;
            }
            set {
                this._Zeit = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<decimal> _Zeit;

        /// <summary>*
        /// There are no comments for Property Route in the schema.*/</summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Route {
            get {
                return this._Route;
            }
            set {
                this._Route = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Route;

        /// <summary>*
        /// There are no comments for Property TechDaten in the schema.*/</summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual TechDatenType TechDaten {
            get {
                return this._TechDaten;
            }
            set {
                this._TechDaten = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;

        /// <summary>*
        /// There are no comments for Property Eigenschaften in the schema.*/</summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Eigenschaften {
            get {
                return this._Eigenschaften;
            }
            set {
                this._Eigenschaften = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Eigenschaften;

        /// <summary>*
        /// There are no comments for Property StartAdresse in the schema.*/</summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="StartAdresse is required.")]
        public virtual AdressenBase StartAdresse {
            get {
                return this._StartAdresse;
            }
            set {
                this._StartAdresse = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AdressenBase _StartAdresse;

        /// <summary>*
        /// There are no comments for Property ZielAdresse in the schema.*/</summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual AdressenBase ZielAdresse {
            get {
                return this._ZielAdresse;
            }
            set {
                this._ZielAdresse = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AdressenBase _ZielAdresse;

        /// <summary>*
        /// There are no comments for Property Reise in the schema.*/</summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Reise is required.")]
        public virtual Reisen Reise {
            get {
                return this._Reise;
            }
            set {
                this._Reise = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Reisen _Reise;
        #endregion
        public Reiseziele() {
        }
    }

    public partial class RelativerZeitraumType {
        /// <summary>*
        /// There are no comments for Einheit in the schema.*/</summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Einheit {
            get {
                return this._Einheit;
            }
            set {
                this._Einheit = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Einheit;

        /// <summary>*
        /// There are no comments for Wert in the schema.*/</summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<double> Wert {
            get {
                return this._Wert;
            }
            set {
                this._Wert = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<double> _Wert;
        public RelativerZeitraumType() {
        }
    }

    public partial class ResourcesSingle : Microsoft.OData.Client.DataServiceQuerySingle<Resources> {
        public ResourcesSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }
        public ResourcesSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }
        public ResourcesSingle(Microsoft.OData.Client.DataServiceQuerySingle<Resources> query) : 
                base(query) {
        }


        /// <summary>*
        /// There are no comments for Property Calendar in the schema.*/</summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<ResourcesCalendar> Calendar {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Calendar == null)) {
                    this._Calendar = this.Context.CreateQuery<ResourcesCalendar>(this.GetPath("Calendar"));
                }
                return this._Calendar;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<ResourcesCalendar> _Calendar;
    }

    /// <summary>*
    /// There are no comments for Resources in the schema.*/</summary>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public partial class Resources : Microsoft.OData.Client.BaseEntityType {
        /// <summary>
        /// Create a new Resources object.
        /// </summary>
        /// <param name="ID">Initial value of ID.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Resources CreateResources(string ID) {
            Resources resources = new Resources();
            resources.ID = ID;
            return resources;
        }
        #region Properties
        /// <summary>*
        /// There are no comments for Property ID in the schema.*/</summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="ID is required.")]
        public virtual string ID {
            get {
                return this._ID;
            }
            set {
                this._ID = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _ID;

        /// <summary>*
        /// There are no comments for Property Name in the schema.*/</summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Name {
            get {
                return this._Name;
            }
            set {
                this._Name = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Name;

        /// <summary>*
        /// There are no comments for Property Calendar in the schema.*/</summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<ResourcesCalendar> Calendar {
            get {
                return this._Calendar;
            }
            set {
                this._Calendar = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<ResourcesCalendar> _Calendar = new System.Collections.ObjectModel.Collection<ResourcesCalendar>();
        #endregion
        public Resources() {
        }
    }

    public partial class ResourcesActivitiesSingle : Microsoft.OData.Client.DataServiceQuerySingle<ResourcesActivities> {
        public ResourcesActivitiesSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }
        public ResourcesActivitiesSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }
        public ResourcesActivitiesSingle(Microsoft.OData.Client.DataServiceQuerySingle<ResourcesActivities> query) : 
                base(query) {
        }
    }
}
