namespace Raldero.connect.core.Clients
{
    /// <summary>
    /// There are no comments for AghBerichteSingle in the schema.
    /// </summary>
    public class AghBerichteSingle : Microsoft.OData.Client.DataServiceQuerySingle<AghBerichte>
    {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private EreignisSingle _Anforderung;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private EreignisSingle _Bericht;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private EreignisSingle _Erledigung;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AuftraegeSingle _Auftrag;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private FormulareSingle _Formular;
        /// <summary>
        /// Initialize a new AghBerichteSingle object.
        /// </summary>
        public AghBerichteSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        /// <summary>
        /// Initialize a new AghBerichteSingle object.
        /// </summary>
        public AghBerichteSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        /// <summary>
        /// Initialize a new AghBerichteSingle object.
        /// </summary>
        public AghBerichteSingle(Microsoft.OData.Client.DataServiceQuerySingle<AghBerichte> query) : 
                base(query)
        {
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual EreignisSingle Anforderung
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Anforderung == null))
                {
                    this._Anforderung = new EreignisSingle(this.Context, this.GetPath("Anforderung"));
                }
                return this._Anforderung;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual EreignisSingle Bericht
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Bericht == null))
                {
                    this._Bericht = new EreignisSingle(this.Context, this.GetPath("Bericht"));
                }
                return this._Bericht;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual EreignisSingle Erledigung
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Erledigung == null))
                {
                    this._Erledigung = new EreignisSingle(this.Context, this.GetPath("Erledigung"));
                }
                return this._Erledigung;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual AuftraegeSingle Auftrag
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Auftrag == null))
                {
                    this._Auftrag = new AuftraegeSingle(this.Context, this.GetPath("Auftrag"));
                }
                return this._Auftrag;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual FormulareSingle Formular
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Formular == null))
                {
                    this._Formular = new FormulareSingle(this.Context, this.GetPath("Formular"));
                }
                return this._Formular;
            }
        }
    }
    /// <summary>
    /// There are no comments for AghBerichte in the schema.
    /// </summary>
    /// <KeyProperties>
    /// ID
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute(new string[] {
            "ID"})]
    public class AghBerichte : Microsoft.OData.Client.BaseEntityType
    {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _AuftragID;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Berichttyp;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.DateTimeOffset> _TerminBis;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.DateTimeOffset> _Erledigungsdatum;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _FormularID;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Eigenschaften;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Ereignis _Anforderung;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Ereignis _Bericht;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Ereignis _Erledigung;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Auftraege _Auftrag;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Formulare _Formular;
        /// <summary>
        /// Create a new AghBerichte object.
        /// </summary>
        /// <param name="ID">Initial value of ID.</param>
        /// <param name="anforderung">Initial value of Anforderung.</param>
        /// <param name="bericht">Initial value of Bericht.</param>
        /// <param name="erledigung">Initial value of Erledigung.</param>
        /// <param name="auftrag">Initial value of Auftrag.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static AghBerichte CreateAghBerichte(int ID, Ereignis anforderung, Ereignis bericht, Ereignis erledigung, Auftraege auftrag)
        {
            AghBerichte aghBerichte = new AghBerichte();
            aghBerichte.ID = ID;
            if ((anforderung == null))
            {
                throw new System.ArgumentNullException("anforderung");
            }
            aghBerichte.Anforderung = anforderung;
            if ((bericht == null))
            {
                throw new System.ArgumentNullException("bericht");
            }
            aghBerichte.Bericht = bericht;
            if ((erledigung == null))
            {
                throw new System.ArgumentNullException("erledigung");
            }
            aghBerichte.Erledigung = erledigung;
            if ((auftrag == null))
            {
                throw new System.ArgumentNullException("auftrag");
            }
            aghBerichte.Auftrag = auftrag;
            return aghBerichte;
        }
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
        /// <summary>
        /// There are no comments for Property AuftragID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> AuftragID
        {
            get
            {
                return this._AuftragID;
            }
            set
            {
                this._AuftragID = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Berichttyp in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Berichttyp
        {
            get
            {
                return this._Berichttyp;
            }
            set
            {
                this._Berichttyp = value;
            }
        }
        /// <summary>
        /// There are no comments for Property TerminBis in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.DateTimeOffset> TerminBis
        {
            get
            {
                return this._TerminBis;
            }
            set
            {
                this._TerminBis = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Erledigungsdatum in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.DateTimeOffset> Erledigungsdatum
        {
            get
            {
                return this._Erledigungsdatum;
            }
            set
            {
                this._Erledigungsdatum = value;
            }
        }
        /// <summary>
        /// There are no comments for Property FormularID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> FormularID
        {
            get
            {
                return this._FormularID;
            }
            set
            {
                this._FormularID = value;
            }
        }
        /// <summary>
        /// There are no comments for Property TechDaten in the schema.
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
        /// <summary>
        /// There are no comments for Property Anforderung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Anforderung is required.")]
        public virtual Ereignis Anforderung
        {
            get
            {
                return this._Anforderung;
            }
            set
            {
                this._Anforderung = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Bericht in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Bericht is required.")]
        public virtual Ereignis Bericht
        {
            get
            {
                return this._Bericht;
            }
            set
            {
                this._Bericht = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Erledigung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Erledigung is required.")]
        public virtual Ereignis Erledigung
        {
            get
            {
                return this._Erledigung;
            }
            set
            {
                this._Erledigung = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Auftrag in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Auftrag is required.")]
        public virtual Auftraege Auftrag
        {
            get
            {
                return this._Auftrag;
            }
            set
            {
                this._Auftrag = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Formular in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Formulare Formular
        {
            get
            {
                return this._Formular;
            }
            set
            {
                this._Formular = value;
            }
        }
    }
    /// <summary>
    /// There are no comments for AkquiseSingle in the schema.
    /// </summary>
    public class AkquiseSingle : Microsoft.OData.Client.DataServiceQuerySingle<Akquise>
    {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AuftraegeSingle _Auftrag;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private KontakteAnsprechpartnerSingle _DebitorAp;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Referenznummern> _Referenznummern;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AuftraegeDebitorenSingle _Debitor;
        /// <summary>
        /// Initialize a new AkquiseSingle object.
        /// </summary>
        public AkquiseSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        /// <summary>
        /// Initialize a new AkquiseSingle object.
        /// </summary>
        public AkquiseSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        /// <summary>
        /// Initialize a new AkquiseSingle object.
        /// </summary>
        public AkquiseSingle(Microsoft.OData.Client.DataServiceQuerySingle<Akquise> query) : 
                base(query)
        {
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual AuftraegeSingle Auftrag
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Auftrag == null))
                {
                    this._Auftrag = new AuftraegeSingle(this.Context, this.GetPath("Auftrag"));
                }
                return this._Auftrag;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual KontakteAnsprechpartnerSingle DebitorAp
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._DebitorAp == null))
                {
                    this._DebitorAp = new KontakteAnsprechpartnerSingle(this.Context, this.GetPath("DebitorAp"));
                }
                return this._DebitorAp;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Referenznummern> Referenznummern
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Referenznummern == null))
                {
                    this._Referenznummern = this.Context.CreateQuery<Referenznummern>(this.GetPath("Referenznummern"));
                }
                return this._Referenznummern;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual AuftraegeDebitorenSingle Debitor
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Debitor == null))
                {
                    this._Debitor = new AuftraegeDebitorenSingle(this.Context, this.GetPath("Debitor"));
                }
                return this._Debitor;
            }
        }
    }
    /// <summary>
    /// There are no comments for Akquise in the schema.
    /// </summary>
    /// <KeyProperties>
    /// ID
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute(new string[] {
            "ID"})]
    public class Akquise : Microsoft.OData.Client.BaseEntityType
    {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _AuftragID;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _DebitorID;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _DebitorApID;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Akquisezweck;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private NameType _TnName;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AdressenType _TnAnschrift;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private KommunikationType _TnKommunikation;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Massnahmeziel;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Ausbildungsberuf;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Ausbildungsbetrieb;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Gesamtstunden;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _StundenFoerderbereich;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _LageVerteilungStdWoche;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _SozPaedBetreuung;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _BerufspraktischeInhalte;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Bemerkungen;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _NachrichtGesendet;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.Guid> _NachrichtID;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Status;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _StatusVermerk;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.DateTimeOffset> _Antragsdatum;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.DateTimeOffset> _Aufnahmezeit;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Eigenschaften;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Auftraege _Auftrag;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private KontakteAnsprechpartner _DebitorAp;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<Referenznummern> _Referenznummern = new System.Collections.ObjectModel.Collection<Referenznummern>();
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AuftraegeDebitoren _Debitor;
        /// <summary>
        /// Create a new Akquise object.
        /// </summary>
        /// <param name="ID">Initial value of ID.</param>
        /// <param name="tnName">Initial value of TnName.</param>
        /// <param name="tnAnschrift">Initial value of TnAnschrift.</param>
        /// <param name="tnKommunikation">Initial value of TnKommunikation.</param>
        /// <param name="techDaten">Initial value of TechDaten.</param>
        /// <param name="auftrag">Initial value of Auftrag.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Akquise CreateAkquise(int ID, NameType tnName, AdressenType tnAnschrift, KommunikationType tnKommunikation, TechDatenType techDaten, Auftraege auftrag)
        {
            Akquise akquise = new Akquise();
            akquise.ID = ID;
            if ((tnName == null))
            {
                throw new System.ArgumentNullException("tnName");
            }
            akquise.TnName = tnName;
            if ((tnAnschrift == null))
            {
                throw new System.ArgumentNullException("tnAnschrift");
            }
            akquise.TnAnschrift = tnAnschrift;
            if ((tnKommunikation == null))
            {
                throw new System.ArgumentNullException("tnKommunikation");
            }
            akquise.TnKommunikation = tnKommunikation;
            if ((techDaten == null))
            {
                throw new System.ArgumentNullException("techDaten");
            }
            akquise.TechDaten = techDaten;
            if ((auftrag == null))
            {
                throw new System.ArgumentNullException("auftrag");
            }
            akquise.Auftrag = auftrag;
            return akquise;
        }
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
        /// <summary>
        /// There are no comments for Property AuftragID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> AuftragID
        {
            get
            {
                return this._AuftragID;
            }
            set
            {
                this._AuftragID = value;
            }
        }
        /// <summary>
        /// There are no comments for Property DebitorID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> DebitorID
        {
            get
            {
                return this._DebitorID;
            }
            set
            {
                this._DebitorID = value;
            }
        }
        /// <summary>
        /// There are no comments for Property DebitorApID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> DebitorApID
        {
            get
            {
                return this._DebitorApID;
            }
            set
            {
                this._DebitorApID = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Akquisezweck in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Akquisezweck
        {
            get
            {
                return this._Akquisezweck;
            }
            set
            {
                this._Akquisezweck = value;
            }
        }
        /// <summary>
        /// There are no comments for Property TnName in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="TnName is required.")]
        public virtual NameType TnName
        {
            get
            {
                return this._TnName;
            }
            set
            {
                this._TnName = value;
            }
        }
        /// <summary>
        /// There are no comments for Property TnAnschrift in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="TnAnschrift is required.")]
        public virtual AdressenType TnAnschrift
        {
            get
            {
                return this._TnAnschrift;
            }
            set
            {
                this._TnAnschrift = value;
            }
        }
        /// <summary>
        /// There are no comments for Property TnKommunikation in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="TnKommunikation is required.")]
        public virtual KommunikationType TnKommunikation
        {
            get
            {
                return this._TnKommunikation;
            }
            set
            {
                this._TnKommunikation = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Massnahmeziel in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Massnahmeziel
        {
            get
            {
                return this._Massnahmeziel;
            }
            set
            {
                this._Massnahmeziel = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Ausbildungsberuf in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Ausbildungsberuf
        {
            get
            {
                return this._Ausbildungsberuf;
            }
            set
            {
                this._Ausbildungsberuf = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Ausbildungsbetrieb in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Ausbildungsbetrieb
        {
            get
            {
                return this._Ausbildungsbetrieb;
            }
            set
            {
                this._Ausbildungsbetrieb = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Gesamtstunden in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Gesamtstunden
        {
            get
            {
                return this._Gesamtstunden;
            }
            set
            {
                this._Gesamtstunden = value;
            }
        }
        /// <summary>
        /// There are no comments for Property StundenFoerderbereich in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string StundenFoerderbereich
        {
            get
            {
                return this._StundenFoerderbereich;
            }
            set
            {
                this._StundenFoerderbereich = value;
            }
        }
        /// <summary>
        /// There are no comments for Property LageVerteilungStdWoche in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string LageVerteilungStdWoche
        {
            get
            {
                return this._LageVerteilungStdWoche;
            }
            set
            {
                this._LageVerteilungStdWoche = value;
            }
        }
        /// <summary>
        /// There are no comments for Property SozPaedBetreuung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> SozPaedBetreuung
        {
            get
            {
                return this._SozPaedBetreuung;
            }
            set
            {
                this._SozPaedBetreuung = value;
            }
        }
        /// <summary>
        /// There are no comments for Property BerufspraktischeInhalte in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> BerufspraktischeInhalte
        {
            get
            {
                return this._BerufspraktischeInhalte;
            }
            set
            {
                this._BerufspraktischeInhalte = value;
            }
        }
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
        /// <summary>
        /// There are no comments for Property NachrichtGesendet in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> NachrichtGesendet
        {
            get
            {
                return this._NachrichtGesendet;
            }
            set
            {
                this._NachrichtGesendet = value;
            }
        }
        /// <summary>
        /// There are no comments for Property NachrichtID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.Guid> NachrichtID
        {
            get
            {
                return this._NachrichtID;
            }
            set
            {
                this._NachrichtID = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Status in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Status
        {
            get
            {
                return this._Status;
            }
            set
            {
                this._Status = value;
            }
        }
        /// <summary>
        /// There are no comments for Property StatusVermerk in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string StatusVermerk
        {
            get
            {
                return this._StatusVermerk;
            }
            set
            {
                this._StatusVermerk = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Antragsdatum in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.DateTimeOffset> Antragsdatum
        {
            get
            {
                return this._Antragsdatum;
            }
            set
            {
                this._Antragsdatum = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Aufnahmezeit in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.DateTimeOffset> Aufnahmezeit
        {
            get
            {
                return this._Aufnahmezeit;
            }
            set
            {
                this._Aufnahmezeit = value;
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
        /// <summary>
        /// There are no comments for Property Auftrag in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Auftrag is required.")]
        public virtual Auftraege Auftrag
        {
            get
            {
                return this._Auftrag;
            }
            set
            {
                this._Auftrag = value;
            }
        }
        /// <summary>
        /// There are no comments for Property DebitorAp in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual KontakteAnsprechpartner DebitorAp
        {
            get
            {
                return this._DebitorAp;
            }
            set
            {
                this._DebitorAp = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Referenznummern in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        /// There are no comments for Property Debitor in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual AuftraegeDebitoren Debitor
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
    }
    /// <summary>
    /// There are no comments for AktivierungSingle in the schema.
    /// </summary>
    public class AktivierungSingle : Microsoft.OData.Client.DataServiceQuerySingle<Aktivierung>
    {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private MandantenSingle _Mandant;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private PersonenBaseSingle _Person;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TeilnahmeverlaufSingle _Teilnahmeverlauf;
        /// <summary>
        /// Initialize a new AktivierungSingle object.
        /// </summary>
        public AktivierungSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        /// <summary>
        /// Initialize a new AktivierungSingle object.
        /// </summary>
        public AktivierungSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        /// <summary>
        /// Initialize a new AktivierungSingle object.
        /// </summary>
        public AktivierungSingle(Microsoft.OData.Client.DataServiceQuerySingle<Aktivierung> query) : 
                base(query)
        {
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual MandantenSingle Mandant
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Mandant == null))
                {
                    this._Mandant = new MandantenSingle(this.Context, this.GetPath("Mandant"));
                }
                return this._Mandant;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual PersonenBaseSingle Person
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Person == null))
                {
                    this._Person = new PersonenBaseSingle(this.Context, this.GetPath("Person"));
                }
                return this._Person;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual TeilnahmeverlaufSingle Teilnahmeverlauf
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Teilnahmeverlauf == null))
                {
                    this._Teilnahmeverlauf = new TeilnahmeverlaufSingle(this.Context, this.GetPath("Teilnahmeverlauf"));
                }
                return this._Teilnahmeverlauf;
            }
        }
    }
}
