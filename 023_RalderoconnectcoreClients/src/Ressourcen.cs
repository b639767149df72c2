namespace Raldero.connect.core.Clients {
    
    
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class Ressourcen : Microsoft.OData.Client.BaseEntityType {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _RessourcenartID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _ElternRessourceID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Bezeichnung;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Kürzel;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _BeschreibungKurz;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _BeschreibungLang;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _VerfügbarkeitsmodusStandard;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _AnzahlStandard;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _KreditorFirmaID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _KreditorPersonID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _DebitorFirmaID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _DebitorPersonID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _DebitorAnsprechpartnerID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _KreditorAnsprechpartnerID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Eigenschaften;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _ProduktId;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<FilterfelderRessourcenEinträge> _FilterfelderEinträge = new System.Collections.ObjectModel.Collection<FilterfelderRessourcenEinträge>();
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private FirmenBase _DebitorFirma;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private FirmenBase _KreditorFirma;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private PersonenBase _DebitorAnsprechpartner;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private PersonenBase _DebitorPerson;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private PersonenBase _KreditorAnsprechpartner;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private PersonenBase _KreditorPerson;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Produkte _Produkt;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Ressourcenarten _Ressourcenart;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<RessourcenVerfügbarkeiten> _Verfügbarkeiten = new System.Collections.ObjectModel.Collection<RessourcenVerfügbarkeiten>();
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<RessourcenZuweisung> _Zuweisung = new System.Collections.ObjectModel.Collection<RessourcenZuweisung>();
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Mietobjekte _Mietobjekt;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Ressourcen CreateRessourcen(int ID, string bezeichnung, TechDatenType techDaten, Ressourcenarten ressourcenart, Mietobjekte mietobjekt) {
            Ressourcen ressourcen = new Ressourcen();
            ressourcen.ID = ID;
            ressourcen.Bezeichnung = bezeichnung;
            if ((techDaten == null)) {
                throw new System.ArgumentNullException("techDaten");
            }
            ressourcen.TechDaten = techDaten;
            if ((ressourcenart == null)) {
                throw new System.ArgumentNullException("ressourcenart");
            }
            ressourcen.Ressourcenart = ressourcenart;
            if ((mietobjekt == null)) {
                throw new System.ArgumentNullException("mietobjekt");
            }
            ressourcen.Mietobjekt = mietobjekt;
            return ressourcen;
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="ID is required.")]
        public virtual int ID {
            get {
                return this._ID;
            }
            set {
                this._ID = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> RessourcenartID {
            get {
                return this._RessourcenartID;
            }
            set {
                this._RessourcenartID = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> ElternRessourceID {
            get {
                return this._ElternRessourceID;
            }
            set {
                this._ElternRessourceID = value;
            }
        }
        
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
        public virtual string Kürzel {
            get {
                return this._Kürzel;
            }
            set {
                this._Kürzel = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string BeschreibungKurz {
            get {
                return this._BeschreibungKurz;
            }
            set {
                this._BeschreibungKurz = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string BeschreibungLang {
            get {
                return this._BeschreibungLang;
            }
            set {
                this._BeschreibungLang = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> VerfügbarkeitsmodusStandard {
            get {
                return this._VerfügbarkeitsmodusStandard;
            }
            set {
                this._VerfügbarkeitsmodusStandard = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> AnzahlStandard {
            get {
                return this._AnzahlStandard;
            }
            set {
                this._AnzahlStandard = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> KreditorFirmaID {
            get {
                return this._KreditorFirmaID;
            }
            set {
                this._KreditorFirmaID = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> KreditorPersonID {
            get {
                return this._KreditorPersonID;
            }
            set {
                this._KreditorPersonID = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> DebitorFirmaID {
            get {
                return this._DebitorFirmaID;
            }
            set {
                this._DebitorFirmaID = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> DebitorPersonID {
            get {
                return this._DebitorPersonID;
            }
            set {
                this._DebitorPersonID = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="TechDaten is required.")]
        public virtual TechDatenType TechDaten {
            get {
                return this._TechDaten;
            }
            set {
                this._TechDaten = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> DebitorAnsprechpartnerID {
            get {
                return this._DebitorAnsprechpartnerID;
            }
            set {
                this._DebitorAnsprechpartnerID = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> KreditorAnsprechpartnerID {
            get {
                return this._KreditorAnsprechpartnerID;
            }
            set {
                this._KreditorAnsprechpartnerID = value;
            }
        }
        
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
        public virtual System.Nullable<int> ProduktId {
            get {
                return this._ProduktId;
            }
            set {
                this._ProduktId = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<FilterfelderRessourcenEinträge> FilterfelderEinträge {
            get {
                return this._FilterfelderEinträge;
            }
            set {
                this._FilterfelderEinträge = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual FirmenBase DebitorFirma {
            get {
                return this._DebitorFirma;
            }
            set {
                this._DebitorFirma = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual FirmenBase KreditorFirma {
            get {
                return this._KreditorFirma;
            }
            set {
                this._KreditorFirma = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual PersonenBase DebitorAnsprechpartner {
            get {
                return this._DebitorAnsprechpartner;
            }
            set {
                this._DebitorAnsprechpartner = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual PersonenBase DebitorPerson {
            get {
                return this._DebitorPerson;
            }
            set {
                this._DebitorPerson = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual PersonenBase KreditorAnsprechpartner {
            get {
                return this._KreditorAnsprechpartner;
            }
            set {
                this._KreditorAnsprechpartner = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual PersonenBase KreditorPerson {
            get {
                return this._KreditorPerson;
            }
            set {
                this._KreditorPerson = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Produkte Produkt {
            get {
                return this._Produkt;
            }
            set {
                this._Produkt = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Ressourcenart is required.")]
        public virtual Ressourcenarten Ressourcenart {
            get {
                return this._Ressourcenart;
            }
            set {
                this._Ressourcenart = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<RessourcenVerfügbarkeiten> Verfügbarkeiten {
            get {
                return this._Verfügbarkeiten;
            }
            set {
                this._Verfügbarkeiten = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<RessourcenZuweisung> Zuweisung {
            get {
                return this._Zuweisung;
            }
            set {
                this._Zuweisung = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Mietobjekt is required.")]
        public virtual Mietobjekte Mietobjekt {
            get {
                return this._Mietobjekt;
            }
            set {
                this._Mietobjekt = value;
            }
        }
    }
    
    /// <summary>
    /// Get an entity of type Raldero.connect.core.Clients.Ressourcenarten as Raldero.connect.core.Clients.RessourcenartenSingle specified by key from an entity set
    /// </summary>
    public class RessourcenartenSingle : Microsoft.OData.Client.DataServiceQuerySingle<Raldero.connect.core.Clients.Ressourcenarten> {
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.FilterfelderRessourcenarten> _Filterfelder;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Raldero.connect.core.Clients.MandantenSingle _Mandant;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Raldero.connect.core.Clients.ProdukteSingle _Produkt;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.Ressourcen> _Ressourcen;
        
        /// <summary>
        /// Initialize a new RessourcenartenSingle object.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public RessourcenartenSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }
        
        /// <summary>
        /// Initialize a new RessourcenartenSingle object.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public RessourcenartenSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }
        
        /// <summary>
        /// Initialize a new RessourcenartenSingle object.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public RessourcenartenSingle(Microsoft.OData.Client.DataServiceQuerySingle<Raldero.connect.core.Clients.Ressourcenarten> query) : 
                base(query) {
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.FilterfelderRessourcenarten> Filterfelder {
            get {
                if ((IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Filterfelder == null)) {
                    this._Filterfelder = this.Context.CreateQuery<Raldero.connect.core.Clients.FilterfelderRessourcenarten>(GetPath("Filterfelder"));
                }
                return this._Filterfelder;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Raldero.connect.core.Clients.MandantenSingle Mandant {
            get {
                if ((IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Mandant == null)) {
                    this._Mandant = new Raldero.connect.core.Clients.MandantenSingle(Context, GetPath("Mandant"));
                }
                return this._Mandant;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Raldero.connect.core.Clients.ProdukteSingle Produkt {
            get {
                if ((IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Produkt == null)) {
                    this._Produkt = new Raldero.connect.core.Clients.ProdukteSingle(Context, GetPath("Produkt"));
                }
                return this._Produkt;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.Ressourcen> Ressourcen {
            get {
                if ((IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Ressourcen == null)) {
                    this._Ressourcen = Context.CreateQuery<Raldero.connect.core.Clients.Ressourcen>(GetPath("Ressourcen"));
                }
                return this._Ressourcen;
            }
        }
    }
    
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class Ressourcenarten : Microsoft.OData.Client.BaseEntityType {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _MandantID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _InternEnumID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Bezeichnung;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Beschreibung;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Eigenschaften;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _ElternRessourcenartId;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _ProduktId;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Mandanten _Mandant;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Produkte _Produkt;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<FilterfelderRessourcenarten> _Filterfelder = new System.Collections.ObjectModel.Collection<FilterfelderRessourcenarten>();
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<Ressourcen> _Ressourcen = new System.Collections.ObjectModel.Collection<Ressourcen>();
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Ressourcenarten CreateRessourcenarten(int ID, string bezeichnung) {
            Ressourcenarten ressourcenarten = new Ressourcenarten();
            ressourcenarten.ID = ID;
            ressourcenarten.Bezeichnung = bezeichnung;
            return ressourcenarten;
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="ID is required.")]
        public virtual int ID {
            get {
                return this._ID;
            }
            set {
                this._ID = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> MandantID {
            get {
                return this._MandantID;
            }
            set {
                this._MandantID = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> InternEnumID {
            get {
                return this._InternEnumID;
            }
            set {
                this._InternEnumID = value;
            }
        }
        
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
        public virtual string Beschreibung {
            get {
                return this._Beschreibung;
            }
            set {
                this._Beschreibung = value;
            }
        }
        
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
        public virtual string Eigenschaften {
            get {
                return this._Eigenschaften;
            }
            set {
                this._Eigenschaften = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> ElternRessourcenartId {
            get {
                return this._ElternRessourcenartId;
            }
            set {
                this._ElternRessourcenartId = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> ProduktId {
            get {
                return this._ProduktId;
            }
            set {
                this._ProduktId = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<FilterfelderRessourcenarten> Filterfelder {
            get {
                return this._Filterfelder;
            }
            set {
                this._Filterfelder = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Mandanten Mandant {
            get {
                return this._Mandant;
            }
            set {
                this._Mandant = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Produkte Produkt {
            get {
                return this._Produkt;
            }
            set {
                this._Produkt = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Ressourcen> Ressourcen {
            get {
                return this._Ressourcen;
            }
            set {
                this._Ressourcen = value;
            }
        }
    }
    
    /// <summary>
    /// Get an entity of type Raldero.connect.core.Clients.RessourcenVerfügbarkeiten as Raldero.connect.core.Clients.RessourcenVerfügbarkeitenSingle specified by key from an entity set
    /// </summary>
    public class RessourcenVerfügbarkeitenSingle : Microsoft.OData.Client.DataServiceQuerySingle<Raldero.connect.core.Clients.RessourcenVerfügbarkeiten> {
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Raldero.connect.core.Clients.RessourcenSingle _Ressource;
        
        /// <summary>
        /// Initialize a new RessourcenVerfügbarkeitenSingle object.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public RessourcenVerfügbarkeitenSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }
        
        /// <summary>
        /// Initialize a new RessourcenVerfügbarkeitenSingle object.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public RessourcenVerfügbarkeitenSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }
        
        /// <summary>
        /// Initialize a new RessourcenVerfügbarkeitenSingle object.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public RessourcenVerfügbarkeitenSingle(Microsoft.OData.Client.DataServiceQuerySingle<Raldero.connect.core.Clients.RessourcenVerfügbarkeiten> query) : 
                base(query) {
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Raldero.connect.core.Clients.RessourcenSingle Ressource {
            get {
                if ((IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Ressource == null)) {
                    this._Ressource = new Raldero.connect.core.Clients.RessourcenSingle(Context, GetPath("Ressource"));
                }
                return this._Ressource;
            }
        }
    }
}
