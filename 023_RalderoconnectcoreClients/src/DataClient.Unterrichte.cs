namespace Raldero.connect.core.Clients {
    using System.Text.Json;
    using System;
    using System.Collections.ObjectModel;
    using System.CodeDom.Compiler;

    /// <summary>
    /// There are no comments for UnterrichteKlassenbuchAnwesenheitenSingle in the schema.
    /// </summary>
    public class UnterrichteKlassenbuchAnwesenheitenSingle : Microsoft.OData.Client.DataServiceQuerySingle<UnterrichteKlassenbuchAnwesenheiten>
    {
        /// <summary>
        /// There are no comments for Klassenbuch in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private UnterrichteKlassenbuchSingle _Klassenbuch;

        /// <summary>
        /// There are no comments for TnReg in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private UnterrichteTnRegSingle _TnReg;

        /// <summary>
        /// Initialize a new UnterrichteKlassenbuchAnwesenheitenSingle object.
        /// </summary>
        public UnterrichteKlassenbuchAnwesenheitenSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        
        /// <summary>
        /// Initialize a new UnterrichteKlassenbuchAnwesenheitenSingle object.
        /// </summary>
        public UnterrichteKlassenbuchAnwesenheitenSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        
        /// <summary>
        /// Initialize a new UnterrichteKlassenbuchAnwesenheitenSingle object.
        /// </summary>
        public UnterrichteKlassenbuchAnwesenheitenSingle(Microsoft.OData.Client.DataServiceQuerySingle<UnterrichteKlassenbuchAnwesenheiten> query) : 
                base(query)
        {
        }
        
        /// <summary>
        /// There are no comments for Klassenbuch in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual UnterrichteKlassenbuchSingle Klassenbuch
        {
            get
            {
                if (!this.IsComposable)
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Klassenbuch == null))
                {
                    this._Klassenbuch = new UnterrichteKlassenbuchSingle(this.Context, GetPath("Klassenbuch"));
                }
                return this._Klassenbuch;
            }
        }
        
        /// <summary>
        /// There are no comments for TnReg in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual UnterrichteTnRegSingle TnReg
        {
            get
            {
                if (!this.IsComposable)
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._TnReg == null))
                {
                    this._TnReg = new UnterrichteTnRegSingle(this.Context, GetPath("TnReg"));
                }
                return this._TnReg;
            }
        }
    }
    /// <summary>
    /// There are no comments for UnterrichteKlassenbuchAnwesenheiten in the schema.
    /// </summary>
    /// <KeyProperties>
    /// ID
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class UnterrichteKlassenbuchAnwesenheiten : Microsoft.OData.Client.BaseEntityType
    {
        /// <summary>
        /// There are no comments for Property ID in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;

        /// <summary>
        /// There are no comments for Property KlassenbuchID in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _KlassenbuchID;

        /// <summary>
        /// There are no comments for Property TnRegID in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _TnRegID;

        /// <summary>
        /// There are no comments for Property Status in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Status;

        /// <summary>
        /// There are no comments for Property Verspätungszeit in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Verspätungszeit;

        /// <summary>
        /// There are no comments for Property Verlängerungszeit in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Verlängerungszeit;

        /// <summary>
        /// There are no comments for Property Bemerkungen in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Bemerkungen;

        /// <summary>
        /// There are no comments for Property TechDaten in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;

        /// <summary>
        /// There are no comments for Klassenbuch in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private UnterrichteKlassenbuch _Klassenbuch;

        /// <summary>
        /// There are no comments for TnReg in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private UnterrichteTnReg _TnReg;
        /// <summary>
        /// Create a new UnterrichteKlassenbuchAnwesenheiten object.
        /// </summary>
        /// <param name="iD">Initial value of ID.</param>
        /// <param name="klassenbuch">Initial value of Klassenbuch.</param>
        /// <param name="tnReg">Initial value of TnReg.</param>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static UnterrichteKlassenbuchAnwesenheiten CreateUnterrichteKlassenbuchAnwesenheiten(int ID, UnterrichteKlassenbuch klassenbuch, UnterrichteTnReg tnReg)
        {
            UnterrichteKlassenbuchAnwesenheiten unterrichteKlassenbuchAnwesenheiten = new UnterrichteKlassenbuchAnwesenheiten();
            unterrichteKlassenbuchAnwesenheiten.ID = ID;
            if ((klassenbuch == null))
            {
                throw new System.ArgumentNullException("klassenbuch");
            }
            unterrichteKlassenbuchAnwesenheiten.Klassenbuch = klassenbuch;
            if ((tnReg == null))
            {
                throw new System.ArgumentNullException("tnReg");
            }
            unterrichteKlassenbuchAnwesenheiten.TnReg = tnReg;
            return unterrichteKlassenbuchAnwesenheiten;
        }
        /// <summary>
        /// There are no comments for Property ID in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        /// There are no comments for Property KlassenbuchID in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> KlassenbuchID
        {
            get
            {
                return this._KlassenbuchID;
            }
            set
            {
                this._KlassenbuchID = value;
            }
        }
        /// <summary>
        /// There are no comments for Property TnRegID in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> TnRegID
        {
            get
            {
                return this._TnRegID;
            }
            set
            {
                this._TnRegID = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Status in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        /// There are no comments for Property Verspätungszeit in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Verspätungszeit
        {
            get
            {
                return this._Verspätungszeit;
            }
            set
            {
                this._Verspätungszeit = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Verlängerungszeit in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Verlängerungszeit
        {
            get
            {
                return this._Verlängerungszeit;
            }
            set
            {
                this._Verlängerungszeit = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Bemerkungen in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        /// There are no comments for Property TechDaten in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        /// There are no comments for Klassenbuch in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Klassenbuch is required.")]
        public virtual UnterrichteKlassenbuch Klassenbuch
        {
            get
            {
                return this._Klassenbuch;
            }
            set
            {
                this._Klassenbuch = value;
            }
        }
        /// <summary>
        /// There are no comments for TnReg in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="TnReg is required.")]
        public virtual UnterrichteTnReg TnReg
        {
            get
            {
                return this._TnReg;
            }
            set
            {
                this._TnReg = value;
            }
        }
    }

    /// <summary>
    /// There are no comments for UnterrichteTnRegSingle in the schema.
    /// </summary>
    public class UnterrichteTnRegSingle : Microsoft.OData.Client.DataServiceQuerySingle<UnterrichteTnReg>
    {
        /// <summary>
        /// There are no comments for Teilnahmeverlauf in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TeilnahmeverlaufSingle _Teilnahmeverlauf;

        /// <summary>
        /// There are no comments for Unterricht in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private UnterrichteSingle _Unterricht;

        /// <summary>
        /// There are no comments for UnterrichteFehlzeiten in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<UnterrichteFehlzeiten> _UnterrichteFehlzeiten;

        /// <summary>
        /// There are no comments for Anwesenheiten in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<UnterrichteKlassenbuchAnwesenheiten> _Anwesenheiten;

        /// <summary>
        /// Initialize a new UnterrichteTnRegSingle object.
        /// </summary>
        public UnterrichteTnRegSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        
        /// <summary>
        /// Initialize a new UnterrichteTnRegSingle object.
        /// </summary>
        public UnterrichteTnRegSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        
        /// <summary>
        /// Initialize a new UnterrichteTnRegSingle object.
        /// </summary>
        public UnterrichteTnRegSingle(Microsoft.OData.Client.DataServiceQuerySingle<UnterrichteTnReg> query) : 
                base(query)
        {
        }
        
        /// <summary>
        /// There are no comments for Teilnahmeverlauf in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual TeilnahmeverlaufSingle Teilnahmeverlauf
        {
            get
            {
                if (!this.IsComposable)
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Teilnahmeverlauf == null))
                {
                    this._Teilnahmeverlauf = new TeilnahmeverlaufSingle(this.Context, GetPath("Teilnahmeverlauf"));
                }
                return this._Teilnahmeverlauf;
            }
        }
        
        /// <summary>
        /// There are no comments for Unterricht in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual UnterrichteSingle Unterricht
        {
            get
            {
                if (!this.IsComposable)
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Unterricht == null))
                {
                    this._Unterricht = new UnterrichteSingle(this.Context, GetPath("Unterricht"));
                }
                return this._Unterricht;
            }
        }
        
        /// <summary>
        /// There are no comments for UnterrichteFehlzeiten in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<UnterrichteFehlzeiten> UnterrichteFehlzeiten
        {
            get
            {
                if (!this.IsComposable)
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._UnterrichteFehlzeiten == null))
                {
                    this._UnterrichteFehlzeiten = this.Context.CreateQuery<UnterrichteFehlzeiten>(GetPath("UnterrichteFehlzeiten"));
                }
                return this._UnterrichteFehlzeiten;
            }
        }
        
        /// <summary>
        /// There are no comments for Anwesenheiten in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<UnterrichteKlassenbuchAnwesenheiten> Anwesenheiten
        {
            get
            {
                if (!this.IsComposable)
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Anwesenheiten == null))
                {
                    this._Anwesenheiten = this.Context.CreateQuery<UnterrichteKlassenbuchAnwesenheiten>(GetPath("Anwesenheiten"));
                }
                return this._Anwesenheiten;
            }
        }
    }
    /// <summary>
    /// There are no comments for UnterrichteTnReg in the schema.
    /// </summary>
    /// <KeyProperties>
    /// ID
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class UnterrichteTnReg : Microsoft.OData.Client.BaseEntityType
    {
        /// <summary>
        /// There are no comments for Property ID in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;

        /// <summary>
        /// There are no comments for Property UnterrichtID in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _UnterrichtID;

        /// <summary>
        /// There are no comments for Property TeilnahmeverlaufID in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _TeilnahmeverlaufID;

        /// <summary>
        /// There are no comments for Property AbweichenderZeitraum in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ZeitraumType _AbweichenderZeitraum;

        /// <summary>
        /// There are no comments for Property Bemerkungen in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Bemerkungen;

        /// <summary>
        /// There are no comments for Property ÜbernahmeDoku in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _ÜbernahmeDoku;

        /// <summary>
        /// There are no comments for Property Status in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Status;

        /// <summary>
        /// There are no comments for Property TechDaten in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;

        /// <summary>
        /// There are no comments for Teilnahmeverlauf in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Teilnahmeverlauf _Teilnahmeverlauf;

        /// <summary>
        /// There are no comments for Unterricht in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Unterrichte _Unterricht;

        /// <summary>
        /// There are no comments for UnterrichteFehlzeiten in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<UnterrichteFehlzeiten> _UnterrichteFehlzeiten = new System.Collections.ObjectModel.Collection<UnterrichteFehlzeiten>();

        /// <summary>
        /// There are no comments for Anwesenheiten in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<UnterrichteKlassenbuchAnwesenheiten> _Anwesenheiten = new System.Collections.ObjectModel.Collection<UnterrichteKlassenbuchAnwesenheiten>();
        /// <summary>
        /// Create a new UnterrichteTnReg object.
        /// </summary>
        /// <param name="iD">Initial value of ID.</param>
        /// <param name="teilnahmeverlaufID">Initial value of TeilnahmeverlaufID.</param>
        /// <param name="teilnahmeverlauf">Initial value of Teilnahmeverlauf.</param>
        /// <param name="unterricht">Initial value of Unterricht.</param>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static UnterrichteTnReg CreateUnterrichteTnReg(int ID, int teilnahmeverlaufID, Teilnahmeverlauf teilnahmeverlauf, Unterrichte unterricht)
        {
            UnterrichteTnReg unterrichteTnReg = new UnterrichteTnReg();
            unterrichteTnReg.ID = ID;
            unterrichteTnReg.TeilnahmeverlaufID = teilnahmeverlaufID;
            if ((teilnahmeverlauf == null))
            {
                throw new System.ArgumentNullException("teilnahmeverlauf");
            }
            unterrichteTnReg.Teilnahmeverlauf = teilnahmeverlauf;
            if ((unterricht == null))
            {
                throw new System.ArgumentNullException("unterricht");
            }
            unterrichteTnReg.Unterricht = unterricht;
            return unterrichteTnReg;
        }
        /// <summary>
        /// There are no comments for Property ID in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        /// There are no comments for Property UnterrichtID in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> UnterrichtID
        {
            get
            {
                return this._UnterrichtID;
            }
            set
            {
                this._UnterrichtID = value;
            }
        }
        /// <summary>
        /// There are no comments for Property TeilnahmeverlaufID in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="TeilnahmeverlaufID is required.")]
        public virtual int TeilnahmeverlaufID
        {
            get
            {
                return this._TeilnahmeverlaufID;
            }
            set
            {
                this._TeilnahmeverlaufID = value;
            }
        }
        /// <summary>
        /// There are no comments for Property AbweichenderZeitraum in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual ZeitraumType AbweichenderZeitraum
        {
            get
            {
                return this._AbweichenderZeitraum;
            }
            set
            {
                this._AbweichenderZeitraum = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Bemerkungen in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        /// There are no comments for Property ÜbernahmeDoku in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> ÜbernahmeDoku
        {
            get
            {
                return this._ÜbernahmeDoku;
            }
            set
            {
                this._ÜbernahmeDoku = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Status in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        /// There are no comments for Property TechDaten in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        /// There are no comments for Teilnahmeverlauf in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Teilnahmeverlauf is required.")]
        public virtual Teilnahmeverlauf Teilnahmeverlauf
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
        /// There are no comments for Unterricht in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Unterricht is required.")]
        public virtual Unterrichte Unterricht
        {
            get
            {
                return this._Unterricht;
            }
            set
            {
                this._Unterricht = value;
            }
        }
        /// <summary>
        /// There are no comments for UnterrichteFehlzeiten in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<UnterrichteFehlzeiten> UnterrichteFehlzeiten
        {
            get
            {
                return this._UnterrichteFehlzeiten;
            }
            set
            {
                this._UnterrichteFehlzeiten = value;
            }
        }
        /// <summary>
        /// There are no comments for Anwesenheiten in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<UnterrichteKlassenbuchAnwesenheiten> Anwesenheiten
        {
            get
            {
                return this._Anwesenheiten;
            }
            set
            {
                this._Anwesenheiten = value;
            }
        }
    }

    /// <summary>
    /// There are no comments for UnterrichtsdurchführungSingle in the schema.
    /// </summary>
    public class UnterrichtsdurchführungSingle : Microsoft.OData.Client.DataServiceQuerySingle<Unterrichtsdurchführung>
    {
        /// <summary>
        /// There are no comments for Lehrkraft in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private PersonenBaseSingle _Lehrkraft;

        /// <summary>
        /// There are no comments for Teilnahmeverlauf in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TeilnahmeverlaufSingle _Teilnahmeverlauf;

        /// <summary>
        /// There are no comments for Unterricht in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private UnterrichteSingle _Unterricht;

        /// <summary>
        /// There are no comments for UnterrichteInhalt in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private UnterrichteInhalteSingle _UnterrichteInhalt;

        /// <summary>
        /// There are no comments for Dokumentationseinträge in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<EintraegeBase> _Dokumentationseinträge;

        /// <summary>
        /// There are no comments for Categories in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<EntryBaseCategoryLinks> _Categories;

        /// <summary>
        /// Initialize a new UnterrichtsdurchführungSingle object.
        /// </summary>
        public UnterrichtsdurchführungSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        
        /// <summary>
        /// Initialize a new UnterrichtsdurchführungSingle object.
        /// </summary>
        public UnterrichtsdurchführungSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        
        /// <summary>
        /// Initialize a new UnterrichtsdurchführungSingle object.
        /// </summary>
        public UnterrichtsdurchführungSingle(Microsoft.OData.Client.DataServiceQuerySingle<Unterrichtsdurchführung> query) : 
                base(query)
        {
        }
        
        /// <summary>
        /// There are no comments for Lehrkraft in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual PersonenBaseSingle Lehrkraft
        {
            get
            {
                if (!this.IsComposable)
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Lehrkraft == null))
                {
                    this._Lehrkraft = new PersonenBaseSingle(this.Context, GetPath("Lehrkraft"));
                }
                return this._Lehrkraft;
            }
        }
        
        /// <summary>
        /// There are no comments for Teilnahmeverlauf in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual TeilnahmeverlaufSingle Teilnahmeverlauf
        {
            get
            {
                if (!this.IsComposable)
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Teilnahmeverlauf == null))
                {
                    this._Teilnahmeverlauf = new TeilnahmeverlaufSingle(this.Context, GetPath("Teilnahmeverlauf"));
                }
                return this._Teilnahmeverlauf;
            }
        }
        
        /// <summary>
        /// There are no comments for Unterricht in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual UnterrichteSingle Unterricht
        {
            get
            {
                if (!this.IsComposable)
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Unterricht == null))
                {
                    this._Unterricht = new UnterrichteSingle(this.Context, GetPath("Unterricht"));
                }
                return this._Unterricht;
            }
        }
        
        /// <summary>
        /// There are no comments for UnterrichteInhalt in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual UnterrichteInhalteSingle UnterrichteInhalt
        {
            get
            {
                if (!this.IsComposable)
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._UnterrichteInhalt == null))
                {
                    this._UnterrichteInhalt = new UnterrichteInhalteSingle(this.Context, GetPath("UnterrichteInhalt"));
                }
                return this._UnterrichteInhalt;
            }
        }
        
        /// <summary>
        /// There are no comments for Dokumentationseinträge in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<EintraegeBase> Dokumentationseinträge
        {
            get
            {
                if (!this.IsComposable)
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Dokumentationseinträge == null))
                {
                    this._Dokumentationseinträge = this.Context.CreateQuery<EintraegeBase>(GetPath("Dokumentationseinträge"));
                }
                return this._Dokumentationseinträge;
            }
        }
        
        /// <summary>
        /// There are no comments for Categories in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<EntryBaseCategoryLinks> Categories
        {
            get
            {
                if (!this.IsComposable)
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Categories == null))
                {
                    this._Categories = this.Context.CreateQuery<EntryBaseCategoryLinks>(GetPath("Categories"));
                }
                return this._Categories;
            }
        }
    }

    /// <summary>
    /// There are no comments for Unterrichtsdurchführung in the schema.
    /// </summary>
    /// <KeyProperties>
    /// ID
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class Unterrichtsdurchführung : EntryBase
    {
        /// <summary>
        /// There are no comments for Property TeilnahmeverlaufID in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _TeilnahmeverlaufID;

        /// <summary>
        /// There are no comments for Property Bemerkung in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Bemerkung;

        /// <summary>
        /// There are no comments for Property Thema in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Thema;

        /// <summary>
        /// There are no comments for Property LehrkraftQL5 in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _LehrkraftQL5;

        /// <summary>
        /// There are no comments for Property Lerninhalte in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Lerninhalte;

        /// <summary>
        /// There are no comments for Property UE in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private UnterrichtszeitType _UE;

        /// <summary>
        /// There are no comments for Property KursbuchID in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _KursbuchID;

        /// <summary>
        /// There are no comments for Property LehrkraftID in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _LehrkraftID;

        /// <summary>
        /// There are no comments for Property UnterrichteInhaltID in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _UnterrichteInhaltID;

        /// <summary>
        /// There are no comments for Property UnterrichtID in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _UnterrichtID;

        /// <summary>
        /// There are no comments for Property Methoden in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Methoden;

        /// <summary>
        /// There are no comments for Lehrkraft in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private PersonenBase _Lehrkraft;

        /// <summary>
        /// There are no comments for Teilnahmeverlauf in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Teilnahmeverlauf _Teilnahmeverlauf;

        /// <summary>
        /// There are no comments for Unterricht in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Unterrichte _Unterricht;

        /// <summary>
        /// There are no comments for UnterrichteInhalt in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private UnterrichteInhalte _UnterrichteInhalt;
        /// <summary>
        /// Create a new Unterrichtsdurchführung object.
        /// </summary>
        /// <param name="iD">Initial value of ID.</param>
        /// <param name="teilnahmeverlaufID">Initial value of TeilnahmeverlaufID.</param>
        /// <param name="uE">Initial value of UE.</param>
        /// <param name="teilnahmeverlauf">Initial value of Teilnahmeverlauf.</param>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Unterrichtsdurchführung CreateUnterrichtsdurchführung(long ID, int teilnahmeverlaufID, UnterrichtszeitType uE, Teilnahmeverlauf teilnahmeverlauf)
        {
            Unterrichtsdurchführung unterrichtsdurchführung = new Unterrichtsdurchführung();
            unterrichtsdurchführung.ID = ID;
            unterrichtsdurchführung.TeilnahmeverlaufID = teilnahmeverlaufID;
            if ((uE == null))
            {
                throw new System.ArgumentNullException("uE");
            }
            unterrichtsdurchführung.UE = uE;
            if ((teilnahmeverlauf == null))
            {
                throw new System.ArgumentNullException("teilnahmeverlauf");
            }
            unterrichtsdurchführung.Teilnahmeverlauf = teilnahmeverlauf;
            return unterrichtsdurchführung;
        }
        /// <summary>
        /// There are no comments for Property TeilnahmeverlaufID in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="TeilnahmeverlaufID is required.")]
        public virtual int TeilnahmeverlaufID
        {
            get
            {
                return this._TeilnahmeverlaufID;
            }
            set
            {
                this._TeilnahmeverlaufID = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Bemerkung in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Bemerkung
        {
            get
            {
                return this._Bemerkung;
            }
            set
            {
                this._Bemerkung = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Thema in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Thema
        {
            get
            {
                return this._Thema;
            }
            set
            {
                this._Thema = value;
            }
        }
        /// <summary>
        /// There are no comments for Property LehrkraftQL5 in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string LehrkraftQL5
        {
            get
            {
                return this._LehrkraftQL5;
            }
            set
            {
                this._LehrkraftQL5 = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Lerninhalte in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Lerninhalte
        {
            get
            {
                return this._Lerninhalte;
            }
            set
            {
                this._Lerninhalte = value;
            }
        }
        /// <summary>
        /// There are no comments for Property UE in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="UE is required.")]
        public virtual UnterrichtszeitType UE
        {
            get
            {
                return this._UE;
            }
            set
            {
                this._UE = value;
            }
        }
        /// <summary>
        /// There are no comments for Property KursbuchID in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> KursbuchID
        {
            get
            {
                return this._KursbuchID;
            }
            set
            {
                this._KursbuchID = value;
            }
        }
        /// <summary>
        /// There are no comments for Property LehrkraftID in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> LehrkraftID
        {
            get
            {
                return this._LehrkraftID;
            }
            set
            {
                this._LehrkraftID = value;
            }
        }
        /// <summary>
        /// There are no comments for Property UnterrichteInhaltID in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> UnterrichteInhaltID
        {
            get
            {
                return this._UnterrichteInhaltID;
            }
            set
            {
                this._UnterrichteInhaltID = value;
            }
        }
        /// <summary>
        /// There are no comments for Property UnterrichtID in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> UnterrichtID
        {
            get
            {
                return this._UnterrichtID;
            }
            set
            {
                this._UnterrichtID = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Methoden in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Methoden
        {
            get
            {
                return this._Methoden;
            }
            set
            {
                this._Methoden = value;
            }
        }
        /// <summary>
        /// There are no comments for Lehrkraft in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual PersonenBase Lehrkraft
        {
            get
            {
                return this._Lehrkraft;
            }
            set
            {
                this._Lehrkraft = value;
            }
        }
        /// <summary>
        /// There are no comments for Teilnahmeverlauf in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Teilnahmeverlauf is required.")]
        public virtual Teilnahmeverlauf Teilnahmeverlauf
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
        /// There are no comments for Unterricht in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Unterrichte Unterricht
        {
            get
            {
                return this._Unterricht;
            }
            set
            {
                this._Unterricht = value;
            }
        }
        /// <summary>
        /// There are no comments for UnterrichteInhalt in the schema.
        /// </summary>
        [GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual UnterrichteInhalte UnterrichteInhalt
        {
            get
            {
                return this._UnterrichteInhalt;
            }
            set
            {
                this._UnterrichteInhalt = value;
            }
        }
    }
}
