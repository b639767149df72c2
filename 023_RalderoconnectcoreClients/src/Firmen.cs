#pragma warning disable 1591

using System.Linq;

namespace Raldero.connect.core.Clients
{
    /// <summary>
    /// There are no comments for Raldero.connect.core.Firmen in the schema.
    /// </summary>
    /// <KeyProperties>
    /// ID
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class FirmenBase : Microsoft.OData.Client.BaseEntityType, ISupportReferenceNumbers
    {
        /// <summary>
        /// Create a new FirmenBase object.
        /// </summary>
        /// <param name="ID">Initial value of ID.</param>
        /// <param name="anzeigename">Initial value of Anzeigename.</param>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static FirmenBase CreateFirmenBase(int ID, string anzeigename)
        {
            FirmenBase firmenBase = new FirmenBase();
            firmenBase.ID = ID;
            firmenBase.Anzeigename = anzeigename;
            return firmenBase;
        }

        #region Properties
        /// <summary>
        /// There are no comments for Property ID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;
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
        /// There are no comments for Property Anzeigename in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Anzeigename;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="Anzeigename is required.")]
        public virtual string Anzeigename
        {
            get
            {
                return this._Anzeigename;
            }
            set
            {
                this._Anzeigename = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Firmenname in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private FirmennameType _Firmenname;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual FirmennameType Firmenname
        {
            get
            {
                return this._Firmenname;
            }
            set
            {
                this._Firmenname = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Name in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private NameType _Name;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual NameType Name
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
        /// <summary>
        /// There are no comments for Property TechDaten in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;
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
        /// There are no comments for Property Bemerkungen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Bemerkungen;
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
        /// <summary>
        /// There are no comments for Property Gesellschaftsform in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<Gesellschaftsform> _Gesellschaftsform;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<Gesellschaftsform> Gesellschaftsform
        {
            get
            {
                return this._Gesellschaftsform;
            }
            set
            {
                this._Gesellschaftsform = value;
            }
        }
        /// <summary>
        /// There are no comments for Property BildungOrganisationsform in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<BildungOrganisationsform> _BildungOrganisationsform;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<BildungOrganisationsform> BildungOrganisationsform
        {
            get
            {
                return this._BildungOrganisationsform;
            }
            set
            {
                this._BildungOrganisationsform = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Eigenschaften in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Eigenschaften;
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
        /// There are no comments for Property RegisteredCodes in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<RegisteredCodes> _RegisteredCodes = new System.Collections.ObjectModel.Collection<RegisteredCodes>();
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<RegisteredCodes> RegisteredCodes
        {
            get
            {
                return this._RegisteredCodes;
            }
            set
            {
                this._RegisteredCodes = value;
            }
        }
        /// <summary>
        /// There are no comments for Property UserCodes in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<UserCodes> _UserCodes = new System.Collections.ObjectModel.Collection<UserCodes>();
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<UserCodes> UserCodes
        {
            get
            {
                return this._UserCodes;
            }
            set
            {
                this._UserCodes = value;
            }
        }
        /// <summary>
        /// There are no comments for Property TelefonIndexFirma in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<AdressenTelefonIndex> _TelefonIndexFirma = new System.Collections.ObjectModel.Collection<AdressenTelefonIndex>();
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<AdressenTelefonIndex> TelefonIndexFirma
        {
            get
            {
                return this._TelefonIndexFirma;
            }
            set
            {
                this._TelefonIndexFirma = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Arbeitszeiten in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<Arbeitszeiten> _Arbeitszeiten = new System.Collections.ObjectModel.Collection<Arbeitszeiten>();
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Arbeitszeiten> Arbeitszeiten
        {
            get
            {
                return this._Arbeitszeiten;
            }
            set
            {
                this._Arbeitszeiten = value;
            }
        }
        /// <summary>
        /// There are no comments for Property FirmenBeziehungen1 in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<Beziehungen> _FirmenBeziehungen1 = new System.Collections.ObjectModel.Collection<Beziehungen>();
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Beziehungen> FirmenBeziehungen1
        {
            get
            {
                return this._FirmenBeziehungen1;
            }
            set
            {
                this._FirmenBeziehungen1 = value;
            }
        }
        /// <summary>
        /// There are no comments for Property FirmenBeziehungen2 in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<Beziehungen> _FirmenBeziehungen2 = new System.Collections.ObjectModel.Collection<Beziehungen>();
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Beziehungen> FirmenBeziehungen2
        {
            get
            {
                return this._FirmenBeziehungen2;
            }
            set
            {
                this._FirmenBeziehungen2 = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Abteilungen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<FirmenAbteilungen> _Abteilungen = new System.Collections.ObjectModel.Collection<FirmenAbteilungen>();
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<FirmenAbteilungen> Abteilungen
        {
            get
            {
                return this._Abteilungen;
            }
            set
            {
                this._Abteilungen = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Adressen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<FirmenAdressen> _Adressen = new System.Collections.ObjectModel.Collection<FirmenAdressen>();
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<FirmenAdressen> Adressen
        {
            get
            {
                return this._Adressen;
            }
            set
            {
                this._Adressen = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Gesprächsnotizen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<KontakteGesprächsnotizen> _Gesprächsnotizen = new System.Collections.ObjectModel.Collection<KontakteGesprächsnotizen>();
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<KontakteGesprächsnotizen> Gesprächsnotizen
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
        /// <summary>
        /// There are no comments for Property Kontingente in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<Kontingente> _Kontingente = new System.Collections.ObjectModel.Collection<Kontingente>();
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Kontingente> Kontingente
        {
            get
            {
                return this._Kontingente;
            }
            set
            {
                this._Kontingente = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Debitor in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<Kontingente> _Debitor = new System.Collections.ObjectModel.Collection<Kontingente>();
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Kontingente> Debitor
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
        /// There are no comments for Property Referenznummern in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<Referenznummern> _Referenznummern = new System.Collections.ObjectModel.Collection<Referenznummern>();
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Referenznummern> Referenznummern
        {
            get
            {
                return this._Referenznummern;
            }
            set
            {
                this._Referenznummern = value;
            }
        }
        /// <summary>
        /// There are no comments for Property DebitorRessourcen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<Ressourcen> _DebitorRessourcen = new System.Collections.ObjectModel.Collection<Ressourcen>();
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Ressourcen> DebitorRessourcen
        {
            get
            {
                return this._DebitorRessourcen;
            }
            set
            {
                this._DebitorRessourcen = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Ressourcen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<Ressourcen> _Ressourcen = new System.Collections.ObjectModel.Collection<Ressourcen>();
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Ressourcen> Ressourcen
        {
            get
            {
                return this._Ressourcen;
            }
            set
            {
                this._Ressourcen = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Teilnahmeverlauf in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<Teilnahmeverlauf> _Teilnahmeverlauf = new System.Collections.ObjectModel.Collection<Teilnahmeverlauf>();
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        /// There are no comments for Property AufträgeLeistungsfaktoren in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<AufträgeLeistungsfaktoren> _AufträgeLeistungsfaktoren = new System.Collections.ObjectModel.Collection<AufträgeLeistungsfaktoren>();
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<AufträgeLeistungsfaktoren> AufträgeLeistungsfaktoren
        {
            get
            {
                return this._AufträgeLeistungsfaktoren;
            }
            set
            {
                this._AufträgeLeistungsfaktoren = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Bankverbindungen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<Bankverbindungen> _Bankverbindungen = new System.Collections.ObjectModel.Collection<Bankverbindungen>();
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Bankverbindungen> Bankverbindungen
        {
            get
            {
                return this._Bankverbindungen;
            }
            set
            {
                this._Bankverbindungen = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Buchungen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<Buchungen> _Buchungen = new System.Collections.ObjectModel.Collection<Buchungen>();
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Buchungen> Buchungen
        {
            get
            {
                return this._Buchungen;
            }
            set
            {
                this._Buchungen = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Firmenrechnungen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<Rechnungen> _Firmenrechnungen = new System.Collections.ObjectModel.Collection<Rechnungen>();
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Rechnungen> Firmenrechnungen
        {
            get
            {
                return this._Firmenrechnungen;
            }
            set
            {
                this._Firmenrechnungen = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Mitgliedsbeiträge in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<Mitgliedsbeiträge> _Mitgliedsbeiträge = new System.Collections.ObjectModel.Collection<Mitgliedsbeiträge>();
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
        /// <summary>
        /// There are no comments for Property MitgliedschaftenKostenträgerFirma in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<Mitgliedschaften> _MitgliedschaftenKostenträgerFirma = new System.Collections.ObjectModel.Collection<Mitgliedschaften>();
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Mitgliedschaften> MitgliedschaftenKostenträgerFirma
        {
            get
            {
                return this._MitgliedschaftenKostenträgerFirma;
            }
            set
            {
                this._MitgliedschaftenKostenträgerFirma = value;
            }
        }
        /// <summary>
        /// There are no comments for Property MitgliedschaftenMandanten in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<Mitgliedschaften> _MitgliedschaftenMandanten = new System.Collections.ObjectModel.Collection<Mitgliedschaften>();
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Mitgliedschaften> MitgliedschaftenMandanten
        {
            get
            {
                return this._MitgliedschaftenMandanten;
            }
            set
            {
                this._MitgliedschaftenMandanten = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Mitgliedschaften in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<Mitgliedschaften> _Mitgliedschaften = new System.Collections.ObjectModel.Collection<Mitgliedschaften>();
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Mitgliedschaften> Mitgliedschaften
        {
            get
            {
                return this._Mitgliedschaften;
            }
            set
            {
                this._Mitgliedschaften = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Vereinsdaten in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<Vereinsdaten> _Vereinsdaten = new System.Collections.ObjectModel.Collection<Vereinsdaten>();
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Vereinsdaten> Vereinsdaten
        {
            get
            {
                return this._Vereinsdaten;
            }
            set
            {
                this._Vereinsdaten = value;
            }
        }
        /// <summary>
        /// There are no comments for Property MaßnahmeergebnisseWeitereEntwicklung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<MaßnahmeergebnisseWeitereEntwicklung> _MaßnahmeergebnisseWeitereEntwicklung = new System.Collections.ObjectModel.Collection<MaßnahmeergebnisseWeitereEntwicklung>();
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<MaßnahmeergebnisseWeitereEntwicklung> MaßnahmeergebnisseWeitereEntwicklung
        {
            get
            {
                return this._MaßnahmeergebnisseWeitereEntwicklung;
            }
            set
            {
                this._MaßnahmeergebnisseWeitereEntwicklung = value;
            }
        }
        /// <summary>
        /// There are no comments for Property SchuldatenBamfErstverfahren in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<Schuldaten> _SchuldatenBamfErstverfahren = new System.Collections.ObjectModel.Collection<Schuldaten>();
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Schuldaten> SchuldatenBamfErstverfahren
        {
            get
            {
                return this._SchuldatenBamfErstverfahren;
            }
            set
            {
                this._SchuldatenBamfErstverfahren = value;
            }
        }
        /// <summary>
        /// There are no comments for Property SchuldatenBamfWiederholerverfahren in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<Schuldaten> _SchuldatenBamfWiederholerverfahren = new System.Collections.ObjectModel.Collection<Schuldaten>();
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Schuldaten> SchuldatenBamfWiederholerverfahren
        {
            get
            {
                return this._SchuldatenBamfWiederholerverfahren;
            }
            set
            {
                this._SchuldatenBamfWiederholerverfahren = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Telefonjournal in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<Telefonjournal> _Telefonjournal = new System.Collections.ObjectModel.Collection<Telefonjournal>();
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Telefonjournal> Telefonjournal
        {
            get
            {
                return this._Telefonjournal;
            }
            set
            {
                this._Telefonjournal = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Verträge in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<Verträge> _Verträge = new System.Collections.ObjectModel.Collection<Verträge>();
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Verträge> Verträge
        {
            get
            {
                return this._Verträge;
            }
            set
            {
                this._Verträge = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Vorgänge in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<Vorgänge> _Vorgänge = new System.Collections.ObjectModel.Collection<Vorgänge>();
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Vorgänge> Vorgänge
        {
            get
            {
                return this._Vorgänge;
            }
            set
            {
                this._Vorgänge = value;
            }
        }
        /// <summary>
        /// Liefert die Korrespondenzadresse der Firma
        /// </summary>
        public FirmenAdressen? Korrespondenzanschrift => Adressen?.SingleOrDefault(a => a.TechDaten.Geloescht == false && a.IstKorrespondenzanschrift == true);
        /// <summary>
        /// Liefert die Hauptadresse der Firma
        /// </summary>
        public FirmenAdressen? Hauptanschrift => Adressen?.SingleOrDefault(a => a.TechDaten.Geloescht == false && a.IstHauptanschrift == true);
        /// <summary>
        /// Liefert die Referenznummern der Firma
        /// </summary>
        public System.Collections.ObjectModel.Collection<Referenznummern>? ReferenceNumbers => Referenznummern;

        /// <summary>
        /// Liefert eine stringrepresentation der Firma, unabhängig davon, ob die Firma eine Person ist oder nicht
        /// </summary>
        public string ToName(NameType.NameFormat nameFormat = NameType.NameFormat.TitelVornameNachname)
        {
            return (!string.IsNullOrWhiteSpace(Name.ToString(nameFormat))) ? Name.ToString(nameFormat) : Firmenname.ToString();
        }
        #endregion
    }

    public class FirmennameType
    {
        /// <summary>
        /// Die laut Definition zulässige maximale Länge beträgt für Name1 41 Zeichen. Die unzulässige Verwendung von umlautlosen Schreibweisen ist zu berichtigen.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Name1;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Name1
        {
            get
            {
                return this._Name1;
            }
            set
            {
                this._Name1 = value;
            }
        }
        /// <summary>
        /// Die laut Definition zulässige maximale Länge beträgt für Name2 41 Zeichen. Die unzulässige Verwendung von umlautlosen Schreibweisen ist zu berichtigen.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Name2;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Name2
        {
            get
            {
                return this._Name2;
            }
            set
            {
                this._Name2 = value;
            }
        }
        /// <summary>
        /// Liefert das vollständige Firmenfeld als String
        /// </summary>
        public override string ToString()
        {
            if (string.IsNullOrWhiteSpace(Name2))
            {
                return Name1;
            }

            if (string.IsNullOrWhiteSpace(Name1))
            {
                return Name2;
            }

            return Name1 + ' ' + Name2;
        }
    }

}
