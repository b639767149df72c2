namespace Raldero.connect.core.Clients
{
    public class MitgliedschaftenSingle : Microsoft.OData.Client.DataServiceQuerySingle<Mitgliedschaften>
    {
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<FilterfelderMitgliedschaften> _FilterfelderMitgliedschaften;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private BeziehungenSingle _BeziehungAbrechnung;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private FirmenBaseSingle _KostenträgerFirma;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private FirmenBaseSingle _MandantKontakt;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private FirmenBaseSingle _MitgliedFirma;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private PersonenBaseSingle _KostenträgerPerson;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private PersonenBaseSingle _MitgliedPerson;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private RechnungenZahlungsbedingungenSingle _Zahlungsbedingung;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Mitgliedsbeiträge> _Mitgliedsbeiträge;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<MitgliedschaftenHistorie> _Historie;
        public MitgliedschaftenSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        public MitgliedschaftenSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        public MitgliedschaftenSingle(Microsoft.OData.Client.DataServiceQuerySingle<Mitgliedschaften> query) : 
                base(query)
        {
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<FilterfelderMitgliedschaften> FilterfelderMitgliedschaften
        {
            get
            {
                if ((IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._FilterfelderMitgliedschaften == null))
                {
                    this._FilterfelderMitgliedschaften = this.Context.CreateQuery<FilterfelderMitgliedschaften>(this.GetPath("FilterfelderMitgliedschaften"));
                }
                return this._FilterfelderMitgliedschaften;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual BeziehungenSingle BeziehungAbrechnung
        {
            get
            {
                if ((IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._BeziehungAbrechnung == null))
                {
                    this._BeziehungAbrechnung = new BeziehungenSingle(this.Context, this.GetPath("BeziehungAbrechnung"));
                }
                return this._BeziehungAbrechnung;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual FirmenBaseSingle KostenträgerFirma
        {
            get
            {
                if ((IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._KostenträgerFirma == null))
                {
                    this._KostenträgerFirma = new FirmenBaseSingle(this.Context, this.GetPath("KostenträgerFirma"));
                }
                return this._KostenträgerFirma;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual FirmenBaseSingle MandantKontakt
        {
            get
            {
                if ((IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._MandantKontakt == null))
                {
                    this._MandantKontakt = new FirmenBaseSingle(this.Context, this.GetPath("MandantKontakt"));
                }
                return this._MandantKontakt;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual FirmenBaseSingle MitgliedFirma
        {
            get
            {
                if ((IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._MitgliedFirma == null))
                {
                    this._MitgliedFirma = new FirmenBaseSingle(this.Context, this.GetPath("MitgliedFirma"));
                }
                return this._MitgliedFirma;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual PersonenBaseSingle KostenträgerPerson
        {
            get
            {
                if ((IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._KostenträgerPerson == null))
                {
                    this._KostenträgerPerson = new PersonenBaseSingle(this.Context, this.GetPath("KostenträgerPerson"));
                }
                return this._KostenträgerPerson;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual PersonenBaseSingle MitgliedPerson
        {
            get
            {
                if ((IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._MitgliedPerson == null))
                {
                    this._MitgliedPerson = new PersonenBaseSingle(this.Context, this.GetPath("MitgliedPerson"));
                }
                return this._MitgliedPerson;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual RechnungenZahlungsbedingungenSingle Zahlungsbedingung
        {
            get
            {
                if ((IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Zahlungsbedingung == null))
                {
                    this._Zahlungsbedingung = new RechnungenZahlungsbedingungenSingle(this.Context, this.GetPath("Zahlungsbedingung"));
                }
                return this._Zahlungsbedingung;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Mitgliedsbeiträge> Mitgliedsbeiträge
        {
            get
            {
                if ((IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Mitgliedsbeiträge == null))
                {
                    this._Mitgliedsbeiträge = this.Context.CreateQuery<Mitgliedsbeiträge>(this.GetPath("Mitgliedsbeiträge"));
                }
                return this._Mitgliedsbeiträge;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<MitgliedschaftenHistorie> Historie
        {
            get
            {
                if ((IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Historie == null))
                {
                    this._Historie = this.Context.CreateQuery<MitgliedschaftenHistorie>(this.GetPath("Historie"));
                }
                return this._Historie;
            }
        }
    }
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class Mitgliedschaften : Microsoft.OData.Client.BaseEntityType
    {
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _MitgliedFirmaID;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _MitgliedPersonID;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _MandantKontaktID;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ZeitraumType _Zeitraum;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Kündigungsgrund;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.DateTimeOffset> _Kündigungsdatum;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Mitgliedschaftsart;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _IstAktiv;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Bemerkungen;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Beitragsmerkmal;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _KostenträgerPersonID;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _KostenträgerFirmaID;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _Bildungsgutschein;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _BildungsgutscheinNr;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _BildungsgutscheinZusage;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _MitgliedsnummerImport;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _BeziehungAbrechnungID;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _ZahlungsbedingungID;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Beitragsintervall;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _Zusatzbeitrag;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<double> _ZusatzbeitragFaktor;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _ZusatzbeitragBemerkung;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Eigenschaften;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Beziehungen _BeziehungAbrechnung;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private FirmenBase _KostenträgerFirma;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private FirmenBase _MandantKontakt;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private FirmenBase _MitgliedFirma;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private PersonenBase _KostenträgerPerson;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private PersonenBase _MitgliedPerson;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private RechnungenZahlungsbedingungen _Zahlungsbedingung;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<FilterfelderMitgliedschaften> _FilterfelderMitgliedschaften = new System.Collections.ObjectModel.Collection<FilterfelderMitgliedschaften>();
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<Mitgliedsbeiträge> _Mitgliedsbeiträge = new System.Collections.ObjectModel.Collection<Mitgliedsbeiträge>();
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<MitgliedschaftenHistorie> _Historie = new System.Collections.ObjectModel.Collection<MitgliedschaftenHistorie>();
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Mitgliedschaften CreateMitgliedschaften(int ID, ZeitraumType zeitraum, TechDatenType techDaten, FirmenBase mandantKontakt)
        {
            Mitgliedschaften mitgliedschaften = new Mitgliedschaften();
            mitgliedschaften.ID = ID;
            if ((zeitraum == null))
            {
                throw new System.ArgumentNullException("zeitraum");
            }
            mitgliedschaften.Zeitraum = zeitraum;
            if ((techDaten == null))
            {
                throw new System.ArgumentNullException("techDaten");
            }
            mitgliedschaften.TechDaten = techDaten;
            if ((mandantKontakt == null))
            {
                throw new System.ArgumentNullException("mandantKontakt");
            }
            mitgliedschaften.MandantKontakt = mandantKontakt;
            return mitgliedschaften;
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> MitgliedFirmaID
        {
            get
            {
                return this._MitgliedFirmaID;
            }
            set
            {
                this._MitgliedFirmaID = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> MitgliedPersonID
        {
            get
            {
                return this._MitgliedPersonID;
            }
            set
            {
                this._MitgliedPersonID = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> MandantKontaktID
        {
            get
            {
                return this._MandantKontaktID;
            }
            set
            {
                this._MandantKontaktID = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Zeitraum is required.")]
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
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Kündigungsgrund
        {
            get
            {
                return this._Kündigungsgrund;
            }
            set
            {
                this._Kündigungsgrund = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.DateTimeOffset> Kündigungsdatum
        {
            get
            {
                return this._Kündigungsdatum;
            }
            set
            {
                this._Kündigungsdatum = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Mitgliedschaftsart
        {
            get
            {
                return this._Mitgliedschaftsart;
            }
            set
            {
                this._Mitgliedschaftsart = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> IstAktiv
        {
            get
            {
                return this._IstAktiv;
            }
            set
            {
                this._IstAktiv = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Beitragsmerkmal
        {
            get
            {
                return this._Beitragsmerkmal;
            }
            set
            {
                this._Beitragsmerkmal = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> KostenträgerPersonID
        {
            get
            {
                return this._KostenträgerPersonID;
            }
            set
            {
                this._KostenträgerPersonID = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> KostenträgerFirmaID
        {
            get
            {
                return this._KostenträgerFirmaID;
            }
            set
            {
                this._KostenträgerFirmaID = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> Bildungsgutschein
        {
            get
            {
                return this._Bildungsgutschein;
            }
            set
            {
                this._Bildungsgutschein = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string BildungsgutscheinNr
        {
            get
            {
                return this._BildungsgutscheinNr;
            }
            set
            {
                this._BildungsgutscheinNr = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> BildungsgutscheinZusage
        {
            get
            {
                return this._BildungsgutscheinZusage;
            }
            set
            {
                this._BildungsgutscheinZusage = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string MitgliedsnummerImport
        {
            get
            {
                return this._MitgliedsnummerImport;
            }
            set
            {
                this._MitgliedsnummerImport = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> BeziehungAbrechnungID
        {
            get
            {
                return this._BeziehungAbrechnungID;
            }
            set
            {
                this._BeziehungAbrechnungID = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> ZahlungsbedingungID
        {
            get
            {
                return this._ZahlungsbedingungID;
            }
            set
            {
                this._ZahlungsbedingungID = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Beitragsintervall
        {
            get
            {
                return this._Beitragsintervall;
            }
            set
            {
                this._Beitragsintervall = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> Zusatzbeitrag
        {
            get
            {
                return this._Zusatzbeitrag;
            }
            set
            {
                this._Zusatzbeitrag = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<double> ZusatzbeitragFaktor
        {
            get
            {
                return this._ZusatzbeitragFaktor;
            }
            set
            {
                this._ZusatzbeitragFaktor = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string ZusatzbeitragBemerkung
        {
            get
            {
                return this._ZusatzbeitragBemerkung;
            }
            set
            {
                this._ZusatzbeitragBemerkung = value;
            }
        }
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
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Beziehungen BeziehungAbrechnung
        {
            get
            {
                return this._BeziehungAbrechnung;
            }
            set
            {
                this._BeziehungAbrechnung = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual FirmenBase KostenträgerFirma
        {
            get
            {
                return this._KostenträgerFirma;
            }
            set
            {
                this._KostenträgerFirma = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="MandantKontakt is required.")]
        public virtual FirmenBase MandantKontakt
        {
            get
            {
                return this._MandantKontakt;
            }
            set
            {
                this._MandantKontakt = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual FirmenBase MitgliedFirma
        {
            get
            {
                return this._MitgliedFirma;
            }
            set
            {
                this._MitgliedFirma = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual PersonenBase KostenträgerPerson
        {
            get
            {
                return this._KostenträgerPerson;
            }
            set
            {
                this._KostenträgerPerson = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual PersonenBase MitgliedPerson
        {
            get
            {
                return this._MitgliedPerson;
            }
            set
            {
                this._MitgliedPerson = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual RechnungenZahlungsbedingungen Zahlungsbedingung
        {
            get
            {
                return this._Zahlungsbedingung;
            }
            set
            {
                this._Zahlungsbedingung = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Mitgliedsbeiträge> Mitgliedsbeiträge
        {
            get
            {
                return this._Mitgliedsbeiträge;
            }
            set
            {
                this._Mitgliedsbeiträge = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<MitgliedschaftenHistorie> Historie
        {
            get
            {
                return this._Historie;
            }
            set
            {
                this._Historie = value;
            }
        }
    }
    public class MitgliedschaftenHistorieSingle : Microsoft.OData.Client.DataServiceQuerySingle<MitgliedschaftenHistorie>
    {
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private MitgliedschaftenSingle _Mitgliedschaft;
        public MitgliedschaftenHistorieSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        public MitgliedschaftenHistorieSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        public MitgliedschaftenHistorieSingle(Microsoft.OData.Client.DataServiceQuerySingle<MitgliedschaftenHistorie> query) : 
                base(query)
        {
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual MitgliedschaftenSingle Mitgliedschaft
        {
            get
            {
                if ((IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Mitgliedschaft == null))
                {
                    this._Mitgliedschaft = new MitgliedschaftenSingle(this.Context, this.GetPath("Mitgliedschaft"));
                }
                return this._Mitgliedschaft;
            }
        }
    }
}
