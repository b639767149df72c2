namespace Raldero.connect.core.Clients
{
    /// <summary>
    /// Es gibt keine Dokumentation zu Elementen, die nicht vorhanden sind.
    /// </summary>
    [Microsoft.OData.Client.KeyAttribute("TeilnehmerID")]
    public class Schuldaten : Microsoft.OData.Client.BaseEntityType
    {
        /// <summary>
        /// Create a new Schuldaten object.
        /// </summary>
        /// <param name="teilnehmerID">Initial value of TeilnehmerID.</param>
        /// <param name="techDaten">Initial value of TechDaten.</param>
        /// <param name="person">Initial value of Person.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Schuldaten CreateSchuldaten(int teilnehmerID, TechDatenType techDaten, PersonenBase person)
        {
            Schuldaten schuldaten = new Schuldaten();
            schuldaten.TeilnehmerID = teilnehmerID;
            if ((techDaten == null))
            {
                throw new System.ArgumentNullException("techDaten");
            }
            schuldaten.TechDaten = techDaten;
            if ((person == null))
            {
                throw new System.ArgumentNullException("person");
            }
            schuldaten.Person = person;
            return schuldaten;
        }
        /// <summary>
        /// There are no comments for Property TeilnehmerID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="TeilnehmerID is required.")]
        public virtual int TeilnehmerID
        {
            get
            {
                return this._TeilnehmerID;
            }
            set
            {
                this._TeilnehmerID = value;
            }
        }
        /// <summary>
        /// There are no comments for Property DeutschFremdsprache in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> DeutschFremdsprache
        {
            get
            {
                return this._DeutschFremdsprache;
            }
            set
            {
                this._DeutschFremdsprache = value;
            }
        }
        /// <summary>
        /// There are no comments for Property IscedLevel in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string IscedLevel
        {
            get
            {
                return this._IscedLevel;
            }
            set
            {
                this._IscedLevel = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Schreibkundigkeit in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Schreibkundigkeit
        {
            get
            {
                return this._Schreibkundigkeit;
            }
            set
            {
                this._Schreibkundigkeit = value;
            }
        }
        /// <summary>
        /// There are no comments for Property AnzahlSchuljahre in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<double> AnzahlSchuljahre
        {
            get
            {
                return this._AnzahlSchuljahre;
            }
            set
            {
                this._AnzahlSchuljahre = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Niederschwellig in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> Niederschwellig
        {
            get
            {
                return this._Niederschwellig;
            }
            set
            {
                this._Niederschwellig = value;
            }
        }
        /// <summary>
        /// There are no comments for Property TechDaten in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="TechDaten is required.")]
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
        /// There are no comments for Property Sprachkundigkeit in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Sprachkundigkeit
        {
            get
            {
                return this._Sprachkundigkeit;
            }
            set
            {
                this._Sprachkundigkeit = value;
            }
        }
        /// <summary>
        /// There are no comments for Property SprachkundigkeitExt in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string SprachkundigkeitExt
        {
            get
            {
                return this._SprachkundigkeitExt;
            }
            set
            {
                this._SprachkundigkeitExt = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Muttersprache in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Muttersprache
        {
            get
            {
                return this._Muttersprache;
            }
            set
            {
                this._Muttersprache = value;
            }
        }
        /// <summary>
        /// There are no comments for Property BamfTestVerzicht in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> BamfTestVerzicht
        {
            get
            {
                return this._BamfTestVerzicht;
            }
            set
            {
                this._BamfTestVerzicht = value;
            }
        }
        /// <summary>
        /// There are no comments for Property BamfTestStatus in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> BamfTestStatus
        {
            get
            {
                return this._BamfTestStatus;
            }
            set
            {
                this._BamfTestStatus = value;
            }
        }
        /// <summary>
        /// There are no comments for Property BamfTestdatum in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.DateTimeOffset> BamfTestdatum
        {
            get
            {
                return this._BamfTestdatum;
            }
            set
            {
                this._BamfTestdatum = value;
            }
        }
        /// <summary>
        /// There are no comments for Property BamfTestExtern in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> BamfTestExtern
        {
            get
            {
                return this._BamfTestExtern;
            }
            set
            {
                this._BamfTestExtern = value;
            }
        }
        /// <summary>
        /// There are no comments for Property BamfTestExternID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> BamfTestExternID
        {
            get
            {
                return this._BamfTestExternID;
            }
            set
            {
                this._BamfTestExternID = value;
            }
        }
        /// <summary>
        /// There are no comments for Property BamfAnmeldedatum in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.DateTimeOffset> BamfAnmeldedatum
        {
            get
            {
                return this._BamfAnmeldedatum;
            }
            set
            {
                this._BamfAnmeldedatum = value;
            }
        }
        /// <summary>
        /// There are no comments for Property BamfAntragKostenbefreiung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> BamfAntragKostenbefreiung
        {
            get
            {
                return this._BamfAntragKostenbefreiung;
            }
            set
            {
                this._BamfAntragKostenbefreiung = value;
            }
        }
        /// <summary>
        /// There are no comments for Property BamfEntgeltUnterhalbGrenze in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> BamfEntgeltUnterhalbGrenze
        {
            get
            {
                return this._BamfEntgeltUnterhalbGrenze;
            }
            set
            {
                this._BamfEntgeltUnterhalbGrenze = value;
            }
        }
        /// <summary>
        /// There are no comments for Property BamfKursart in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> BamfKursart
        {
            get
            {
                return this._BamfKursart;
            }
            set
            {
                this._BamfKursart = value;
            }
        }
        /// <summary>
        /// There are no comments for Property BamfKursabschnitt in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> BamfKursabschnitt
        {
            get
            {
                return this._BamfKursabschnitt;
            }
            set
            {
                this._BamfKursabschnitt = value;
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
        /// There are no comments for Property BamfFahrkostenVorleistung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<decimal> BamfFahrkostenVorleistung
        {
            get
            {
                return this._BamfFahrkostenVorleistung;
            }
            set
            {
                this._BamfFahrkostenVorleistung = value;
            }
        }
        /// <summary>
        /// There are no comments for Property BamfAnmeldedatumWdh in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.DateTimeOffset> BamfAnmeldedatumWdh
        {
            get
            {
                return this._BamfAnmeldedatumWdh;
            }
            set
            {
                this._BamfAnmeldedatumWdh = value;
            }
        }
        /// <summary>
        /// There are no comments for Property BamfTrägerErstverfahrenID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> BamfTrägerErstverfahrenID
        {
            get
            {
                return this._BamfTrägerErstverfahrenID;
            }
            set
            {
                this._BamfTrägerErstverfahrenID = value;
            }
        }
        /// <summary>
        /// There are no comments for Property BamfTrägerWiederholerverfahrenID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> BamfTrägerWiederholerverfahrenID
        {
            get
            {
                return this._BamfTrägerWiederholerverfahrenID;
            }
            set
            {
                this._BamfTrägerWiederholerverfahrenID = value;
            }
        }
        /// <summary>
        /// There are no comments for Property BamfVerfahren in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> BamfVerfahren
        {
            get
            {
                return this._BamfVerfahren;
            }
            set
            {
                this._BamfVerfahren = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Schulpflicht in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Schulpflicht
        {
            get
            {
                return this._Schulpflicht;
            }
            set
            {
                this._Schulpflicht = value;
            }
        }
        /// <summary>
        /// There are no comments for Property BamfEinstufungstestZentralisiert in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> BamfEinstufungstestZentralisiert
        {
            get
            {
                return this._BamfEinstufungstestZentralisiert;
            }
            set
            {
                this._BamfEinstufungstestZentralisiert = value;
            }
        }
        /// <summary>
        /// There are no comments for Property TnTyp in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> TnTyp
        {
            get
            {
                return this._TnTyp;
            }
            set
            {
                this._TnTyp = value;
            }
        }
        /// <summary>
        /// There are no comments for Property KbTyp in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> KbTyp
        {
            get
            {
                return this._KbTyp;
            }
            set
            {
                this._KbTyp = value;
            }
        }
        /// <summary>
        /// There are no comments for Property AngabeKibe in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> AngabeKibe
        {
            get
            {
                return this._AngabeKibe;
            }
            set
            {
                this._AngabeKibe = value;
            }
        }
        /// <summary>
        /// There are no comments for Property AngabeEinschränkung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string AngabeEinschränkung
        {
            get
            {
                return this._AngabeEinschränkung;
            }
            set
            {
                this._AngabeEinschränkung = value;
            }
        }
        /// <summary>
        /// There are no comments for Property TrägerErstverfahren in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual FirmenBase TrägerErstverfahren
        {
            get
            {
                return this._TrägerErstverfahren;
            }
            set
            {
                this._TrägerErstverfahren = value;
            }
        }
        /// <summary>
        /// There are no comments for Property TrägerWiederholerverfahren in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual FirmenBase TrägerWiederholerverfahren
        {
            get
            {
                return this._TrägerWiederholerverfahren;
            }
            set
            {
                this._TrägerWiederholerverfahren = value;
            }
        }
        /// <summary>
        /// There are no comments for Property BamfTestTräger in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Kontakte BamfTestTräger
        {
            get
            {
                return this._BamfTestTräger;
            }
            set
            {
                this._BamfTestTräger = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Person in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Person is required.")]
        public virtual PersonenBase Person
        {
            get
            {
                return this._Person;
            }
            set
            {
                this._Person = value;
            }
        }
        /// <summary>
        /// There are no comments for Akademisch in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<SchuldatenAkademisch> Akademisch
        {
            get
            {
                return this._Akademisch;
            }
            set
            {
                this._Akademisch = value;
            }
        }
        /// <summary>
        /// There are no comments for Allgemein in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<SchuldatenAllgemein> Allgemein
        {
            get
            {
                return this._Allgemein;
            }
            set
            {
                this._Allgemein = value;
            }
        }
        /// <summary>
        /// There are no comments for Beruflich in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<SchuldatenBeruflich> Beruflich
        {
            get
            {
                return this._Beruflich;
            }
            set
            {
                this._Beruflich = value;
            }
        }
        /// <summary>
        /// There are no comments for Property _TeilnehmerID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _TeilnehmerID;
        /// <summary>
        /// There are no comments for Property _DeutschFremdsprache in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _DeutschFremdsprache;
        /// <summary>
        /// There are no comments for Property _IscedLevel in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _IscedLevel;
        /// <summary>
        /// There are no comments for Property _Schreibkundigkeit in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Schreibkundigkeit;
        /// <summary>
        /// There are no comments for Property _AnzahlSchuljahre in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<double> _AnzahlSchuljahre;
        /// <summary>
        /// There are no comments for Property _Niederschwellig in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _Niederschwellig;
        /// <summary>
        /// There are no comments for Property _TechDaten in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;
        /// <summary>
        /// There are no comments for Property _Sprachkundigkeit in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Sprachkundigkeit;
        /// <summary>
        /// There are no comments for Property _SprachkundigkeitExt in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _SprachkundigkeitExt;
        /// <summary>
        /// There are no comments for Property _Muttersprache in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Muttersprache;
        /// <summary>
        /// There are no comments for Property _BamfTestVerzicht in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _BamfTestVerzicht;
        /// <summary>
        /// There are no comments for Property _BamfTestStatus in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _BamfTestStatus;
        /// <summary>
        /// There are no comments for Property _BamfTestdatum in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.DateTimeOffset> _BamfTestdatum;
        /// <summary>
        /// There are no comments for Property _BamfTestExtern in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _BamfTestExtern;
        /// <summary>
        /// There are no comments for Property _BamfTestExternID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _BamfTestExternID;
        /// <summary>
        /// There are no comments for Property _BamfAnmeldedatum in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.DateTimeOffset> _BamfAnmeldedatum;
        /// <summary>
        /// There are no comments for Property _BamfAntragKostenbefreiung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _BamfAntragKostenbefreiung;
        /// <summary>
        /// There are no comments for Property _BamfEntgeltUnterhalbGrenze in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _BamfEntgeltUnterhalbGrenze;
        /// <summary>
        /// There are no comments for Property _BamfKursart in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _BamfKursart;
        /// <summary>
        /// There are no comments for Property _BamfKursabschnitt in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _BamfKursabschnitt;
        /// <summary>
        /// There are no comments for Property _BamfZulassungsstatus in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _BamfZulassungsstatus;
        /// <summary>
        /// There are no comments for Property _BamfFahrkostenVorleistung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<decimal> _BamfFahrkostenVorleistung;
        /// <summary>
        /// There are no comments for Property _BamfAnmeldedatumWdh in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.DateTimeOffset> _BamfAnmeldedatumWdh;
        /// <summary>
        /// There are no comments for Property _BamfTrägerErstverfahrenID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _BamfTrägerErstverfahrenID;
        /// <summary>
        /// There are no comments for Property _BamfTrägerWiederholerverfahrenID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _BamfTrägerWiederholerverfahrenID;
        /// <summary>
        /// There are no comments for Property _BamfVerfahren in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _BamfVerfahren;
        /// <summary>
        /// There are no comments for Property _Schulpflicht in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Schulpflicht;
        /// <summary>
        /// There are no comments for Property _BamfEinstufungstestZentralisiert in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _BamfEinstufungstestZentralisiert;
        /// <summary>
        /// There are no comments for Property _TnTyp in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _TnTyp;
        /// <summary>
        /// There are no comments for Property _KbTyp in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _KbTyp;
        /// <summary>
        /// There are no comments for Property _AngabeKibe in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _AngabeKibe;
        /// <summary>
        /// There are no comments for Property _AngabeEinschränkung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _AngabeEinschränkung;
        /// <summary>
        /// There are no comments for Property _TrägerErstverfahren in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private FirmenBase _TrägerErstverfahren;
        /// <summary>
        /// There are no comments for Property _TrägerWiederholerverfahren in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private FirmenBase _TrägerWiederholerverfahren;
        /// <summary>
        /// There are no comments for Property _BamfTestTräger in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Kontakte _BamfTestTräger;
        /// <summary>
        /// There are no comments for Property _Person in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private PersonenBase _Person;
        /// <summary>
        /// There are no comments for Property _Akademisch in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<SchuldatenAkademisch> _Akademisch = new System.Collections.ObjectModel.Collection<SchuldatenAkademisch>();
        /// <summary>
        /// There are no comments for Property _Allgemein in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<SchuldatenAllgemein> _Allgemein = new System.Collections.ObjectModel.Collection<SchuldatenAllgemein>();
        /// <summary>
        /// There are no comments for Property _Beruflich in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<SchuldatenBeruflich> _Beruflich = new System.Collections.ObjectModel.Collection<SchuldatenBeruflich>();
    }
}
