#pragma warning disable 1591

namespace Raldero.connect.core.Clients
{
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public partial class Filterfelder : Microsoft.OData.Client.BaseEntityType
    {
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _MandantID;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Gruppierung;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Bezeichnung;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Feldname;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Typ;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _FreieEingabe;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Datentyp;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _DatentypIsLink;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _InFilterSichtbar;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _InListenSichtbar;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _IstPersonenfilter;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _IstKontaktefilter;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _IstGruppenfilter;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _IstAuftragsfilter;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _IstUnterrichtsfilter;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _IstMitgliedschaftsfilter;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _IstRessourcenartFilter;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _IstVorgängefilter;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _IstVorgängeArbeitsschrittefilter;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _IstMitarbeiterfilter;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _IstTeilnehmerfilter;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _IstFallfilter;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _IstMitgliederfilter;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _IstAnsprechpartnerfilter;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _IstVerträgefilter;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _IstPersonenAdressfilter;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _IstFirmenAdressfilter;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _InterneBemerkungen;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Nutzungshinweis;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Standardwert;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Gruppensortierung;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Feldsortierung;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Kurzname;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Eigenschaften;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<FilterfelderAdressen> _FilterfelderAdressen = new System.Collections.ObjectModel.Collection<FilterfelderAdressen>();

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<FilterfelderAufträge> _FilterfelderAufträge = new System.Collections.ObjectModel.Collection<FilterfelderAufträge>();

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<FilterfelderEintraege> _Eintraege = new System.Collections.ObjectModel.Collection<FilterfelderEintraege>();

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<FilterfelderGruppen> _FilterfelderGruppen = new System.Collections.ObjectModel.Collection<FilterfelderGruppen>();

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<FilterfelderKontakte> _FilterfelderKontakte = new System.Collections.ObjectModel.Collection<FilterfelderKontakte>();

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<FilterfelderMitgliedschaften> _FilterfelderMitgliedschaften = new System.Collections.ObjectModel.Collection<FilterfelderMitgliedschaften>();

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<FilterfelderRessourcenarten> _Ressourcenarten = new System.Collections.ObjectModel.Collection<FilterfelderRessourcenarten>();

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<FilterfelderTn> _TnEintraege = new System.Collections.ObjectModel.Collection<FilterfelderTn>();

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<FilterfelderUnterrichte> _FilterfelderKurse = new System.Collections.ObjectModel.Collection<FilterfelderUnterrichte>();

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<FilterfelderVerträge> _Vertragsmerkmale = new System.Collections.ObjectModel.Collection<FilterfelderVerträge>();

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<FilterfelderVorgänge> _FilterfelderVorgänge = new System.Collections.ObjectModel.Collection<FilterfelderVorgänge>();

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<FilterfelderVorgängeArbeitsschritte> _FilterfelderVorgängeArbeitsschritte = new System.Collections.ObjectModel.Collection<FilterfelderVorgängeArbeitsschritte>();

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Mandanten _Mandant;

        /// <summary>
        /// Create a new Filterfelder object.
        /// </summary>
        /// <param name="ID">Initial value of ID.</param>
        /// <param name="bezeichnung">Initial value of Bezeichnung.</param>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Filterfelder CreateFilterfelder(int ID, string bezeichnung)
        {
            Filterfelder filterfelder = new Filterfelder();
            filterfelder.ID = ID;
            filterfelder.Bezeichnung = bezeichnung;
            return filterfelder;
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

        /// <summary>
        /// There are no comments for Property MandantID in the schema.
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

        /// <summary>
        /// There are no comments for Property Gruppierung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Gruppierung
        {
            get
            {
                return this._Gruppierung;
            }
            set
            {
                this._Gruppierung = value;
            }
        }

        /// <summary>
        /// There are no comments for Property Bezeichnung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="Bezeichnung is required.")]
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

        /// <summary>
        /// There are no comments for Property Feldname in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Feldname
        {
            get
            {
                return this._Feldname;
            }
            set
            {
                this._Feldname = value;
            }
        }

        /// <summary>
        /// There are no comments for Property Typ in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Typ
        {
            get
            {
                return this._Typ;
            }
            set
            {
                this._Typ = value;
            }
        }

        /// <summary>
        /// There are no comments for Property FreieEingabe in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> FreieEingabe
        {
            get
            {
                return this._FreieEingabe;
            }
            set
            {
                this._FreieEingabe = value;
            }
        }

        /// <summary>
        /// There are no comments for Property Datentyp in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Datentyp
        {
            get
            {
                return this._Datentyp;
            }
            set
            {
                this._Datentyp = value;
            }
        }

        /// <summary>
        /// There are no comments for Property DatentypIsLink in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> DatentypIsLink
        {
            get
            {
                return this._DatentypIsLink;
            }
            set
            {
                this._DatentypIsLink = value;
            }
        }

        /// <summary>
        /// There are no comments for Property InFilterSichtbar in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> InFilterSichtbar
        {
            get
            {
                return this._InFilterSichtbar;
            }
            set
            {
                this._InFilterSichtbar = value;
            }
        }

        /// <summary>
        /// There are no comments for Property InListenSichtbar in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> InListenSichtbar
        {
            get
            {
                return this._InListenSichtbar;
            }
            set
            {
                this._InListenSichtbar = value;
            }
        }

        /// <summary>
        /// There are no comments for Property IstPersonenfilter in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> IstPersonenfilter
        {
            get
            {
                return this._IstPersonenfilter;
            }
            set
            {
                this._IstPersonenfilter = value;
            }
        }

        /// <summary>
        /// There are no comments for Property IstKontaktefilter in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> IstKontaktefilter
        {
            get
            {
                return this._IstKontaktefilter;
            }
            set
            {
                this._IstKontaktefilter = value;
            }
        }

        /// <summary>
        /// There are no comments for Property IstGruppenfilter in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> IstGruppenfilter
        {
            get
            {
                return this._IstGruppenfilter;
            }
            set
            {
                this._IstGruppenfilter = value;
            }
        }

        /// <summary>
        /// There are no comments for Property IstAuftragsfilter in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> IstAuftragsfilter
        {
            get
            {
                return this._IstAuftragsfilter;
            }
            set
            {
                this._IstAuftragsfilter = value;
            }
        }

        /// <summary>
        /// There are no comments for Property IstUnterrichtsfilter in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> IstUnterrichtsfilter
        {
            get
            {
                return this._IstUnterrichtsfilter;
            }
            set
            {
                this._IstUnterrichtsfilter = value;
            }
        }

        /// <summary>
        /// There are no comments for Property IstMitgliedschaftsfilter in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> IstMitgliedschaftsfilter
        {
            get
            {
                return this._IstMitgliedschaftsfilter;
            }
            set
            {
                this._IstMitgliedschaftsfilter = value;
            }
        }

        /// <summary>
        /// There are no comments for Property IstRessourcenartFilter in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> IstRessourcenartFilter
        {
            get
            {
                return this._IstRessourcenartFilter;
            }
            set
            {
                this._IstRessourcenartFilter = value;
            }
        }

        /// <summary>
        /// There are no comments for Property IstVorgängefilter in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> IstVorgängefilter
        {
            get
            {
                return this._IstVorgängefilter;
            }
            set
            {
                this._IstVorgängefilter = value;
            }
        }

        /// <summary>
        /// There are no comments for Property IstVorgängeArbeitsschrittefilter in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> IstVorgängeArbeitsschrittefilter
        {
            get
            {
                return this._IstVorgängeArbeitsschrittefilter;
            }
            set
            {
                this._IstVorgängeArbeitsschrittefilter = value;
            }
        }

        /// <summary>
        /// There are no comments for Property IstMitarbeiterfilter in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> IstMitarbeiterfilter
        {
            get
            {
                return this._IstMitarbeiterfilter;
            }
            set
            {
                this._IstMitarbeiterfilter = value;
            }
        }

        /// <summary>
        /// There are no comments for Property IstTeilnehmerfilter in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> IstTeilnehmerfilter
        {
            get
            {
                return this._IstTeilnehmerfilter;
            }
            set
            {
                this._IstTeilnehmerfilter = value;
            }
        }

        /// <summary>
        /// There are no comments for Property IstFallfilter in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> IstFallfilter
        {
            get
            {
                return this._IstFallfilter;
            }
            set
            {
                this._IstFallfilter = value;
            }
        }

        /// <summary>
        /// There are no comments for Property IstMitgliederfilter in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> IstMitgliederfilter
        {
            get
            {
                return this._IstMitgliederfilter;
            }
            set
            {
                this._IstMitgliederfilter = value;
            }
        }

        /// <summary>
        /// There are no comments for Property IstAnsprechpartnerfilter in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> IstAnsprechpartnerfilter
        {
            get
            {
                return this._IstAnsprechpartnerfilter;
            }
            set
            {
                this._IstAnsprechpartnerfilter = value;
            }
        }

        /// <summary>
        /// There are no comments for Property IstVerträgefilter in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> IstVerträgefilter
        {
            get
            {
                return this._IstVerträgefilter;
            }
            set
            {
                this._IstVerträgefilter = value;
            }
        }

        /// <summary>
        /// There are no comments for Property IstPersonenAdressfilter in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> IstPersonenAdressfilter
        {
            get
            {
                return this._IstPersonenAdressfilter;
            }
            set
            {
                this._IstPersonenAdressfilter = value;
            }
        }

        /// <summary>
        /// There are no comments for Property IstFirmenAdressfilter in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> IstFirmenAdressfilter
        {
            get
            {
                return this._IstFirmenAdressfilter;
            }
            set
            {
                this._IstFirmenAdressfilter = value;
            }
        }

        /// <summary>
        /// There are no comments for Property InterneBemerkungen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string InterneBemerkungen
        {
            get
            {
                return this._InterneBemerkungen;
            }
            set
            {
                this._InterneBemerkungen = value;
            }
        }

        /// <summary>
        /// There are no comments for Property Nutzungshinweis in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Nutzungshinweis
        {
            get
            {
                return this._Nutzungshinweis;
            }
            set
            {
                this._Nutzungshinweis = value;
            }
        }

        /// <summary>
        /// There are no comments for Property Standardwert in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Standardwert
        {
            get
            {
                return this._Standardwert;
            }
            set
            {
                this._Standardwert = value;
            }
        }

        /// <summary>
        /// There are no comments for Property Gruppensortierung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Gruppensortierung
        {
            get
            {
                return this._Gruppensortierung;
            }
            set
            {
                this._Gruppensortierung = value;
            }
        }

        /// <summary>
        /// There are no comments for Property Feldsortierung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Feldsortierung
        {
            get
            {
                return this._Feldsortierung;
            }
            set
            {
                this._Feldsortierung = value;
            }
        }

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

        /// <summary>
        /// There are no comments for Property Kurzname in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Kurzname
        {
            get
            {
                return this._Kurzname;
            }
            set
            {
                this._Kurzname = value;
            }
        }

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

        /// <summary>
        /// There are no comments for Property FilterfelderAdressen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<FilterfelderAdressen> FilterfelderAdressen
        {
            get
            {
                return this._FilterfelderAdressen;
            }
            set
            {
                this._FilterfelderAdressen = value;
            }
        }

        /// <summary>
        /// There are no comments for Property FilterfelderAufträge in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<FilterfelderAufträge> FilterfelderAufträge
        {
            get
            {
                return this._FilterfelderAufträge;
            }
            set
            {
                this._FilterfelderAufträge = value;
            }
        }

        /// <summary>
        /// There are no comments for Property Eintraege in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<FilterfelderEintraege> Eintraege
        {
            get
            {
                return this._Eintraege;
            }
            set
            {
                this._Eintraege = value;
            }
        }

        /// <summary>
        /// There are no comments for Property FilterfelderGruppen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<FilterfelderGruppen> FilterfelderGruppen
        {
            get
            {
                return this._FilterfelderGruppen;
            }
            set
            {
                this._FilterfelderGruppen = value;
            }
        }

        /// <summary>
        /// There are no comments for Property FilterfelderKontakte in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<FilterfelderKontakte> FilterfelderKontakte
        {
            get
            {
                return this._FilterfelderKontakte;
            }
            set
            {
                this._FilterfelderKontakte = value;
            }
        }

        /// <summary>
        /// There are no comments for Property FilterfelderMitgliedschaften in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<FilterfelderMitgliedschaften> FilterfelderMitgliedschaften
        {
            get
            {
                return this._FilterfelderMitgliedschaften;
            }
            set
            {
                this._FilterfelderMitgliedschaften = value;
            }
        }

        /// <summary>
        /// There are no comments for Property Ressourcenarten in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<FilterfelderRessourcenarten> Ressourcenarten
        {
            get
            {
                return this._Ressourcenarten;
            }
            set
            {
                this._Ressourcenarten = value;
            }
        }

        /// <summary>
        /// There are no comments for Property TnEintraege in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<FilterfelderTn> TnEintraege
        {
            get
            {
                return this._TnEintraege;
            }
            set
            {
                this._TnEintraege = value;
            }
        }

        /// <summary>
        /// There are no comments for Property FilterfelderKurse in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<FilterfelderUnterrichte> FilterfelderKurse
        {
            get
            {
                return this._FilterfelderKurse;
            }
            set
            {
                this._FilterfelderKurse = value;
            }
        }

        /// <summary>
        /// There are no comments for Property Vertragsmerkmale in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<FilterfelderVerträge> Vertragsmerkmale
        {
            get
            {
                return this._Vertragsmerkmale;
            }
            set
            {
                this._Vertragsmerkmale = value;
            }
        }

        /// <summary>
        /// There are no comments for Property FilterfelderVorgänge in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<FilterfelderVorgänge> FilterfelderVorgänge
        {
            get
            {
                return this._FilterfelderVorgänge;
            }
            set
            {
                this._FilterfelderVorgänge = value;
            }
        }

        /// <summary>
        /// There are no comments for Property FilterfelderVorgängeArbeitsschritte in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<FilterfelderVorgängeArbeitsschritte> FilterfelderVorgängeArbeitsschritte
        {
            get
            {
                return this._FilterfelderVorgängeArbeitsschritte;
            }
            set
            {
                this._FilterfelderVorgängeArbeitsschritte = value;
            }
        }

        /// <summary>
        /// There are no comments for Property Mandant in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Mandanten Mandant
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
    }
}
#pragma warning restore 1591
