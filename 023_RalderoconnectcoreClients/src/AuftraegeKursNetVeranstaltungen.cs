namespace Raldero.connect.core.Clients
{
    /// <summary>
    /// There are no comments for Priletra.emaw.DataService.AuftraegeKursNetVeranstaltungen in the schema.
    /// </summary>
    /// <KeyProperties>
    /// ID
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class AuftraegeKursNetVeranstaltungen : Microsoft.OData.Client.BaseEntityType
    {
        /// <summary>
        /// Create a new AuftraegeKursNetVeranstaltungen object.
        /// </summary>
        /// <param name="ID">Initial value of ID.</param>
        /// <param name="zeitraum">Initial value of Zeitraum.</param>
        /// <param name="techDaten">Initial value of TechDaten.</param>
        /// <param name="auftragKursNet">Initial value of AuftragKursNet.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static AuftraegeKursNetVeranstaltungen CreateAuftraegeKursNetVeranstaltungen(int ID, ZeitraumType zeitraum, TechDatenType techDaten, AuftraegeKursNet auftragKursNet)
        {
            AuftraegeKursNetVeranstaltungen auftraegeKursNetVeranstaltungen = new AuftraegeKursNetVeranstaltungen();
            auftraegeKursNetVeranstaltungen.ID = ID;
            if ((zeitraum == null))
            {
                throw new System.ArgumentNullException("zeitraum");
            }
            auftraegeKursNetVeranstaltungen.Zeitraum = zeitraum;
            if ((techDaten == null))
            {
                throw new System.ArgumentNullException("techDaten");
            }
            auftraegeKursNetVeranstaltungen.TechDaten = techDaten;
            if ((auftragKursNet == null))
            {
                throw new System.ArgumentNullException("auftragKursNet");
            }
            auftraegeKursNetVeranstaltungen.AuftragKursNet = auftragKursNet;
            return auftraegeKursNetVeranstaltungen;
        }
        #region Primitive Properties

        /// <summary>
        /// There are no comments for Property ID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;

        /// <summary>
        /// There are no comments for Property AuftragKursNetID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> AuftragKursNetID
        {
            get
            {
                return this._AuftragKursNetID;
            }
            set
            {
                this._AuftragKursNetID = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _AuftragKursNetID;

        /// <summary>
        /// There are no comments for Property KursNetID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string KursNetID
        {
            get
            {
                return this._KursNetID;
            }
            set
            {
                this._KursNetID = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _KursNetID;

        /// <summary>
        /// There are no comments for Property Zeitraum in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Zeitraum is required.")]
        public virtual ZeitraumType Zeitraum
        {
            get
            {
                return this._Zeitraum;
            }
            set
            {
                this._Zeitraum = value;}
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ZeitraumType _Zeitraum;
        /// <summary>
        /// There are no comments for Property Umfang in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Umfang
        {
            get
            {
                return this._Umfang;
            }
            set
            {
                this._Umfang = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Umfang;

        /// <summary>
        /// There are no comments for Property Bemerkungen in the schema.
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
        private string _Bemerkungen;

        /// <summary>
        /// There are no comments for Property Zeitrahmen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Zeitrahmen
        {
            get
            {
                return this._Zeitrahmen;
            }
            set
            {
                this._Zeitrahmen = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Zeitrahmen;

        /// <summary>
        /// There are no comments for Property IndividuellerEinstieg in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> IndividuellerEinstieg
        {
            get
            {
                return this._IndividuellerEinstieg;
            }
            set
            {
                this._IndividuellerEinstieg = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _IndividuellerEinstieg;

        /// <summary>
        /// There are no comments for Property Anmeldeschluss in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.DateTimeOffset> Anmeldeschluss
        {
            get
            {
                return this._Anmeldeschluss;
            }
            set
            {
                this._Anmeldeschluss = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.DateTimeOffset> _Anmeldeschluss;

        /// <summary>
        /// There are no comments for Property Freigabedatum in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.DateTimeOffset> Freigabedatum
        {
            get
            {
                return this._Freigabedatum;
            }
            set
            {
                this._Freigabedatum = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.DateTimeOffset> _Freigabedatum;

        /// <summary>
        /// There are no comments for Property Ablaufdatum in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.DateTimeOffset> Ablaufdatum
        {
            get
            {
                return this._Ablaufdatum;
            }
            set
            {
                this._Ablaufdatum = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.DateTimeOffset> _Ablaufdatum;

        /// <summary>
        /// There are no comments for Property Unterrichtsform in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Unterrichtsform
        {
            get
            {
                return this._Unterrichtsform;
            }
            set
            {
                this._Unterrichtsform = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Unterrichtsform;

        /// <summary>
        /// There are no comments for Property Unterrichtszeiten in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Unterrichtszeiten
        {
            get
            {
                return this._Unterrichtszeiten;
            }
            set
            {
                this._Unterrichtszeiten = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Unterrichtszeiten;

        /// <summary>
        /// There are no comments for Property UnterrichtBemerkungen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string UnterrichtBemerkungen
        {
            get
            {
                return this._UnterrichtBemerkungen;
            }
            set
            {
                this._UnterrichtBemerkungen = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _UnterrichtBemerkungen;

        /// <summary>
        /// There are no comments for Property KostenBetrag in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<decimal> KostenBetrag
        {
            get
            {
                return this._KostenBetrag;
            }
            set
            {
                this._KostenBetrag = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<decimal> _KostenBetrag;

        /// <summary>
        /// There are no comments for Property KostenWährung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string KostenWährung
        {
            get
            {
                return this._KostenWährung;
            }
            set
            {
                this._KostenWährung = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _KostenWährung;

        /// <summary>
        /// There are no comments for Property KostenBemerkungen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string KostenBemerkungen
        {
            get
            {
                return this._KostenBemerkungen;
            }
            set
            {
                this._KostenBemerkungen = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _KostenBemerkungen;

        /// <summary>
        /// There are no comments for Property QualiKurzarbeit in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> QualiKurzarbeit
        {
            get
            {
                return this._QualiKurzarbeit;
            }
            set
            {
                this._QualiKurzarbeit = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _QualiKurzarbeit;

        /// <summary>
        /// There are no comments for Property VeranstaltungsortID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> VeranstaltungsortID
        {
            get
            {
                return this._VeranstaltungsortID;
            }
            set
            {
                this._VeranstaltungsortID = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _VeranstaltungsortID;

        /// <summary>
        /// There are no comments for Property Maßnahmenummer in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Maßnahmenummer
        {
            get
            {
                return this._Maßnahmenummer;
            }
            set
            {
                this._Maßnahmenummer = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Maßnahmenummer;

        /// <summary>
        /// There are no comments for Property ZulassungFörderung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> ZulassungFörderung
        {
            get
            {
                return this._ZulassungFörderung;
            }
            set
            {
                this._ZulassungFörderung = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _ZulassungFörderung;

        /// <summary>
        /// There are no comments for Property TnMin in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> TnMin
        {
            get
            {
                return this._TnMin;
            }
            set
            {
                this._TnMin = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _TnMin;

        /// <summary>
        /// There are no comments for Property TnMax in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> TnMax
        {
            get
            {
                return this._TnMax;
            }
            set
            {
                this._TnMax = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _TnMax;

        /// <summary>
        /// There are no comments for Property PrüfendeStelle in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string PrüfendeStelle
        {
            get
            {
                return this._PrüfendeStelle;
            }
            set
            {
                this._PrüfendeStelle = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _PrüfendeStelle;

        /// <summary>
        /// There are no comments for Property Kommentar in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Kommentar
        {
            get
            {
                return this._Kommentar;
            }
            set
            {
                this._Kommentar = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Kommentar;

        /// <summary>
        /// There are no comments for Property LinkInfomaterial in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string LinkInfomaterial
        {
            get
            {
                return this._LinkInfomaterial;
            }
            set
            {
                this._LinkInfomaterial = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _LinkInfomaterial;

        /// <summary>
        /// There are no comments for Property BestellnummerIntern in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string BestellnummerIntern
        {
            get
            {
                return this._BestellnummerIntern;
            }
            set
            {
                this._BestellnummerIntern = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _BestellnummerIntern;

        /// <summary>
        /// There are no comments for Property Veranstaltungsablauf in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Veranstaltungsablauf
        {
            get
            {
                return this._Veranstaltungsablauf;
            }
            set
            {
                this._Veranstaltungsablauf = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Veranstaltungsablauf;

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
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;

        /// <summary>
        /// There are no comments for Property Eigenschaften in the schema.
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
        private string _Eigenschaften;

        /// <summary>
        /// There are no comments for Property HatPraxisanteil in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> HatPraxisanteil
        {
            get
            {
                return this._HatPraxisanteil;
            }
            set
            {
                this._HatPraxisanteil = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _HatPraxisanteil;

        /// <summary>
        /// There are no comments for Property IstInhouse in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> IstInhouse
        {
            get
            {
                return this._IstInhouse;
            }
            set
            {
                this._IstInhouse = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _IstInhouse;

        /// <summary>
        /// There are no comments for Property IstBerufsbegleitend in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> IstBerufsbegleitend
        {
            get
            {
                return this._IstBerufsbegleitend;
            }
            set
            {
                this._IstBerufsbegleitend = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _IstBerufsbegleitend;

        /// <summary>
        /// There are no comments for Property UnterrichtsformText in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string UnterrichtsformText
        {
            get
            {
                return this._UnterrichtsformText;
            }
            set
            {
                this._UnterrichtsformText = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _UnterrichtsformText;

        /// <summary>
        /// There are no comments for Property Unterrichtszeit in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Unterrichtszeit
        {
            get
            {
                return this._Unterrichtszeit;
            }
            set
            {
                this._Unterrichtszeit = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Unterrichtszeit;

        /// <summary>
        /// There are no comments for Property FürAzubisGeeignet in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> FürAzubisGeeignet
        {
            get
            {
                return this._FürAzubisGeeignet;
            }
            set
            {
                this._FürAzubisGeeignet = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _FürAzubisGeeignet;
        #endregion

        #region Navigation Properties

        /// <summary>
        /// There are no comments for Property Veranstaltungsort in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual AdressenBase Veranstaltungsort
        {
            get
            {
                return this._Veranstaltungsort;
            }
            set
            {
                this._Veranstaltungsort = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AdressenBase _Veranstaltungsort;

        /// <summary>
        /// There are no comments for Property AuftragKursNet in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="AuftragKursNet is required.")]
        public virtual AuftraegeKursNet AuftragKursNet
        {
            get
            {
                return this._AuftragKursNet;
            }
            set
            {
                this._AuftragKursNet = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AuftraegeKursNet _AuftragKursNet;

        /// <summary>
        /// There are no comments for Property Ansprechpartner in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<ZustaendigkeitenBase> Ansprechpartner
        {
            get
            {
                return this._Ansprechpartner;
            }
            set
            {
                this._Ansprechpartner = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<ZustaendigkeitenBase> _Ansprechpartner = new System.Collections.ObjectModel.Collection<ZustaendigkeitenBase>();
        #endregion
    }
}
