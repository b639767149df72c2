#pragma warning disable 1591

namespace Raldero.connect.core.Clients {
    /// <summary>
    /// There are no comments for ResourcesActivities in the schema.
    /// </summary>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class ResourcesActivities : Microsoft.OData.Client.BaseEntityType {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _ID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.DateTimeOffset> _Start;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.DateTimeOffset> _End;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _OwningResourceId;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _StartTimeZoneId;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _EndTimeZoneId;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _OwningCalendarId;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _IsTimeZoneNeutral;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Recurrence;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.DateTimeOffset> _MaxOccurrenceDateTime;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _RootActivityId;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.DateTimeOffset> _OriginalOccurrenceStart;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.DateTimeOffset> _OriginalOccurrenceEnd;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _IsOccurrenceDeleted;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _VariantProperties;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _RecurrenceVersion;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _ReminderEnabled;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.TimeSpan> _ReminderInterval2;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Reminder;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Subject;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Location;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Description;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _IsVisible;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _IsLocked;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.DateTimeOffset> _LastModifiedTime;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _PercentComplete;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Categories;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _ReminderInterval;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static ResourcesActivities CreateResourcesActivities(string ID)
        {
            ResourcesActivities resourcesActivities = new ResourcesActivities();
            resourcesActivities.ID = ID;
            return resourcesActivities;
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="ID is required.")]
        public virtual string ID {
            get {
                return this._ID;
            }
            set {
                this._ID = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.DateTimeOffset> Start {
            get {
                return this._Start;
            }
            set {
                this._Start = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.DateTimeOffset> End {
            get {
                return this._End;
            }
            set {
                this._End = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string OwningResourceId {
            get {
                return this._OwningResourceId;
            }
            set {
                this._OwningResourceId = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string StartTimeZoneId {
            get {
                return this._StartTimeZoneId;
            }
            set {
                this._StartTimeZoneId = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string EndTimeZoneId {
            get {
                return this._EndTimeZoneId;
            }
            set {
                this._EndTimeZoneId = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string OwningCalendarId {
            get {
                return this._OwningCalendarId;
            }
            set {
                this._OwningCalendarId = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> IsTimeZoneNeutral {
            get {
                return this._IsTimeZoneNeutral;
            }
            set {
                this._IsTimeZoneNeutral = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Recurrence {
            get {
                return this._Recurrence;
            }
            set {
                this._Recurrence = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.DateTimeOffset> MaxOccurrenceDateTime {
            get {
                return this._MaxOccurrenceDateTime;
            }
            set {
                this._MaxOccurrenceDateTime = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string RootActivityId {
            get {
                return this._RootActivityId;
            }
            set {
                this._RootActivityId = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.DateTimeOffset> OriginalOccurrenceStart {
            get {
                return this._OriginalOccurrenceStart;
            }
            set {
                this._OriginalOccurrenceStart = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.DateTimeOffset> OriginalOccurrenceEnd {
            get {
                return this._OriginalOccurrenceEnd;
            }
            set {
                this._OriginalOccurrenceEnd = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> IsOccurrenceDeleted {
            get {
                return this._IsOccurrenceDeleted;
            }
            set {
                this._IsOccurrenceDeleted = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<long> VariantProperties {
            get {
                return this._VariantProperties;
            }
            set {
                this._VariantProperties = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> RecurrenceVersion {
            get {
                return this._RecurrenceVersion;
            }
            set {
                this._RecurrenceVersion = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> ReminderEnabled {
            get {
                return this._ReminderEnabled;
            }
            set {
                this._ReminderEnabled = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.TimeSpan> ReminderInterval2 {
            get {
                return this._ReminderInterval2;
            }
            set {
                this._ReminderInterval2 = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Reminder {
            get {
                return this._Reminder;
            }
            set {
                this._Reminder = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Subject {
            get {
                return this._Subject;
            }
            set {
                this._Subject = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Location {
            get {
                return this._Location;
            }
            set {
                this._Location = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Description {
            get {
                return this._Description;
            }
            set {
                this._Description = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> IsVisible {
            get {
                return this._IsVisible;
            }
            set {
                this._IsVisible = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> IsLocked {
            get {
                return this._IsLocked;
            }
            set {
                this._IsLocked = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.DateTimeOffset> LastModifiedTime {
            get {
                return this._LastModifiedTime;
            }
            set {
                this._LastModifiedTime = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> PercentComplete {
            get {
                return this._PercentComplete;
            }
            set {
                this._PercentComplete = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Categories {
            get {
                return this._Categories;
            }
            set {
                this._Categories = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<long> ReminderInterval {
            get {
                return this._ReminderInterval;
            }
            set {
                this._ReminderInterval = value;
            }
        }
    }
    
    /// <summary>
    /// There are no comments for ResourcesCalendarSingle in the schema.
    /// </summary>
    public class ResourcesCalendarSingle : Microsoft.OData.Client.DataServiceQuerySingle<ResourcesCalendar> {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ResourcesSingle _Resource;
        
        /// <summary>
        /// Initialize a new ResourcesCalendarSingle object.
        /// </summary>
        public ResourcesCalendarSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }
        
        /// <summary>
        /// Initialize a new ResourcesCalendarSingle object.
        /// </summary>
        public ResourcesCalendarSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }
        
        /// <summary>
        /// Initialize a new ResourcesCalendarSingle object.
        /// </summary>
        public ResourcesCalendarSingle(Microsoft.OData.Client.DataServiceQuerySingle<ResourcesCalendar> query) : 
                base(query) {
        }
        
        /// <summary>
        /// There are no comments for Raldero.connect.core.Clients.ResourcesSingle Resource in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual ResourcesSingle Resource {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Resource == null)) {
                    this._Resource = new ResourcesSingle(this.Context, this.GetPath("Resource"));
                }
                return this._Resource;
            }
        }
    }
    
    /// <summary>
    /// There are no comments for ResourcesCalendar in the schema.
    /// </summary>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class ResourcesCalendar : Microsoft.OData.Client.BaseEntityType {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _ID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _OwningResourceID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Name;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _BaseColor;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Resources _Resource;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static ResourcesCalendar CreateResourcesCalendar(string ID, string owningResourceID, Resources resource)
        {
            ResourcesCalendar resourcesCalendar = new ResourcesCalendar();
            resourcesCalendar.ID = ID;
            resourcesCalendar.OwningResourceID = owningResourceID;
            if ((resource == null))
            {
                throw new System.ArgumentNullException("resource");
            }
            resourcesCalendar.Resource = resource;
            return resourcesCalendar;
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="ID is required.")]
        public virtual string ID {
            get {
                return this._ID;
            }
            set {
                this._ID = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="OwningResourceID is required.")]
        public virtual string OwningResourceID {
            get {
                return this._OwningResourceID;
            }
            set {
                this._OwningResourceID = value;
            }
        }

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
        public virtual string BaseColor {
            get {
                return this._BaseColor;
            }
            set {
                this._BaseColor = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="Resource is required.")]
        public virtual Resources Resource {
            get {
                return this._Resource;
            }
            set {
                this._Resource = value;
            }
        }
    }

    /// <summary>
    /// There are no comments for Raldero.connect.core.Clients.RessourcenSingle in the schema.
    /// </summary>
    public class RessourcenSingle : Microsoft.OData.Client.DataServiceQuerySingle<Ressourcen> {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<FilterfelderRessourcenEinträge> _FilterfelderEinträge;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private FirmenBaseSingle _DebitorFirma;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private FirmenBaseSingle _KreditorFirma;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private PersonenBaseSingle _DebitorAnsprechpartner;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private PersonenBaseSingle _DebitorPerson;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private PersonenBaseSingle _KreditorAnsprechpartner;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private PersonenBaseSingle _KreditorPerson;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ProdukteSingle _Produkt;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private RessourcenartenSingle _Ressourcenart;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<RessourcenVerfügbarkeiten> _Verfügbarkeiten;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<RessourcenZuweisung> _Zuweisung;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private MietobjekteSingle _Mietobjekt;
        
        /// <summary>
        /// Initialize a new RessourcenSingle object.
        /// </summary>
        public RessourcenSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }
        
        /// <summary>
        /// Initialize a new RessourcenSingle object.
        /// </summary>
        public RessourcenSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }
        
        /// <summary>
        /// Initialize a new RessourcenSingle object.
        /// </summary>
        public RessourcenSingle(Microsoft.OData.Client.DataServiceQuerySingle<Ressourcen> query) : 
                base(query) {
        }
        
        /// <summary>
        /// There are no comments for FilterfelderEinträge in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<FilterfelderRessourcenEinträge> FilterfelderEinträge {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._FilterfelderEinträge == null)) {
                    this._FilterfelderEinträge = this.Context.CreateQuery<FilterfelderRessourcenEinträge>(this.GetPath("FilterfelderEinträge"));
                }
                return this._FilterfelderEinträge;
            }
        }
        
        /// <summary>
        /// There are no comments for Raldero.connect.core.Clients.FirmenBaseSingle DebitorFirma in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual FirmenBaseSingle DebitorFirma {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._DebitorFirma == null)) {
                    this._DebitorFirma = new FirmenBaseSingle(this.Context, this.GetPath("DebitorFirma"));
                }
                return this._DebitorFirma;
            }
        }
        
        /// <summary>
        /// There are no comments for Raldero.connect.core.Clients.FirmenBaseSingle KreditorFirma in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual FirmenBaseSingle KreditorFirma {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._KreditorFirma == null)) {
                    this._KreditorFirma = new FirmenBaseSingle(this.Context, this.GetPath("KreditorFirma"));
                }
                return this._KreditorFirma;
            }
        }
        
        /// <summary>
        /// There are no comments for Raldero.connect.core.Clients.PersonenBaseSingle DebitorAnsprechpartner in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual PersonenBaseSingle DebitorAnsprechpartner {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._DebitorAnsprechpartner == null)) {
                    this._DebitorAnsprechpartner = new PersonenBaseSingle(this.Context, this.GetPath("DebitorAnsprechpartner"));
                }
                return this._DebitorAnsprechpartner;
            }
        }
        
        /// <summary>
        /// There are no comments for Raldero.connect.core.Clients.PersonenBaseSingle DebitorPerson in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual PersonenBaseSingle DebitorPerson {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._DebitorPerson == null)) {
                    this._DebitorPerson = new PersonenBaseSingle(this.Context, this.GetPath("DebitorPerson"));
                }
                return this._DebitorPerson;
            }
        }
        
        /// <summary>
        /// There are no comments for Raldero.connect.core.Clients.PersonenBaseSingle KreditorAnsprechpartner in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual PersonenBaseSingle KreditorAnsprechpartner {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._KreditorAnsprechpartner == null)) {
                    this._KreditorAnsprechpartner = new PersonenBaseSingle(this.Context, this.GetPath("KreditorAnsprechpartner"));
                }
                return this._KreditorAnsprechpartner;
            }
        }
        
        /// <summary>
        /// There are no comments for Raldero.connect.core.Clients.PersonenBaseSingle KreditorPerson in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual PersonenBaseSingle KreditorPerson {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._KreditorPerson == null)) {
                    this._KreditorPerson = new PersonenBaseSingle(this.Context, this.GetPath("KreditorPerson"));
                }
                return this._KreditorPerson;
            }
        }
        
        /// <summary>
        /// There are no comments for Raldero.connect.core.Clients.ProdukteSingle Produkt in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual ProdukteSingle Produkt {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Produkt == null)) {
                    this._Produkt = new ProdukteSingle(this.Context, this.GetPath("Produkt"));
                }
                return this._Produkt;
            }
        }
        
        /// <summary>
        /// There are no comments for Raldero.connect.core.Clients.RessourcenartenSingle Ressourcenart in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual RessourcenartenSingle Ressourcenart {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Ressourcenart == null)) {
                    this._Ressourcenart = new RessourcenartenSingle(this.Context, this.GetPath("Ressourcenart"));
                }
                return this._Ressourcenart;
            }
        }
        
        /// <summary>
        /// There are no comments for Verfügbarkeiten in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<RessourcenVerfügbarkeiten> Verfügbarkeiten {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Verfügbarkeiten == null)) {
                    this._Verfügbarkeiten = this.Context.CreateQuery<RessourcenVerfügbarkeiten>(this.GetPath("Verfügbarkeiten"));
                }
                return this._Verfügbarkeiten;
            }
        }
        
        /// <summary>
        /// There are no comments for Zuweisung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<RessourcenZuweisung> Zuweisung {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Zuweisung == null)) {
                    this._Zuweisung = this.Context.CreateQuery<RessourcenZuweisung>(this.GetPath("Zuweisung"));
                }
                return this._Zuweisung;
            }
        }
        
        /// <summary>
        /// There are no comments for Raldero.connect.core.Clients.MietobjekteSingle Mietobjekt in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual MietobjekteSingle Mietobjekt {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Mietobjekt == null)) {
                    this._Mietobjekt = new MietobjekteSingle(this.Context, this.GetPath("Mietobjekt"));
                }
                return this._Mietobjekt;
            }
        }
    }
}

#pragma warning restore 1591
