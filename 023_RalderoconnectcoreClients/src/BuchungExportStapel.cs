namespace Raldero.connect.core.Clients {
    
    
    /// <summary>
    /// There are no comments for BuchungExportSachkonten in the schema.
    /// </summary>
    /// <KeyProperties>
    /// ID
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public partial class BuchungExportSachkonten : Microsoft.OData.Client.BaseEntityType
    {
        #region Factory Method
        /// <summary>
        /// Create a new BuchungExportSachkonten object.
        /// </summary>
        /// <param name="ID">Initial value of ID.</param>
        /// <param name="kontonummer">Initial value of Kontonummer.</param>
        /// <param name="kontobeschriftung">Initial value of Kontobeschriftung.</param>
        /// <param name="stapel">Initial value of Stapel.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static BuchungExportSachkonten CreateBuchungExportSachkonten(int ID, string kontonummer, string kontobeschriftung, BuchungExportStapel stapel)
        {
            BuchungExportSachkonten buchungExportSachkonten = new BuchungExportSachkonten();
            buchungExportSachkonten.ID = ID;
            buchungExportSachkonten.Kontonummer = kontonummer;
            buchungExportSachkonten.Kontobeschriftung = kontobeschriftung;
            if ((stapel == null))
            {
                throw new System.ArgumentNullException("stapel");
            }
            buchungExportSachkonten.Stapel = stapel;
            return buchungExportSachkonten;
        }
        #endregion
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;

        /// <summary>
        /// There are no comments for Property ID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
                this.OnIDChanged();
            }
        }
        partial void OnIDChanged();

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _StapelID;

        /// <summary>
        /// There are no comments for Property StapelID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> StapelID
        {
            get
            {
                return this._StapelID;
            }
            set
            {
                this._StapelID = value;
                this.OnStapelIDChanged();
            }
        }
        partial void OnStapelIDChanged();

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Kontonummer;

        /// <summary>
        /// There are no comments for Property Kontonummer in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="Kontonummer is required.")]
        public virtual string Kontonummer
        {
            get
            {
                return this._Kontonummer;
            }
            set
            {
                this.OnKontonummerChanging(value);
                this._Kontonummer = value;
                this.OnKontonummerChanged();
            }
        }
        partial void OnKontonummerChanging(string value);
        partial void OnKontonummerChanged();

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Kontobeschriftung;

        /// <summary>
        /// There are no comments for Property Kontobeschriftung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="Kontobeschriftung is required.")]
        public virtual string Kontobeschriftung
        {
            get
            {
                return this._Kontobeschriftung;
            }
            set
            {
                this.OnKontobeschriftungChanging(value);
                this._Kontobeschriftung = value;
                this.OnKontobeschriftungChanged();
            }
        }
        partial void OnKontobeschriftungChanging(string value);
        partial void OnKontobeschriftungChanged();

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private BuchungExportStapel _Stapel;

        /// <summary>
        /// There are no comments for Property Stapel in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="Stapel is required.")]
        public virtual BuchungExportStapel Stapel
        {
            get
            {
                return this._Stapel;
            }
            set
            {
                this._Stapel = value;
                this.OnStapelChanged();
            }
        }
        partial void OnStapelChanged();
    }

    /// <summary>
    /// Represent a Single value query
    /// </summary>
    public partial class BuchungExportStapelSingle : Microsoft.OData.Client.DataServiceQuerySingle<BuchungExportStapel>
    {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private MandantenSingle _Mandant;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<BuchungExportBuchungen> _Buchungen;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<BuchungExportPersonenkonten> _Personenkonten;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<BuchungExportSachkonten> _Sachkonten;

        public BuchungExportStapelSingle(Microsoft.OData.Client.DataServiceContext context, string path)
            : base(context, path)
        {
        }

        public BuchungExportStapelSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable)
        {
        }
        
        public BuchungExportStapelSingle(Microsoft.OData.Client.DataServiceQuerySingle<BuchungExportStapel> query) : 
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
        public virtual Microsoft.OData.Client.DataServiceQuery<BuchungExportBuchungen> Buchungen
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Buchungen == null))
                {
                    this._Buchungen = this.Context.CreateQuery<BuchungExportBuchungen>(this.GetPath("Buchungen"));
                }
                return this._Buchungen;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<BuchungExportPersonenkonten> Personenkonten
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Personenkonten == null))
                {
                    this._Personenkonten = this.Context.CreateQuery<BuchungExportPersonenkonten>(this.GetPath("Personenkonten"));
                }
                return this._Personenkonten;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<BuchungExportSachkonten> Sachkonten
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Sachkonten == null))
                {
                    this._Sachkonten = this.Context.CreateQuery<BuchungExportSachkonten>(this.GetPath("Sachkonten"));
                }
                return this._Sachkonten;
            }
        }
    }

    /// <summary>
    /// There are no comments for BuchungExportStapel in the schema.
    /// </summary>
    /// <KeyProperties>
    /// ID
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public partial class BuchungExportStapel : Microsoft.OData.Client.BaseEntityType
    {
        #region Factory Method
        /// <summary>
        /// Create a new BuchungExportStapel object.
        /// </summary>
        /// <param name="ID">Initial value of ID.</param>
        /// <param name="bezeichnung">Initial value of Bezeichnung.</param>
        /// <param name="mandant">Initial value of Mandant.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static BuchungExportStapel CreateBuchungExportStapel(int ID, string bezeichnung, Mandanten mandant)
        {
            BuchungExportStapel buchungExportStapel = new BuchungExportStapel();
            buchungExportStapel.ID = ID;
            buchungExportStapel.Bezeichnung = bezeichnung;
            if ((mandant == null))
            {
                throw new System.ArgumentNullException("mandant");
            }
            buchungExportStapel.Mandant = mandant;
            return buchungExportStapel;
        }
        #endregion
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;

        /// <summary>
        /// There are no comments for Property ID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
                this.OnIDChanged();
            }
        }
        partial void OnIDChanged();

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _MandantID;

        /// <summary>
        /// There are no comments for Property MandantID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> MandantID
        {
            get
            {
                return this._MandantID;
            }
            set
            {
                this._MandantID = value;
                this.OnMandantIDChanged();
            }
        }
        partial void OnMandantIDChanged();

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Bezeichnung;

        /// <summary>
        /// There are no comments for Property Bezeichnung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="Bezeichnung is required.")]
        public virtual string Bezeichnung
        {
            get
            {
                return this._Bezeichnung;
            }
            set
            {
                this.OnBezeichnungChanging(value);
                this._Bezeichnung = value;
                this.OnBezeichnungChanged();
            }
        }
        partial void OnBezeichnungChanging(string value);
        partial void OnBezeichnungChanged();

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.DateTimeOffset> _Datum;

        /// <summary>
        /// There are no comments for Property Datum in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.DateTimeOffset> Datum
        {
            get
            {
                return this._Datum;
            }
            set
            {
                this._Datum = value;
                this.OnDatumChanged();
            }
        }
        partial void OnDatumChanged();

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Format;

        /// <summary>
        /// There are no comments for Property Format in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Format
        {
            get
            {
                return this._Format;
            }
            set
            {
                this._Format = value;
                this.OnFormatChanged();
            }
        }
        partial void OnFormatChanged();

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _IstBuchungen;

        /// <summary>
        /// There are no comments for Property IstBuchungen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> IstBuchungen
        {
            get
            {
                return this._IstBuchungen;
            }
            set
            {
                this._IstBuchungen = value;
                this.OnIstBuchungenChanged();
            }
        }
        partial void OnIstBuchungenChanged();

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _IstDebitoren;

        /// <summary>
        /// There are no comments for Property IstDebitoren in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> IstDebitoren
        {
            get
            {
                return this._IstDebitoren;
            }
            set
            {
                this._IstDebitoren = value;
                this.OnIstDebitorenChanged();
            }
        }
        partial void OnIstDebitorenChanged();

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _IstKreditoren;

        /// <summary>
        /// There are no comments for Property IstKreditoren in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> IstKreditoren
        {
            get
            {
                return this._IstKreditoren;
            }
            set
            {
                this._IstKreditoren = value;
                this.OnIstKreditorenChanged();
            }
        }
        partial void OnIstKreditorenChanged();

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _IstSachkonten;

        /// <summary>
        /// There are no comments for Property IstSachkonten in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> IstSachkonten
        {
            get
            {
                return this._IstSachkonten;
            }
            set
            {
                this._IstSachkonten = value;
                this.OnIstSachkontenChanged();
            }
        }
        partial void OnIstSachkontenChanged();

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _Gesendet;

        /// <summary>
        /// There are no comments for Property Gesendet in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> Gesendet
        {
            get
            {
                return this._Gesendet;
            }
            set
            {
                this._Gesendet = value;
                this.OnGesendetChanged();
            }
        }
        partial void OnGesendetChanged();

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.DateTimeOffset> _GesendetAm;

        /// <summary>
        /// There are no comments for Property GesendetAm in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.DateTimeOffset> GesendetAm
        {
            get
            {
                return this._GesendetAm;
            }
            set
            {
                this._GesendetAm = value;
                this.OnGesendetAmChanged();
            }
        }
        partial void OnGesendetAmChanged();

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _GesendetAn;

        /// <summary>
        /// There are no comments for Property GesendetAn in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string GesendetAn
        {
            get
            {
                return this._GesendetAn;
            }
            set
            {
                this.OnGesendetAnChanging(value);
                this._GesendetAn = value;
                this.OnGesendetAnChanged();
            }
        }
        partial void OnGesendetAnChanging(string value);
        partial void OnGesendetAnChanged();

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Mandanten _Mandant;

        /// <summary>
        /// There are no comments for Property Mandant in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="Mandant is required.")]
        public virtual Mandanten Mandant
        {
            get
            {
                return this._Mandant;
            }
            set
            {
                this._Mandant = value;
                this.OnMandantChanged();
            }
        }
        partial void OnMandantChanged();

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<BuchungExportBuchungen> _Buchungen = new System.Collections.ObjectModel.Collection<BuchungExportBuchungen>();

        /// <summary>
        /// There are no comments for Buchungen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<BuchungExportBuchungen> Buchungen
        {
            get
            {
                return this._Buchungen;
            }
            set
            {
                this._Buchungen = value;
                this.OnBuchungenChanged();
            }
        }
        partial void OnBuchungenChanged();

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<BuchungExportPersonenkonten> _Personenkonten = new System.Collections.ObjectModel.Collection<BuchungExportPersonenkonten>();

        /// <summary>
        /// There are no comments for Personenkonten in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<BuchungExportPersonenkonten> Personenkonten
        {
            get
            {
                return this._Personenkonten;
            }
            set
            {
                this._Personenkonten = value;
                this.OnPersonenkontenChanged();
            }
        }
        partial void OnPersonenkontenChanged();

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<BuchungExportSachkonten> _Sachkonten = new System.Collections.ObjectModel.Collection<BuchungExportSachkonten>();

        /// <summary>
        /// There are no comments for Sachkonten in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<BuchungExportSachkonten> Sachkonten
        {
            get
            {
                return this._Sachkonten;
            }
            set
            {
                this._Sachkonten = value;
                this.OnSachkontenChanged();
            }
        }
        partial void OnSachkontenChanged();
    }

    /// <summary>
    /// Represent a Single value query
    /// </summary>
    public partial class BuchungslistenSingle : Microsoft.OData.Client.DataServiceQuerySingle<Buchungslisten>
    {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AuftraegeSingle _Auftrag;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<BuchungslistenBuchungen> _Buchungen;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<BuchungslistenFestschreibungen> _Festschreibungen;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<BuchungslistenLeistungsarten> _Leistungsarten;

        public BuchungslistenSingle(Microsoft.OData.Client.DataServiceContext context, string path)
            : base(context, path)
        {
        }

        public BuchungslistenSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable)
        {
        }
        
        public BuchungslistenSingle(Microsoft.OData.Client.DataServiceQuerySingle<Buchungslisten> query) : 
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
        public virtual Microsoft.OData.Client.DataServiceQuery<BuchungslistenBuchungen> Buchungen
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Buchungen == null))
                {
                    this._Buchungen = this.Context.CreateQuery<BuchungslistenBuchungen>(this.GetPath("Buchungen"));
                }
                return this._Buchungen;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<BuchungslistenFestschreibungen> Festschreibungen
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Festschreibungen == null))
                {
                    this._Festschreibungen = this.Context.CreateQuery<BuchungslistenFestschreibungen>(this.GetPath("Festschreibungen"));
                }
                return this._Festschreibungen;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<BuchungslistenLeistungsarten> Leistungsarten
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Leistungsarten == null))
                {
                    this._Leistungsarten = this.Context.CreateQuery<BuchungslistenLeistungsarten>(this.GetPath("Leistungsarten"));
                }
                return this._Leistungsarten;
            }
        }
    }

    /// <summary>
    /// There are no comments for Buchungslisten in the schema.
    /// </summary>
    /// <KeyProperties>
    /// ID
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public partial class Buchungslisten : Microsoft.OData.Client.BaseEntityType
    {
        #region Factory Method
        /// <summary>
        /// Create a new Buchungslisten object.
        /// </summary>
        /// <param name="ID">Initial value of ID.</param>
        /// <param name="bezeichnung">Initial value of Bezeichnung.</param>
        /// <param name="auftrag">Initial value of Auftrag.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Buchungslisten CreateBuchungslisten(int ID, string bezeichnung, Auftraege auftrag)
        {
            Buchungslisten buchungslisten = new Buchungslisten();
            buchungslisten.ID = ID;
            buchungslisten.Bezeichnung = bezeichnung;
            if ((auftrag == null))
            {
                throw new System.ArgumentNullException("auftrag");
            }
            buchungslisten.Auftrag = auftrag;
            return buchungslisten;
        }
        #endregion
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;

        /// <summary>
        /// There are no comments for Property ID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
                this.OnIDChanged();
            }
        }
        partial void OnIDChanged();

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _AuftragID;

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
                this.OnAuftragIDChanged();
            }
        }
        partial void OnAuftragIDChanged();

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Bezeichnung;

        /// <summary>
        /// There are no comments for Property Bezeichnung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="Bezeichnung is required.")]
        public virtual string Bezeichnung
        {
            get
            {
                return this._Bezeichnung;
            }
            set
            {
                this.OnBezeichnungChanging(value);
                this._Bezeichnung = value;
                this.OnBezeichnungChanged();
            }
        }
        partial void OnBezeichnungChanging(string value);
        partial void OnBezeichnungChanged();

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Bemerkungen;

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
                this.OnBemerkungenChanging(value);
                this._Bemerkungen = value;
                this.OnBemerkungenChanged();
            }
        }
        partial void OnBemerkungenChanging(string value);
        partial void OnBemerkungenChanged();

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ControllingType _Controlling;

        /// <summary>
        /// There are no comments for Property Controlling in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual ControllingType Controlling
        {
            get
            {
                return this._Controlling;
            }
            set
            {
                this._Controlling = value;
                this.OnControllingChanged();
            }
        }
        partial void OnControllingChanged();

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;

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
                this.OnTechDatenChanged();
            }
        }
        partial void OnTechDatenChanged();

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Eigenschaften;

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
                this.OnEigenschaftenChanging(value);
                this._Eigenschaften = value;
                this.OnEigenschaftenChanged();
            }
        }
        partial void OnEigenschaftenChanging(string value);
        partial void OnEigenschaftenChanged();

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Auftraege _Auftrag;

        /// <summary>
        /// There are no comments for Property Auftrag in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="Auftrag is required.")]
        public virtual Auftraege Auftrag
        {
            get
            {
                return this._Auftrag;
            }
            set
            {
                this._Auftrag = value;
                this.OnAuftragChanged();
            }
        }
        partial void OnAuftragChanged();

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<BuchungslistenBuchungen> _Buchungen = new System.Collections.ObjectModel.Collection<BuchungslistenBuchungen>();

        /// <summary>
        /// There are no comments for Buchungen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<BuchungslistenBuchungen> Buchungen
        {
            get
            {
                return this._Buchungen;
            }
            set
            {
                this._Buchungen = value;
                this.OnBuchungenChanged();
            }
        }
        partial void OnBuchungenChanged();

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<BuchungslistenFestschreibungen> _Festschreibungen = new System.Collections.ObjectModel.Collection<BuchungslistenFestschreibungen>();

        /// <summary>
        /// There are no comments for Festschreibungen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<BuchungslistenFestschreibungen> Festschreibungen
        {
            get
            {
                return this._Festschreibungen;
            }
            set
            {
                this._Festschreibungen = value;
                this.OnFestschreibungenChanged();
            }
        }
        partial void OnFestschreibungenChanged();

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<BuchungslistenLeistungsarten> _Leistungsarten = new System.Collections.ObjectModel.Collection<BuchungslistenLeistungsarten>();

        /// <summary>
        /// There are no comments for Leistungsarten in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<BuchungslistenLeistungsarten> Leistungsarten
        {
            get
            {
                return this._Leistungsarten;
            }
            set
            {
                this._Leistungsarten = value;
                this.OnLeistungsartenChanged();
            }
        }
        partial void OnLeistungsartenChanged();
    }

    /// <summary>
    /// Represent a Single value query
    /// </summary>
    public partial class BuchungslistenBuchungenSingle : Microsoft.OData.Client.DataServiceQuerySingle<BuchungslistenBuchungen>
    {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AufträgeLeistungsfaktorenSingle _Leistungsfaktor;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private BuchungslistenSingle _Buchungsliste;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private LeistungsartenSingle _Leistungsart;

        public BuchungslistenBuchungenSingle(Microsoft.OData.Client.DataServiceContext context, string path)
            : base(context, path)
        {
        }

        public BuchungslistenBuchungenSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable)
        {
        }
        
        public BuchungslistenBuchungenSingle(Microsoft.OData.Client.DataServiceQuerySingle<BuchungslistenBuchungen> query) : 
                base(query)
        {
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual AufträgeLeistungsfaktorenSingle Leistungsfaktor
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Leistungsfaktor == null))
                {
                    this._Leistungsfaktor = new AufträgeLeistungsfaktorenSingle(this.Context, this.GetPath("Leistungsfaktor"));
                }
                return this._Leistungsfaktor;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual BuchungslistenSingle Buchungsliste
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Buchungsliste == null))
                {
                    this._Buchungsliste = new BuchungslistenSingle(this.Context, this.GetPath("Buchungsliste"));
                }
                return this._Buchungsliste;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual LeistungsartenSingle Leistungsart
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Leistungsart == null))
                {
                    this._Leistungsart = new LeistungsartenSingle(this.Context, this.GetPath("Leistungsart"));
                }
                return this._Leistungsart;
            }
        }
    }
}
