namespace Raldero.connect.core.Clients
{
    /// <summary>
    /// There are no comments for emaw.Types.Verträge in the schema.
    /// </summary>
    [Microsoft.OData.Client.KeyAttribute(new string[] {
                "Version",
                "VertragsNr"})]
    public class Verträge : Microsoft.OData.Client.BaseEntityType
    {
        /// <summary>
        /// Create a new Verträge object.
        /// </summary>
        /// <param name="vertragsNr">Initial value of VertragsNr.</param>
        /// <param name="version">Initial value of Version.</param>
        /// <param name="versionshistory">Initial value of Versionshistory.</param>
        /// <param name="kunde">Initial value of Kunde.</param>
        /// <param name="produkt">Initial value of Produkt.</param>
        /// <param name="vertragsart">Initial value of Vertragsart.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Verträge CreateVerträge(int vertragsNr, int version, string versionshistory, FirmenBase kunde, Produkte produkt, Vertragsarten vertragsart)
        {
            Verträge verträge = new Verträge();
            verträge.VertragsNr = vertragsNr;
            verträge.Version = version;
            verträge.Versionshistory = versionshistory;
            if ((kunde == null))
            {
                throw new System.ArgumentNullException("kunde");
            }
            verträge.Kunde = kunde;
            if ((produkt == null))
            {
                throw new System.ArgumentNullException("produkt");
            }
            verträge.Produkt = produkt;
            if ((vertragsart == null))
            {
                throw new System.ArgumentNullException("vertragsart");
            }
            verträge.Vertragsart = vertragsart;
            return verträge;
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _VertragsNr;

        /// <summary>
        /// There are no comments for VertragsNr in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="VertragsNr is required.")]
        public virtual int VertragsNr
        {
            get
            {
                return this._VertragsNr;
            }
            set
            {
                this._VertragsNr = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _Version;

        /// <summary>
        /// There are no comments for Version in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Version is required.")]
        public virtual int Version
        {
            get
            {
                return this._Version;
            }
            set
            {
                this._Version = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _VertragsartID;

        /// <summary>
        /// There are no comments for VertragsartID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> VertragsartID
        {
            get
            {
                return this._VertragsartID;
            }
            set
            {
                this._VertragsartID = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _KundeID;

        /// <summary>
        /// There are no comments for KundeID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> KundeID
        {
            get
            {
                return this._KundeID;
            }
            set
            {
                this._KundeID = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _ProduktID;

        /// <summary>
        /// There are no comments for ProduktID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> ProduktID
        {
            get
            {
                return this._ProduktID;
            }
            set
            {
                this._ProduktID = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ZeitraumType _GeplanterZeitraum;

        /// <summary>
        /// There are no comments for GeplanterZeitraum in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual ZeitraumType GeplanterZeitraum
        {
            get
            {
                return this._GeplanterZeitraum;
            }
            set
            {
                this._GeplanterZeitraum = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ZeitraumType _Vertragszeitraum;

        /// <summary>
        /// There are no comments for Vertragszeitraum in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual ZeitraumType Vertragszeitraum
        {
            get
            {
                return this._Vertragszeitraum;
            }
            set
            {
                this._Vertragszeitraum = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _LaufzeitMonate;

        /// <summary>
        /// There are no comments for LaufzeitMonate in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> LaufzeitMonate
        {
            get
            {
                return this._LaufzeitMonate;
            }
            set
            {
                this._LaufzeitMonate = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _ZahlPeriode;

        /// <summary>
        /// There are no comments for ZahlPeriode in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> ZahlPeriode
        {
            get
            {
                return this._ZahlPeriode;
            }
            set
            {
                this._ZahlPeriode = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _BedingungenText;

        /// <summary>
        /// There are no comments for BedingungenText in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string BedingungenText
        {
            get
            {
                return this._BedingungenText;
            }
            set
            {
                this._BedingungenText = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Bemerkungen;

        /// <summary>
        /// There are no comments for Bemerkungen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Tarifbezeichnung;

        /// <summary>
        /// There are no comments for Tarifbezeichnung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Tarifbezeichnung
        {
            get
            {
                return this._Tarifbezeichnung;
            }
            set
            {
                this._Tarifbezeichnung = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _WebBenutzername;

        /// <summary>
        /// There are no comments for WebBenutzername in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string WebBenutzername
        {
            get
            {
                return this._WebBenutzername;
            }
            set
            {
                this._WebBenutzername = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _WebbPasswort;

        /// <summary>
        /// There are no comments for WebbPasswort in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string WebbPasswort
        {
            get
            {
                return this._WebbPasswort;
            }
            set
            {
                this._WebbPasswort = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;

        /// <summary>
        /// There are no comments for TechDaten in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Rechnungsform;

        /// <summary>
        /// There are no comments for Rechnungsform in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Rechnungsform
        {
            get
            {
                return this._Rechnungsform;
            }
            set
            {
                this._Rechnungsform = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Versionshistory;

        /// <summary>
        /// There are no comments for Versionshistory in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Versionshistory is required.")]
        public virtual string Versionshistory
        {
            get
            {
                return this._Versionshistory;
            }
            set
            {
                this._Versionshistory = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Änderungsgrund;

        /// <summary>
        /// There are no comments for Änderungsgrund in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Änderungsgrund
        {
            get
            {
                return this._Änderungsgrund;
            }
            set
            {
                this._Änderungsgrund = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _ZahlungsbedingungID;

        /// <summary>
        /// There are no comments for ZahlungsbedingungID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _RahmenvertragsNr;

        /// <summary>
        /// There are no comments for RahmenvertragsNr in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> RahmenvertragsNr
        {
            get
            {
                return this._RahmenvertragsNr;
            }
            set
            {
                this._RahmenvertragsNr = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _IstRahmenvertrag;

        /// <summary>
        /// There are no comments for IstRahmenvertrag in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> IstRahmenvertrag
        {
            get
            {
                return this._IstRahmenvertrag;
            }
            set
            {
                this._IstRahmenvertrag = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.DateTimeOffset> _Auftragsdatum;

        /// <summary>
        /// There are no comments for Auftragsdatum in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.DateTimeOffset> Auftragsdatum
        {
            get
            {
                return this._Auftragsdatum;
            }
            set
            {
                this._Auftragsdatum = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Präamble;

        /// <summary>
        /// There are no comments for Präamble in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Präamble
        {
            get
            {
                return this._Präamble;
            }
            set
            {
                this._Präamble = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Eigenschaften;

        /// <summary>
        /// There are no comments for Eigenschaften in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<FilterfelderVerträge> _Merkmale = new System.Collections.ObjectModel.Collection<FilterfelderVerträge>();

        /// <summary>
        /// There are no comments for Merkmale in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<FilterfelderVerträge> Merkmale
        {
            get
            {
                return this._Merkmale;
            }
            set
            {
                this._Merkmale = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<PriletraAktivierungsnummern> _PriletraAktivierungsnummern = new System.Collections.ObjectModel.Collection<PriletraAktivierungsnummern>();

        /// <summary>
        /// There are no comments for PriletraAktivierungsnummern in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<PriletraAktivierungsnummern> PriletraAktivierungsnummern
        {
            get
            {
                return this._PriletraAktivierungsnummern;
            }
            set
            {
                this._PriletraAktivierungsnummern = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<PriletraVerträgeBedingungen> _PriletraBedingungen = new System.Collections.ObjectModel.Collection<PriletraVerträgeBedingungen>();

        /// <summary>
        /// There are no comments for PriletraBedingungen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<PriletraVerträgeBedingungen> PriletraBedingungen
        {
            get
            {
                return this._PriletraBedingungen;
            }
            set
            {
                this._PriletraBedingungen = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<PriletraVerträgeDatenbanken> _PriletraDatenbanken = new System.Collections.ObjectModel.Collection<PriletraVerträgeDatenbanken>();

        /// <summary>
        /// There are no comments for PriletraDatenbanken in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<PriletraVerträgeDatenbanken> PriletraDatenbanken
        {
            get
            {
                return this._PriletraDatenbanken;
            }
            set
            {
                this._PriletraDatenbanken = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private FirmenBase _Kunde;

        /// <summary>
        /// There are no comments for Kunde in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Kunde is required.")]
        public virtual FirmenBase Kunde
        {
            get
            {
                return this._Kunde;
            }
            set
            {
                this._Kunde = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Produkte _Produkt;

        /// <summary>
        /// There are no comments for Produkt in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Produkt is required.")]
        public virtual Produkte Produkt
        {
            get
            {
                return this._Produkt;
            }
            set
            {
                this._Produkt = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<Rechnungen> _Rechnungen = new System.Collections.ObjectModel.Collection<Rechnungen>();

        /// <summary>
        /// There are no comments for Rechnungen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Rechnungen> Rechnungen
        {
            get
            {
                return this._Rechnungen;
            }
            set
            {
                this._Rechnungen = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private RechnungenZahlungsbedingungen _Zahlungsbedingung;

        /// <summary>
        /// There are no comments for Zahlungsbedingung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<VerträgeBedingungen> _Bedingungen = new System.Collections.ObjectModel.Collection<VerträgeBedingungen>();

        /// <summary>
        /// There are no comments for Bedingungen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<VerträgeBedingungen> Bedingungen
        {
            get
            {
                return this._Bedingungen;
            }
            set
            {
                this._Bedingungen = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<VerträgePersonen> _Personen = new System.Collections.ObjectModel.Collection<VerträgePersonen>();

        /// <summary>
        /// There are no comments for Personen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<VerträgePersonen> Personen
        {
            get
            {
                return this._Personen;
            }
            set
            {
                this._Personen = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<VerträgeStandorte> _Standorte = new System.Collections.ObjectModel.Collection<VerträgeStandorte>();

        /// <summary>
        /// There are no comments for Standorte in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<VerträgeStandorte> Standorte
        {
            get
            {
                return this._Standorte;
            }
            set
            {
                this._Standorte = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<VerträgeZuständigkeiten> _Zuständigkeiten = new System.Collections.ObjectModel.Collection<VerträgeZuständigkeiten>();

        /// <summary>
        /// There are no comments for Zuständigkeiten in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<VerträgeZuständigkeiten> Zuständigkeiten
        {
            get
            {
                return this._Zuständigkeiten;
            }
            set
            {
                this._Zuständigkeiten = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Vertragsarten _Vertragsart;

        /// <summary>
        /// There are no comments for Vertragsart in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Vertragsart is required.")]
        public virtual Vertragsarten Vertragsart
        {
            get
            {
                return this._Vertragsart;
            }
            set
            {
                this._Vertragsart = value;
            }
        }
    }
}
