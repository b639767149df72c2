namespace Raldero.connect.core.Clients {
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Xml.Serialization;
    using System.Diagnostics.CodeAnalysis;
    
    /// <summary>
    /// There are no comments for Raldero.connect.core.Clients.Krankenkassen in the schema.
    /// </summary>
    /// <KeyProperties>
    /// ID
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class Krankenkassen : Microsoft.OData.Client.BaseEntityType {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Satzkennung;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<long> _Betriebsnummer;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<System.DateTimeOffset> _GültigkeitVon;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Organisationsart;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<long> _NachfolgeBNR;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<System.DateTimeOffset> _GültigkeitBis;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<long> _DatenannahmestelleBNR;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<long> _WeiterleitungsstelleBNR;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<long> _EntschluesselungsberechtigungBNR;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Kurznahme;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Name1;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Name2;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Name3;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _AdresseAnschrift;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _AdressePlz;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _AdresseOrt;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _PostfachAnschrift;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _PostfachPlz;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _PostfachOrt;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _EMail;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _FTAM;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _Kassenart;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<System.DateTimeOffset> _LetzteÄnderung;

        /// <summary>
        /// Create a new Krankenkassen object.
        /// </summary>
        /// <param name="ID">Initial value of the ID property.</param>
        /// <param name="satzkennung">Initial value of the Satzkennung property.</param>
        /// <param name="organisationsart">Initial value of the Organisationsart property.</param>
        /// <param name="kurznahme">Initial value of the Kurznahme property.</param>
        /// <param name="name1">Initial value of the Name1 property.</param>
        /// <param name="adresseAnschrift">Initial value of the AdresseAnschrift property.</param>
        /// <param name="adressePlz">Initial value of the AdressePlz property.</param>
        /// <param name="adresseOrt">Initial value of the AdresseOrt property.</param>
        /// <param name="postfachAnschrift">Initial value of the PostfachAnschrift property.</param>
        /// <param name="postfachPlz">Initial value of the PostfachPlz property.</param>
        /// <param name="postfachOrt">Initial value of the PostfachOrt property.</param>
        /// <param name="eMail">Initial value of the EMail property.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Krankenkassen CreateKrankenkassen(int ID, string satzkennung, string organisationsart, string kurznahme, string name1, string adresseAnschrift, string adressePlz, string adresseOrt, string postfachAnschrift, string postfachPlz, string postfachOrt, string eMail) {
            Krankenkassen krankenkassen = new Krankenkassen();
            krankenkassen.ID = ID;
            krankenkassen.Satzkennung = satzkennung;
            krankenkassen.Organisationsart = organisationsart;
            krankenkassen.Kurznahme = kurznahme;
            krankenkassen.Name1 = name1;
            krankenkassen.AdresseAnschrift = adresseAnschrift;
            krankenkassen.AdressePlz = adressePlz;
            krankenkassen.AdresseOrt = adresseOrt;
            krankenkassen.PostfachAnschrift = postfachAnschrift;
            krankenkassen.PostfachPlz = postfachPlz;
            krankenkassen.PostfachOrt = postfachOrt;
            krankenkassen.EMail = eMail;
            return krankenkassen;
        }
        /// <summary>
        /// There are no comments for Property ID in the schema.
        /// </summary>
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
        /// <summary>
        /// There are no comments for Property Satzkennung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Satzkennung is required.")]
        public virtual string Satzkennung {
            get {
                return this._Satzkennung;
            }
            set {
                this._Satzkennung = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Betriebsnummer in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<long> Betriebsnummer {
            get {
                return this._Betriebsnummer;
            }
            set {
                this._Betriebsnummer = value;
            }
        }
        /// <summary>
        /// There are no comments for Property GültigkeitVon in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<System.DateTimeOffset> GültigkeitVon {
            get {
                return this._GültigkeitVon;
            }
            set {
                this._GültigkeitVon = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Organisationsart in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Organisationsart is required.")]
        public virtual string Organisationsart {
            get {
                return this._Organisationsart;
            }
            set {
                this._Organisationsart = value;
            }
        }
        /// <summary>
        /// There are no comments for Property NachfolgeBNR in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<long> NachfolgeBNR {
            get {
                return this._NachfolgeBNR;
            }
            set {
                this._NachfolgeBNR = value;
            }
        }
        /// <summary>
        /// There are no comments for Property GültigkeitBis in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<System.DateTimeOffset> GültigkeitBis {
            get {
                return this._GültigkeitBis;
            }
            set {
                this._GültigkeitBis = value;
            }
        }
        /// <summary>
        /// There are no comments for Property DatenannahmestelleBNR in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<long> DatenannahmestelleBNR {
            get {
                return this._DatenannahmestelleBNR;
            }
            set {
                this._DatenannahmestelleBNR = value;
            }
        }
        /// <summary>
        /// There are no comments for Property WeiterleitungsstelleBNR in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<long> WeiterleitungsstelleBNR {
            get {
                return this._WeiterleitungsstelleBNR;
            }
            set {
                this._WeiterleitungsstelleBNR = value;
            }
        }
        /// <summary>
        /// There are no comments for Property EntschluesselungsberechtigungBNR in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<long> EntschluesselungsberechtigungBNR {
            get {
                return this._EntschluesselungsberechtigungBNR;
            }
            set {
                this._EntschluesselungsberechtigungBNR = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Kurznahme in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Kurznahme is required.")]
        public virtual string Kurznahme {
            get {
                return this._Kurznahme;
            }
            set {
                this._Kurznahme = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Name1 in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Name1 is required.")]
        public virtual string Name1 {
            get {
                return this._Name1;
            }
            set {
                this._Name1 = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Name2 in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Name2 {
            get {
                return this._Name2;
            }
            set {
                this._Name2 = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Name3 in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Name3 {
            get {
                return this._Name3;
            }
            set {
                this._Name3 = value;
            }
        }
        /// <summary>
        /// There are no comments for Property AdresseAnschrift in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="AdresseAnschrift is required.")]
        public virtual string AdresseAnschrift {
            get {
                return this._AdresseAnschrift;
            }
            set {
                this._AdresseAnschrift = value;
            }
        }
        /// <summary>
        /// There are no comments for Property AdressePlz in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="AdressePlz is required.")]
        public virtual string AdressePlz {
            get {
                return this._AdressePlz;
            }
            set {
                this._AdressePlz = value;
            }
        }
        /// <summary>
        /// There are no comments for Property AdresseOrt in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="AdresseOrt is required.")]
        public virtual string AdresseOrt {
            get {
                return this._AdresseOrt;
            }
            set {
                this._AdresseOrt = value;
            }
        }
        /// <summary>
        /// There are no comments for Property PostfachAnschrift in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="PostfachAnschrift is required.")]
        public virtual string PostfachAnschrift {
            get {
                return this._PostfachAnschrift;
            }
            set {
                this._PostfachAnschrift = value;
            }
        }
        /// <summary>
        /// There are no comments for Property PostfachPlz in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="PostfachPlz is required.")]
        public virtual string PostfachPlz {
            get {
                return this._PostfachPlz;
            }
            set {
                this._PostfachPlz = value;
            }
        }
        /// <summary>
        /// There are no comments for Property PostfachOrt in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="PostfachOrt is required.")]
        public virtual string PostfachOrt {
            get {
                return this._PostfachOrt;
            }
            set {
                this._PostfachOrt = value;
            }
        }
        /// <summary>
        /// There are no comments for Property EMail in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="EMail is required.")]
        public virtual string EMail {
            get {
                return this._EMail;
            }
            set {
                this._EMail = value;
            }
        }
        /// <summary>
        /// There are no comments for Property FTAM in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string FTAM {
            get {
                return this._FTAM;
            }
            set {
                this._FTAM = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Kassenart in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> Kassenart {
            get {
                return this._Kassenart;
            }
            set {
                this._Kassenart = value;
            }
        }
        /// <summary>
        /// There are no comments for Property LetzteÄnderung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<System.DateTimeOffset> LetzteÄnderung {
            get {
                return this._LetzteÄnderung;
            }
            set {
                this._LetzteÄnderung = value;
            }
        }
    }
    /// <summary>
    /// There are no comments for Raldero.connect.core.Clients.KundeTyp in the schema.
    /// </summary>
    public class KundeTyp {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Arbeitsamtsnummer;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<System.Guid> _CoSachID;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _Geschlecht;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Kundennummer;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Name;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Vorname;
        /// <summary>
        /// There are no comments for Property Arbeitsamtsnummer in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Arbeitsamtsnummer {
            get {
                return this._Arbeitsamtsnummer;
            }
            set {
                this._Arbeitsamtsnummer = value;
            }
        }
        /// <summary>
        /// There are no comments for Property CoSachID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<System.Guid> CoSachID {
            get {
                return this._CoSachID;
            }
            set {
                this._CoSachID = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Geschlecht in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> Geschlecht {
            get {
                return this._Geschlecht;
            }
            set {
                this._Geschlecht = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Kundennummer in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Kundennummer {
            get {
                return this._Kundennummer;
            }
            set {
                this._Kundennummer = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Name in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Name {
            get {
                return this._Name;
            }
            set {
                this._Name = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Vorname in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Vorname {
            get {
                return this._Vorname;
            }
            set {
                this._Vorname = value;
            }
        }
    }
    /// <summary>
    /// Class representing a possibly single element of type &quot;Raldero.connect.core.Clients.Laender&quot;.
    /// </summary>
    public class LaenderSingle : Microsoft.OData.Client.DataServiceQuerySingle<Laender> {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Bundeslaender> _Bundesländer;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<AdressenBase> _AdressenBase;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Feiertage> _Feiertage;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Staatsangehörigkeiten> _Staatsangehörigkeiten;

        /// <summary>
        /// Initializes a new instance of the LaenderSingle class.
        /// </summary>
        /// <param name="context">Context that contains the entity set.</param>
        /// <param name="path">Path that describes the entity set and expansion used for the possibly single element.</param>
        public LaenderSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }
        
        /// <summary>
        /// Initializes a new instance of the LaenderSingle class.
        /// </summary>
        /// <param name="context">Context that contains the entity set.</param>
        /// <param name="path">Path that describes the entity set and expansion used for the possibly single element.</param>
        /// <param name="isComposable">Specifies whether the new query object is composable.</param>
        public LaenderSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }
        
        /// <summary>
        /// Initializes a new instance of the LaenderSingle class.
        /// </summary>
        /// <param name="query">Query that provides path and context instances to new query.</param>
        public LaenderSingle(Microsoft.OData.Client.DataServiceQuerySingle<Laender> query) : 
                base(query) {
        }
        /// <summary>
        /// There are no comments for Bundesländer in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Bundeslaender> Bundesländer {
            get {
                if ((base.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Bundesländer == null)) {
                    this._Bundesländer = base.Context.CreateQuery<Bundeslaender>(GetPath("Bundesländer"));
                }
                return this._Bundesländer;
            }
        }
        /// <summary>
        /// There are no comments for AdressenBase in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<AdressenBase> AdressenBase {
            get {
                if ((base.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._AdressenBase == null)) {
                    this._AdressenBase = base.Context.CreateQuery<AdressenBase>(GetPath("AdressenBase"));
                }
                return this._AdressenBase;
            }
        }
        /// <summary>
        /// There are no comments for Feiertage in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Feiertage> Feiertage {
            get {
                if ((base.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Feiertage == null)) {
                    this._Feiertage = base.Context.CreateQuery<Feiertage>(GetPath("Feiertage"));
                }
                return this._Feiertage;
            }
        }
        /// <summary>
        /// There are no comments for Staatsangehörigkeiten in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Staatsangehörigkeiten> Staatsangehörigkeiten {
            get {
                if ((base.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Staatsangehörigkeiten == null)) {
                    this._Staatsangehörigkeiten = base.Context.CreateQuery<Staatsangehörigkeiten>(GetPath("Staatsangehörigkeiten"));
                }
                return this._Staatsangehörigkeiten;
            }
        }
    }
    /// <summary>
    /// There are no comments for Raldero.connect.core.Clients.Laender in the schema.
    /// </summary>
    /// <KeyProperties>
    /// ID
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class Laender : Microsoft.OData.Client.BaseEntityType {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Kurzname;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Name;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Adjektiv;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _StaatsangehörigkeitM;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _StaatsangehörigkeitW;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Code2;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Code3;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _InGeCode;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<bool> _HatBundesland;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _NameBundesland;

        /// <summary>
        /// Create a new Laender object.
        /// </summary>
        /// <param name="ID">Initial value of the ID property.</param>
        /// <param name="kurzname">Initial value of the Kurzname property.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Laender CreateLaender(int ID, string kurzname) {
            Laender laender = new Laender();
            laender.ID = ID;
            laender.Kurzname = kurzname;
            return laender;
        }
        /// <summary>
        /// There are no comments for Property ID in the schema.
        /// </summary>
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
        /// <summary>
        /// There are no comments for Property Kurzname in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Kurzname is required.")]
        public virtual string Kurzname {
            get {
                return this._Kurzname;
            }
            set {
                this._Kurzname = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Name in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Name {
            get {
                return this._Name;
            }
            set {
                this._Name = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Adjektiv in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Adjektiv {
            get {
                return this._Adjektiv;
            }
            set {
                this._Adjektiv = value;
            }
        }
        /// <summary>
        /// There are no comments for Property StaatsangehörigkeitM in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string StaatsangehörigkeitM {
            get {
                return this._StaatsangehörigkeitM;
            }
            set {
                this._StaatsangehörigkeitM = value;
            }
        }
        /// <summary>
        /// There are no comments for Property StaatsangehörigkeitW in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string StaatsangehörigkeitW {
            get {
                return this._StaatsangehörigkeitW;
            }
            set {
                this._StaatsangehörigkeitW = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Code2 in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Code2 {
            get {
                return this._Code2;
            }
            set {
                this._Code2 = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Code3 in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Code3 {
            get {
                return this._Code3;
            }
            set {
                this._Code3 = value;
            }
        }
        /// <summary>
        /// There are no comments for Property InGeCode in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> InGeCode {
            get {
                return this._InGeCode;
            }
            set {
                this._InGeCode = value;
            }
        }
        /// <summary>
        /// There are no comments for Property HatBundesland in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<bool> HatBundesland {
            get {
                return this._HatBundesland;
            }
            set {
                this._HatBundesland = value;
            }
        }
        /// <summary>
        /// There are no comments for Property NameBundesland in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string NameBundesland {
            get {
                return this._NameBundesland;
            }
            set {
                this._NameBundesland = value;
            }
        }
        /// <summary>
        /// There are no comments for Raldero.connect.core.Clients.Laender.Bundesländer in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Bundeslaender> Bundesländer {
            get {
                return this._Bundesländer;
            }
            set {
                this._Bundesländer = value;
            }
        }
        /// <summary>
        /// There are no comments for Raldero.connect.core.Clients.Laender.AdressenBase in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<AdressenBase> AdressenBase {
            get {
                return this._AdressenBase;
            }
            set {
                this._AdressenBase = value;
            }
        }
        /// <summary>
        /// There are no comments for Raldero.connect.core.Clients.Laender.Feiertage in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Feiertage> Feiertage {
            get {
                return this._Feiertage;
            }
            set {
                this._Feiertage = value;
            }
        }
        /// <summary>
        /// There are no comments for Raldero.connect.core.Clients.Laender.Staatsangehörigkeiten in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Staatsangehörigkeiten> Staatsangehörigkeiten {
            get {
                return this._Staatsangehörigkeiten;
            }
            set {
                this._Staatsangehörigkeiten = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<Bundeslaender> _Bundesländer = new System.Collections.ObjectModel.Collection<Bundeslaender>();
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<AdressenBase> _AdressenBase = new System.Collections.ObjectModel.Collection<AdressenBase>();
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<Feiertage> _Feiertage = new System.Collections.ObjectModel.Collection<Feiertage>();
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<Staatsangehörigkeiten> _Staatsangehörigkeiten = new System.Collections.ObjectModel.Collection<Staatsangehörigkeiten>();
    }
    /// <summary>
    /// Class representing a possibly single element of type &quot;Raldero.connect.core.Clients.Lehrmittel&quot;.
    /// </summary>
    public class LehrmittelSingle : Microsoft.OData.Client.DataServiceQuerySingle<Lehrmittel> {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<AuftraegeLehrmittel> _AuftraegeLehrmittel;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private MandantenSingle _Mandant;

        /// <summary>
        /// Initializes a new instance of the LehrmittelSingle class.
        /// </summary>
        /// <param name="context">Context that contains the entity set.</param>
        /// <param name="path">Path that describes the entity set and expansion used for the possibly single element.</param>
        public LehrmittelSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }
        
        /// <summary>
        /// Initializes a new instance of the LehrmittelSingle class.
        /// </summary>
        /// <param name="context">Context that contains the entity set.</param>
        /// <param name="path">Path that describes the entity set and expansion used for the possibly single element.</param>
        /// <param name="isComposable">Specifies whether the new query object is composable.</param>
        public LehrmittelSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }
        
        /// <summary>
        /// Initializes a new instance of the LehrmittelSingle class.
        /// </summary>
        /// <param name="query">Query that provides path and context instances to new query.</param>
        public LehrmittelSingle(Microsoft.OData.Client.DataServiceQuerySingle<Lehrmittel> query) : 
                base(query) {
        }
        /// <summary>
        /// There are no comments for AuftraegeLehrmittel in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<AuftraegeLehrmittel> AuftraegeLehrmittel {
            get {
                if ((base.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._AuftraegeLehrmittel == null)) {
                    this._AuftraegeLehrmittel = base.Context.CreateQuery<AuftraegeLehrmittel>(GetPath("AuftraegeLehrmittel"));
                }
                return this._AuftraegeLehrmittel;
            }
        }
        /// <summary>
        /// There are no comments for Mandant in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual MandantenSingle Mandant {
            get {
                if ((base.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Mandant == null)) {
                    this._Mandant = new MandantenSingle(this.Context, GetPath("Mandant"));
                }
                return this._Mandant;
            }
        }
    }
}
