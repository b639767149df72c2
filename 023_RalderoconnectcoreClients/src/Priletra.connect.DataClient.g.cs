#pragma warning disable 1591

namespace Raldero.connect.core.Clients
{
    /// <summary>
    /// There are no comments for ConnectContainer.AnwesenheitAUB in the schema.
    /// </summary>
    public class AnwesenheitAUBSingle : Microsoft.OData.Client.DataServiceQuerySingle<AnwesenheitAUB>
    {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TeilnahmeverlaufSingle _Teilnahmeverlauf;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::Microsoft.OData.Client.DataServiceQuery<EintraegeBase> _Dokumentationseinträge;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::Microsoft.OData.Client.DataServiceQuery<EntryBaseCategoryLinks> _Categories;
        /// <summary>
        /// Initialize a new AnwesenheitAUBSingle object.
        /// </summary>
        public AnwesenheitAUBSingle(global::Microsoft.OData.Client.DataServiceContext context, string path)
            : base(context, path)
        {
        }
        /// <summary>
        /// Initialize a new AnwesenheitAUBSingle object.
        /// </summary>
        public AnwesenheitAUBSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable)
        {
        }
        /// <summary>
        /// Initialize a new AnwesenheitAUBSingle object.
        /// </summary>
        public AnwesenheitAUBSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<AnwesenheitAUB> query)
            : base(query)
        {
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
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::Microsoft.OData.Client.DataServiceQuery<EintraegeBase> Dokumentationseinträge
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Dokumentationseinträge == null))
                {
                    this._Dokumentationseinträge = this.Context.CreateQuery<EintraegeBase>(this.GetPath("Dokumentationseinträge"));
                }
                return this._Dokumentationseinträge;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::Microsoft.OData.Client.DataServiceQuery<EntryBaseCategoryLinks> Categories
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Categories == null))
                {
                    this._Categories = this.Context.CreateQuery<EntryBaseCategoryLinks>(this.GetPath("Categories"));
                }
                return this._Categories;
            }
        }
    }
    /// <summary>
    /// There are no comments for ConnectNS.AnwesenheitAUB in the schema.
    /// </summary>
    /// <KeyProperties>
    /// ID
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class AnwesenheitAUB : EntryBase
    {
        /// <summary>
        /// Create a new AnwesenheitAUB object.
        /// </summary>
        /// <param name="iD">Initial value of ID.</param>
        /// <param name="teilnahmeverlaufID">Initial value of TeilnahmeverlaufID.</param>
        /// <param name="zeitraum">Initial value of Zeitraum.</param>
        /// <param name="teilnahmeverlauf">Initial value of Teilnahmeverlauf.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static AnwesenheitAUB CreateAnwesenheitAUB(long ID, int teilnahmeverlaufID, ZeitraumType zeitraum, Teilnahmeverlauf teilnahmeverlauf)
        {
            AnwesenheitAUB anwesenheitAUB = new AnwesenheitAUB();
            anwesenheitAUB.ID = ID;
            anwesenheitAUB.TeilnahmeverlaufID = teilnahmeverlaufID;
            if ((zeitraum == null))
            {
                throw new global::System.ArgumentNullException("zeitraum");
            }
            anwesenheitAUB.Zeitraum = zeitraum;
            if ((teilnahmeverlauf == null))
            {
                throw new global::System.ArgumentNullException("teilnahmeverlauf");
            }
            anwesenheitAUB.Teilnahmeverlauf = teilnahmeverlauf;
            return anwesenheitAUB;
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
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _TeilnahmeverlaufID;
        /// <summary>
        /// There are no comments for Datum in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<global::System.DateTimeOffset> Datum
        {
            get
            {
                return this._Datum;
            }
            set
            {
                this._Datum = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<global::System.DateTimeOffset> _Datum;
        /// <summary>
        /// There are no comments for Erstbescheinigung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> Erstbescheinigung
        {
            get
            {
                return this._Erstbescheinigung;
            }
            set
            {
                this._Erstbescheinigung = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _Erstbescheinigung;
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
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ZeitraumType _Zeitraum;
        /// <summary>
        /// There are no comments for Aussteller in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Aussteller
        {
            get
            {
                return this._Aussteller;
            }
            set
            {
                this._Aussteller = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Aussteller;
        /// <summary>
        /// There are no comments for KindKrank in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> KindKrank
        {
            get
            {
                return this._KindKrank;
            }
            set
            {
                this._KindKrank = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _KindKrank;
        /// <summary>
        /// There are no comments for KindName in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string KindName
        {
            get
            {
                return this._KindName;
            }
            set
            {
                this._KindName = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _KindName;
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
        private string _Bemerkungen;
        /// <summary>
        /// There are no comments for Eingereicht in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<global::System.DateTimeOffset> Eingereicht
        {
            get
            {
                return this._Eingereicht;
            }
            set
            {
                this._Eingereicht = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<global::System.DateTimeOffset> _Eingereicht;
        /// <summary>
        /// There are no comments for Teilnahmeverlauf in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Teilnahmeverlauf _Teilnahmeverlauf;
    }
    /// <summary>
    /// There are no comments for ConnectContainer.Anwesenheitsschluessel in the schema.
    /// </summary>
    public class AnwesenheitsschluesselSingle : Microsoft.OData.Client.DataServiceQuerySingle<Anwesenheitsschluessel>
    {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::Microsoft.OData.Client.DataServiceQuery<Zeiterfassungsarten> _Zeiterfassungsarten;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::Microsoft.OData.Client.DataServiceQuery<AnwesenheitsschluesselMandanten> _AnwesenheitsschluesselMandanten;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::Microsoft.OData.Client.DataServiceQuery<AnwesenheitsschluesselMassnahmen> _AnwesenheitsschluesselMassnahmen;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AnwesenheitsschluesselSummenSingle _Summen;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::Microsoft.OData.Client.DataServiceQuery<AnwesenheitsschluesselVorlagen> _AnwesenheitsschluesselVorlagen;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::Microsoft.OData.Client.DataServiceQuery<AnwesenheitTn> _AnwesenheitTn;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::Microsoft.OData.Client.DataServiceQuery<AnwesenheitTn> _AnwesenheitTnSek;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::Microsoft.OData.Client.DataServiceQuery<AnwesenheitTn> _AnwesenheitTnPlanung;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::Microsoft.OData.Client.DataServiceQuery<AnwesenheitTn> _PlanungTnSek;
        /// <summary>
        /// Initialize a new AnwesenheitsschluesselSingle object.
        /// </summary>
        public AnwesenheitsschluesselSingle(global::Microsoft.OData.Client.DataServiceContext context, string path)
            : base(context, path)
        {
        }
        /// <summary>
        /// Initialize a new AnwesenheitsschluesselSingle object.
        /// </summary>
        public AnwesenheitsschluesselSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable)
        {
        }
        /// <summary>
        /// Initialize a new AnwesenheitsschluesselSingle object.
        /// </summary>
        public AnwesenheitsschluesselSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<Anwesenheitsschluessel> query)
            : base(query)
        {
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::Microsoft.OData.Client.DataServiceQuery<Zeiterfassungsarten> Zeiterfassungsarten
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Zeiterfassungsarten == null))
                {
                    this._Zeiterfassungsarten = this.Context.CreateQuery<Zeiterfassungsarten>(this.GetPath("Zeiterfassungsarten"));
                }
                return this._Zeiterfassungsarten;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::Microsoft.OData.Client.DataServiceQuery<AnwesenheitsschluesselMandanten> AnwesenheitsschluesselMandanten
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._AnwesenheitsschluesselMandanten == null))
                {
                    this._AnwesenheitsschluesselMandanten = this.Context.CreateQuery<AnwesenheitsschluesselMandanten>(this.GetPath("AnwesenheitsschluesselMandanten"));
                }
                return this._AnwesenheitsschluesselMandanten;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::Microsoft.OData.Client.DataServiceQuery<AnwesenheitsschluesselMassnahmen> AnwesenheitsschluesselMassnahmen
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._AnwesenheitsschluesselMassnahmen == null))
                {
                    this._AnwesenheitsschluesselMassnahmen = this.Context.CreateQuery<AnwesenheitsschluesselMassnahmen>(this.GetPath("AnwesenheitsschluesselMassnahmen"));
                }
                return this._AnwesenheitsschluesselMassnahmen;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual AnwesenheitsschluesselSummenSingle Summen
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Summen == null))
                {
                    this._Summen = new AnwesenheitsschluesselSummenSingle(this.Context, this.GetPath("Summen"));
                }
                return this._Summen;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::Microsoft.OData.Client.DataServiceQuery<AnwesenheitsschluesselVorlagen> AnwesenheitsschluesselVorlagen
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._AnwesenheitsschluesselVorlagen == null))
                {
                    this._AnwesenheitsschluesselVorlagen = this.Context.CreateQuery<AnwesenheitsschluesselVorlagen>(this.GetPath("AnwesenheitsschluesselVorlagen"));
                }
                return this._AnwesenheitsschluesselVorlagen;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::Microsoft.OData.Client.DataServiceQuery<AnwesenheitTn> AnwesenheitTn
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._AnwesenheitTn == null))
                {
                    this._AnwesenheitTn = this.Context.CreateQuery<AnwesenheitTn>(this.GetPath("AnwesenheitTn"));
                }
                return this._AnwesenheitTn;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::Microsoft.OData.Client.DataServiceQuery<AnwesenheitTn> AnwesenheitTnSek
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._AnwesenheitTnSek == null))
                {
                    this._AnwesenheitTnSek = this.Context.CreateQuery<AnwesenheitTn>(this.GetPath("AnwesenheitTnSek"));
                }
                return this._AnwesenheitTnSek;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::Microsoft.OData.Client.DataServiceQuery<AnwesenheitTn> AnwesenheitTnPlanung
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._AnwesenheitTnPlanung == null))
                {
                    this._AnwesenheitTnPlanung = this.Context.CreateQuery<AnwesenheitTn>(this.GetPath("AnwesenheitTnPlanung"));
                }
                return this._AnwesenheitTnPlanung;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::Microsoft.OData.Client.DataServiceQuery<AnwesenheitTn> PlanungTnSek
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._PlanungTnSek == null))
                {
                    this._PlanungTnSek = this.Context.CreateQuery<AnwesenheitTn>(this.GetPath("PlanungTnSek"));
                }
                return this._PlanungTnSek;
            }
        }
    }
}
#pragma warning restore 1591
