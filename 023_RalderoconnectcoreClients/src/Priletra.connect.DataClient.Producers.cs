namespace Raldero.connect.core.Clients
{
    #pragma warning disable 1591

    /// <summary>
    /// There are no comments for Raldero.connect.core.Clients.Praktika in the schema.
    /// </summary>
    /// <KeyProperties>
    /// ID
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public class Praktika : Raldero.connect.core.Clients.EntryBase
    {
        /// <summary>
        /// Create a new Praktika object.
        /// </summary>
        /// <param name="ID">Initial value of ID.</param>
        /// <param name="bezeichnung">Initial value of Bezeichnung.</param>
        /// <param name="zeitraum">Initial value of Zeitraum.</param>
        /// <param name="teilnahmeverlaufID">Initial value of TeilnahmeverlaufID.</param>
        /// <param name="kooperationBetriebEreignis">Initial value of KooperationBetriebEreignis.</param>
        /// <param name="teilnahmeverlauf">Initial value of Teilnahmeverlauf.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Praktika CreatePraktika(long ID, string bezeichnung, ZeitraumType zeitraum, int teilnahmeverlaufID, Raldero.connect.core.Clients.Ereignis kooperationBetriebEreignis, Raldero.connect.core.Clients.Teilnahmeverlauf teilnahmeverlauf)
        {
            Praktika praktika = new Praktika();
            praktika.ID = ID;
            praktika.Bezeichnung = bezeichnung;
            if ((zeitraum == null))
            {
                throw new System.ArgumentNullException("zeitraum");
            }
            praktika.Zeitraum = zeitraum;
            praktika.TeilnahmeverlaufID = teilnahmeverlaufID;
            if ((kooperationBetriebEreignis == null))
            {
                throw new System.ArgumentNullException("kooperationBetriebEreignis");
            }
            praktika.KooperationBetriebEreignis = kooperationBetriebEreignis;
            if ((teilnahmeverlauf == null))
            {
                throw new System.ArgumentNullException("teilnahmeverlauf");
            }
            praktika.Teilnahmeverlauf = teilnahmeverlauf;
            return praktika;
        }
        /// <summary>
        /// There are no comments for Art in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Art
        {
            get
            {
                return this._Art;
            }
            set
            {
                this._Art = value;
            }
        }

        /// <summary>
        /// There are no comments for Bezeichnung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Bezeichnung is required.")]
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
        /// There are no comments for Berufsfeld in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Berufsfeld
        {
            get
            {
                return this._Berufsfeld;
            }
            set
            {
                this._Berufsfeld = value;
            }
        }

        /// <summary>
        /// There are no comments for Zeitraum in the schema.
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
                this._Zeitraum = value;
            }
        }

        /// <summary>
        /// There are no comments for Ziel in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Ziel
        {
            get
            {
                return this._Ziel;
            }
            set
            {
                this._Ziel = value;
            }
        }

        /// <summary>
        /// There are no comments for Arbeitszeit in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Arbeitszeit
        {
            get
            {
                return this._Arbeitszeit;
            }
            set
            {
                this._Arbeitszeit = value;
            }
        }

        /// <summary>
        /// There are no comments for Inhalte in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Inhalte
        {
            get
            {
                return this._Inhalte;
            }
            set
            {
                this._Inhalte = value;
            }
        }

        /// <summary>
        /// There are no comments for Beurteilung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Beurteilung
        {
            get
            {
                return this._Beurteilung;
            }
            set
            {
                this._Beurteilung = value;
            }
        }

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

        /// <summary>
        /// There are no comments for Anbieter in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Anbieter
        {
            get
            {
                return this._Anbieter;
            }
            set
            {
                this._Anbieter = value;
            }
        }

        /// <summary>
        /// There are no comments for BetriebID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> BetriebID
        {
            get
            {
                return this._BetriebID;
            }
            set
            {
                this._BetriebID = value;
            }
        }

        /// <summary>
        /// There are no comments for BetriebAnsprechpartnerID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> BetriebAnsprechpartnerID
        {
            get
            {
                return this._BetriebAnsprechpartnerID;
            }
            set
            {
                this._BetriebAnsprechpartnerID = value;
            }
        }

        /// <summary>
        /// There are no comments for TeilnahmeverlaufID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        /// There are no comments for Status in the schema.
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
        /// There are no comments for Betrag in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<double> Betrag
        {
            get
            {
                return this._Betrag;
            }
            set
            {
                this._Betrag = value;
            }
        }

        /// <summary>
        /// There are no comments for BetragEinheit in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> BetragEinheit
        {
            get
            {
                return this._BetragEinheit;
            }
            set
            {
                this._BetragEinheit = value;
            }
        }

        /// <summary>
        /// There are no comments for BetragFaktor in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<double> BetragFaktor
        {
            get
            {
                return this._BetragFaktor;
            }
            set
            {
                this._BetragFaktor = value;
            }
        }

        /// <summary>
        /// There are no comments for BetragMaE in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<double> BetragMaE
        {
            get
            {
                return this._BetragMaE;
            }
            set
            {
                this._BetragMaE = value;
            }
        }

        /// <summary>
        /// There are no comments for KooperationBetriebEreignis in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="KooperationBetriebEreignis is required.")]
        public virtual Raldero.connect.core.Clients.Ereignis KooperationBetriebEreignis
        {
            get
            {
                return this._KooperationBetriebEreignis;
            }
            set
            {
                this._KooperationBetriebEreignis = value;
            }
        }

        /// <summary>
        /// There are no comments for Betrieb in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Raldero.connect.core.Clients.Kontakte Betrieb
        {
            get
            {
                return this._Betrieb;
            }
            set
            {
                this._Betrieb = value;
            }
        }

        /// <summary>
        /// There are no comments for BetriebAnsprechpartner in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Raldero.connect.core.Clients.KontakteAnsprechpartner BetriebAnsprechpartner
        {
            get
            {
                return this._BetriebAnsprechpartner;
            }
            set
            {
                this._BetriebAnsprechpartner = value;
            }
        }

        /// <summary>
        /// There are no comments for Teilnahmeverlauf in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Teilnahmeverlauf is required.")]
        public virtual Raldero.connect.core.Clients.Teilnahmeverlauf Teilnahmeverlauf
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
        /// There are no comments for GeldtransferlistenBuchungen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Raldero.connect.core.Clients.GeldtransferlistenBuchungen> GeldtransferlistenBuchungen
        {
            get
            {
                return this._GeldtransferlistenBuchungen;
            }
            set
            {
                this._GeldtransferlistenBuchungen = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Art;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Bezeichnung;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Berufsfeld;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ZeitraumType _Zeitraum;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Ziel;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Arbeitszeit;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Inhalte;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Beurteilung;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Bemerkungen;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Anbieter;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _BetriebID;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _BetriebAnsprechpartnerID;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _TeilnahmeverlaufID;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Status;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<double> _Betrag;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _BetragEinheit;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<double> _BetragFaktor;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<double> _BetragMaE;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Raldero.connect.core.Clients.Ereignis _KooperationBetriebEreignis;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Raldero.connect.core.Clients.Kontakte _Betrieb;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Raldero.connect.core.Clients.KontakteAnsprechpartner _BetriebAnsprechpartner;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Raldero.connect.core.Clients.Teilnahmeverlauf _Teilnahmeverlauf;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<Raldero.connect.core.Clients.GeldtransferlistenBuchungen> _GeldtransferlistenBuchungen = new System.Collections.ObjectModel.Collection<Raldero.connect.core.Clients.GeldtransferlistenBuchungen>();
    }
    public class ProducerObjectclassesRegSingle : Microsoft.OData.Client.DataServiceQuerySingle<ProducerObjectclassesReg>
    {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::Raldero.connect.core.Clients.ObjectClassesSingle _ObjectClasses;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::Raldero.connect.core.Clients.ProducersSingle _Producers;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProducerObjectclassesRegSingle"/> class.
        /// </summary>
        /// <param name="context">The <see cref="Microsoft.OData.Client.DataServiceContext" /> the query should be executed in.</param>
        /// <param name="path">The path for the query.</param>
        public ProducerObjectclassesRegSingle(Microsoft.OData.Client.DataServiceContext context, string path)
                : base(context, path)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProducerObjectclassesRegSingle"/> class.
        /// </summary>
        /// <param name="context">The <see cref="Microsoft.OData.Client.DataServiceContext" /> the query should be executed in.</param>
        /// <param name="path">The path for the query.</param>
        /// <param name="isComposable">If set to <c>false</c> the resulting query will not be composable.</param>
        public ProducerObjectclassesRegSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
                : base(context, path, isComposable)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProducerObjectclassesRegSingle"/> class.
        /// </summary>
        /// <param name="query">The query mock used for the re-written query.</param>
        public ProducerObjectclassesRegSingle(Microsoft.OData.Client.DataServiceQuerySingle<global::Raldero.connect.core.Clients.ProducerObjectclassesReg> query)
                : base(query)
        {
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Raldero.connect.core.Clients.ObjectClassesSingle ObjectClasses
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._ObjectClasses == null))
                {
                    this._ObjectClasses = new Raldero.connect.core.Clients.ObjectClassesSingle(this.Context, this.GetPath("ObjectClasses"));
                }
                return this._ObjectClasses;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Raldero.connect.core.Clients.ProducersSingle Producers
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Producers == null))
                {
                    this._Producers = new Raldero.connect.core.Clients.ProducersSingle(this.Context, this.GetPath("Producers"));
                }
                return this._Producers;
            }
        }
    }
    [Microsoft.OData.Client.KeyAttribute("ID")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public class ProducerObjectclassesReg : Microsoft.OData.Client.BaseEntityType
    {
        /// <summary>
        /// Create a new ProducerObjectclassesReg object.
        /// </summary>
        /// <param name="ID">Initial value of ID.</param>
        /// <param name="objectClasses">Initial value of ObjectClasses.</param>
        /// <param name="producers">Initial value of Producers.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static ProducerObjectclassesReg CreateProducerObjectclassesReg(int ID, global::Raldero.connect.core.Clients.ObjectClasses objectClasses, global::Raldero.connect.core.Clients.Producers producers)
        {
            ProducerObjectclassesReg producerObjectclassesReg = new ProducerObjectclassesReg();
            producerObjectclassesReg.ID = ID;
            if ((objectClasses == null))
            {
                throw new System.ArgumentNullException("objectClasses");
            }
            producerObjectclassesReg.ObjectClasses = objectClasses;
            if ((producers == null))
            {
                throw new System.ArgumentNullException("producers");
            }
            producerObjectclassesReg.Producers = producers;
            return producerObjectclassesReg;
        }
        /// <summary>
        /// There are no comments for ID in the schema.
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
        /// There are no comments for ObjectclassId in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> ObjectclassId
        {
            get
            {
                return this._ObjectclassId;
            }
            set
            {
                this._ObjectclassId = value;
            }
        }

        /// <summary>
        /// There are no comments for ProducerId in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> ProducerId
        {
            get
            {
                return this._ProducerId;
            }
            set
            {
                this._ProducerId = value;
            }
        }

        /// <summary>
        /// There are no comments for ObjectClasses in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="ObjectClasses is required.")]
        public virtual global::Raldero.connect.core.Clients.ObjectClasses ObjectClasses
        {
            get
            {
                return this._ObjectClasses;
            }
            set
            {
                this._ObjectClasses = value;
            }
        }

        /// <summary>
        /// There are no comments for Producers in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Producers is required.")]
        public virtual global::Raldero.connect.core.Clients.Producers Producers
        {
            get
            {
                return this._Producers;
            }
            set
            {
                this._Producers = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _ObjectclassId;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _ProducerId;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::Raldero.connect.core.Clients.ObjectClasses _ObjectClasses;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::Raldero.connect.core.Clients.Producers _Producers;
    }
    public class ProducersSingle : Microsoft.OData.Client.DataServiceQuerySingle<global::Raldero.connect.core.Clients.Producers>
    {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.LostFoundObjects> _LostFoundObjects;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.ProducerObjectclassesReg> _ProducerObjectclassesReg;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProducersSingle"/> class.
        /// </summary>
        /// <param name="context">The <see cref="Microsoft.OData.Client.DataServiceContext" /> the query should be executed in.</param>
        /// <param name="path">The path for the query.</param>
        public ProducersSingle(Microsoft.OData.Client.DataServiceContext context, string path)
                : base(context, path)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProducersSingle"/> class.
        /// </summary>
        /// <param name="context">The <see cref="Microsoft.OData.Client.DataServiceContext" /> the query should be executed in.</param>
        /// <param name="path">The path for the query.</param>
        /// <param name="isComposable">If set to <c>false</c> the resulting query will not be composable.</param>
        public ProducersSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
                : base(context, path, isComposable)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProducersSingle"/> class.
        /// </summary>
        /// <param name="query">The query mock used for the re-written query.</param>
        public ProducersSingle(Microsoft.OData.Client.DataServiceQuerySingle<global::Raldero.connect.core.Clients.Producers> query)
                : base(query)
        {
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.LostFoundObjects> LostFoundObjects
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._LostFoundObjects == null))
                {
                    this._LostFoundObjects = this.Context.CreateQuery<global::Raldero.connect.core.Clients.LostFoundObjects>(GetPath("LostFoundObjects"));
                }
                return this._LostFoundObjects;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.ProducerObjectclassesReg> ProducerObjectclassesReg
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._ProducerObjectclassesReg == null))
                {
                    this._ProducerObjectclassesReg = this.Context.CreateQuery<global::Raldero.connect.core.Clients.ProducerObjectclassesReg>(GetPath("ProducerObjectclassesReg"));
                }
                return this._ProducerObjectclassesReg;
            }
        }
    }
    /// <summary>
    /// There are no comments for Raldero.connect.core.Clients.Producers in the schema.
    /// </summary>
    /// <KeyProperties>
    /// ID
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public class Producers : Microsoft.OData.Client.BaseEntityType
    {
        /// <summary>
        /// Create a new Producers object.
        /// </summary>
        /// <param name="ID">Initial value of ID.</param>
        /// <param name="name">Initial value of Name.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Producers CreateProducers(int ID, string name)
        {
            Producers producers = new Producers();
            producers.ID = ID;
            producers.Name = name;
            return producers;
        }
        /// <summary>
        /// There are no comments for ID in the schema.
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
        /// There are no comments for Name in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Name is required.")]
        public virtual string Name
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
        /// There are no comments for Nameen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Nameen
        {
            get
            {
                return this._Nameen;
            }
            set
            {
                this._Nameen = value;
            }
        }

        /// <summary>
        /// There are no comments for LostFoundObjects in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<global::Raldero.connect.core.Clients.LostFoundObjects> LostFoundObjects
        {
            get
            {
                return this._LostFoundObjects;
            }
            set
            {
                this._LostFoundObjects = value;
            }
        }

        /// <summary>
        /// There are no comments for ProducerObjectclassesReg in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<global::Raldero.connect.core.Clients.ProducerObjectclassesReg> ProducerObjectclassesReg
        {
            get
            {
                return this._ProducerObjectclassesReg;
            }
            set
            {
                this._ProducerObjectclassesReg = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Name;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Nameen;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<global::Raldero.connect.core.Clients.LostFoundObjects> _LostFoundObjects = new System.Collections.ObjectModel.Collection<global::Raldero.connect.core.Clients.LostFoundObjects>();

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<global::Raldero.connect.core.Clients.ProducerObjectclassesReg> _ProducerObjectclassesReg = new System.Collections.ObjectModel.Collection<global::Raldero.connect.core.Clients.ProducerObjectclassesReg>();
    }
    public class ProductcategoriesSingle : Microsoft.OData.Client.DataServiceQuerySingle<global::Raldero.connect.core.Clients.Productcategories>
    {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.Products> _Products;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProductcategoriesSingle"/> class.
        /// </summary>
        /// <param name="context">The <see cref="Microsoft.OData.Client.DataServiceContext" /> the query should be executed in.</param>
        /// <param name="path">The path for the query.</param>
        public ProductcategoriesSingle(Microsoft.OData.Client.DataServiceContext context, string path)
                : base(context, path)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProductcategoriesSingle"/> class.
        /// </summary>
        /// <param name="context">The <see cref="Microsoft.OData.Client.DataServiceContext" /> the query should be executed in.</param>
        /// <param name="path">The path for the query.</param>
        /// <param name="isComposable">If set to <c>false</c> the resulting query will not be composable.</param>
        public ProductcategoriesSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
                : base(context, path, isComposable)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProductcategoriesSingle"/> class.
        /// </summary>
        /// <param name="query">The query mock used for the re-written query.</param>
        public ProductcategoriesSingle(Microsoft.OData.Client.DataServiceQuerySingle<global::Raldero.connect.core.Clients.Productcategories> query)
                : base(query)
        {
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.Products> Products
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Products == null))
                {
                    this._Products = this.Context.CreateQuery<global::Raldero.connect.core.Clients.Products>(GetPath("Products"));
                }
                return this._Products;
            }
        }
    }
    /// <summary>
    /// There are no comments for Raldero.connect.core.Clients.Productcategories in the schema.
    /// </summary>
    /// <KeyProperties>
    /// ID
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public class Productcategories : Microsoft.OData.Client.BaseEntityType
    {
        /// <summary>
        /// Create a new Productcategories object.
        /// </summary>
        /// <param name="ID">Initial value of ID.</param>
        /// <param name="name">Initial value of Name.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Productcategories CreateProductcategories(int ID, string name)
        {
            Productcategories productcategories = new Productcategories();
            productcategories.ID = ID;
            productcategories.Name = name;
            return productcategories;
        }
        /// <summary>
        /// There are no comments for Description in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Description
        {
            get
            {
                return this._Description;
            }
            set
            {
                this._Description = value;
            }
        }

        /// <summary>
        /// There are no comments for DescriptionEn in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string DescriptionEn
        {
            get
            {
                return this._DescriptionEn;
            }
            set
            {
                this._DescriptionEn = value;
            }
        }

        /// <summary>
        /// There are no comments for ID in the schema.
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
        /// There are no comments for InShopVisible in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> InShopVisible
        {
            get
            {
                return this._InShopVisible;
            }
            set
            {
                this._InShopVisible = value;
            }
        }

        /// <summary>
        /// There are no comments for Name in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Name is required.")]
        public virtual string Name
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
        /// There are no comments for NameEn in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string NameEn
        {
            get
            {
                return this._NameEn;
            }
            set
            {
                this._NameEn = value;
            }
        }

        /// <summary>
        /// There are no comments for ShopOrder in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> ShopOrder
        {
            get
            {
                return this._ShopOrder;
            }
            set
            {
                this._ShopOrder = value;
            }
        }

        /// <summary>
        /// There are no comments for TaxPercent in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<double> TaxPercent
        {
            get
            {
                return this._TaxPercent;
            }
            set
            {
                this._TaxPercent = value;
            }
        }

        /// <summary>
        /// There are no comments for Products in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<global::Raldero.connect.core.Clients.Products> Products
        {
            get
            {
                return this._Products;
            }
            set
            {
                this._Products = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Description;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _DescriptionEn;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _InShopVisible;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Name;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _NameEn;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _ShopOrder;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<double> _TaxPercent;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<global::Raldero.connect.core.Clients.Products> _Products = new System.Collections.ObjectModel.Collection<global::Raldero.connect.core.Clients.Products>();
    }
    public class ProductsSingle : Microsoft.OData.Client.DataServiceQuerySingle<global::Raldero.connect.core.Clients.Products>
    {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::Raldero.connect.core.Clients.ProductcategoriesSingle _Productcategories;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.ShopCartContent> _ShopCartContent;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProductsSingle"/> class.
        /// </summary>
        /// <param name="context">The <see cref="Microsoft.OData.Client.DataServiceContext" /> the query should be executed in.</param>
        /// <param name="path">The path for the query.</param>
        public ProductsSingle(Microsoft.OData.Client.DataServiceContext context, string path)
                : base(context, path)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProductsSingle"/> class.
        /// </summary>
        /// <param name="context">The <see cref="Microsoft.OData.Client.DataServiceContext" /> the query should be executed in.</param>
        /// <param name="path">The path for the query.</param>
        /// <param name="isComposable">If set to <c>false</c> the resulting query will not be composable.</param>
        public ProductsSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
                : base(context, path, isComposable)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProductsSingle"/> class.
        /// </summary>
        /// <param name="query">The query mock used for the re-written query.</param>
        public ProductsSingle(Microsoft.OData.Client.DataServiceQuerySingle<global::Raldero.connect.core.Clients.Products> query)
                : base(query)
        {
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Raldero.connect.core.Clients.ProductcategoriesSingle Productcategories
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Productcategories == null))
                {
                    this._Productcategories = new Raldero.connect.core.Clients.ProductcategoriesSingle(this.Context, this.GetPath("Productcategories"));
                }
                return this._Productcategories;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.ShopCartContent> ShopCartContent
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._ShopCartContent == null))
                {
                    this._ShopCartContent = this.Context.CreateQuery<global::Raldero.connect.core.Clients.ShopCartContent>(GetPath("ShopCartContent"));
                }
                return this._ShopCartContent;
            }
        }
    }
    #pragma warning restore 1591
}
