namespace Raldero.connect.core.Clients
{
    /// <summary>
    /// There are no comments for ql.connect.core.UserMessageReg in the schema.
    /// </summary>
    /// <KeyProperties>
    /// ID
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class UserMessageReg : Microsoft.OData.Client.BaseEntityType
    {
        /// <summary>
        /// Create a new UserMessageReg object.
        /// </summary>
        /// <param name="ID">Initial value of ID.</param>
        /// <param name="userID">Initial value of UserID.</param>
        /// <param name="user">Initial value of User.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static UserMessageReg CreateUserMessageReg(int ID, int userID, User user)
        {
            UserMessageReg userMessageReg = new UserMessageReg();
            userMessageReg.ID = ID;
            userMessageReg.UserID = userID;
            if ((user == null))
            {
                throw new System.ArgumentNullException("user");
            }
            userMessageReg.User = user;
            return userMessageReg;
        }
        #region Primitive Properties
        /// <summary>
        /// There are no comments for Property ID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "ID is required.")]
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
        /// There are no comments for Property UserID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "UserID is required.")]
        public virtual int UserID
        {
            get
            {
                return this._UserID;
            }
            set
            {
                this._UserID = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _UserID;

        /// <summary>
        /// There are no comments for Property LastMessageTime in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.DateTimeOffset> LastMessageTime
        {
            get
            {
                return this._LastMessageTime;
            }
            set
            {
                this._LastMessageTime = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.DateTimeOffset> _LastMessageTime;

        /// <summary>
        /// There are no comments for Property AnswerState in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> AnswerState
        {
            get
            {
                return this._AnswerState;
            }
            set
            {
                this._AnswerState = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _AnswerState;

        /// <summary>
        /// There are no comments for Property KindOfFeed in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> KindOfFeed
        {
            get
            {
                return this._KindOfFeed;
            }
            set
            {
                this._KindOfFeed = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _KindOfFeed;
        #endregion Primitive Properties
        #region Complex Properties
        #endregion Complex Properties
        #region Navigation Properties
#pragma warning disable CS0169
        /// <summary>
        /// There are no comments for User in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "User is required.")]
        public virtual User User
        {
            get
            {
                return this._User;
            }
            set
            {
                this._User = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private User _User;
#pragma warning restore CS0169
        #endregion Navigation Properties
    }

    /// <summary>
    /// Class to represent a query projecting a single Verbleibsgruende
    /// </summary>
    public class VerbleibsgruendeSingle : Microsoft.OData.Client.DataServiceQuerySingle<Verbleibsgruende>
    {
        /// <summary>
        /// Initialize a new VerbleibsgruendeSingle object.
        /// </summary>
        public VerbleibsgruendeSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }

        /// <summary>
        /// Initialize a new VerbleibsgruendeSingle object.
        /// </summary>
        public VerbleibsgruendeSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }

        /// <summary>
        /// Initialize a new VerbleibsgruendeSingle object.
        /// </summary>
        public VerbleibsgruendeSingle(Microsoft.OData.Client.DataServiceQuerySingle<Verbleibsgruende> query) : 
                base(query)
        {
        }
        #region Navigation Properties

        /// <summary>
        /// Get query for Auftrag
        /// </summary>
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
        private AuftraegeSingle _Auftrag;

        /// <summary>
        /// Get query for Abschnitt
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual AuftraegeStufenSingle Abschnitt
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Abschnitt == null))
                {
                    this._Abschnitt = new AuftraegeStufenSingle(this.Context, this.GetPath("Abschnitt"));
                }
                return this._Abschnitt;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AuftraegeStufenSingle _Abschnitt;

        /// <summary>
        /// Get query for Auftragstyp
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual AuftraegeTypenSingle Auftragstyp
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Auftragstyp == null))
                {
                    this._Auftragstyp = new AuftraegeTypenSingle(this.Context, this.GetPath("Auftragstyp"));
                }
                return this._Auftragstyp;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AuftraegeTypenSingle _Auftragstyp;

        /// <summary>
        /// Get query for Mandant
        /// </summary>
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
        private MandantenSingle _Mandant;

        /// <summary>
        /// There are no comments for Massnahmeergebnisse in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Massnahmeergebnisse> Massnahmeergebnisse
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Massnahmeergebnisse == null))
                {
                    this._Massnahmeergebnisse = this.Context.CreateQuery<Massnahmeergebnisse>(this.GetPath("Massnahmeergebnisse"));
                }
                return this._Massnahmeergebnisse;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Massnahmeergebnisse> _Massnahmeergebnisse;

        /// <summary>
        /// There are no comments for MaßnahmeergebnisseWeitereEntwicklung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<MaßnahmeergebnisseWeitereEntwicklung> MaßnahmeergebnisseWeitereEntwicklung
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._MaßnahmeergebnisseWeitereEntwicklung == null))
                {
                    this._MaßnahmeergebnisseWeitereEntwicklung = this.Context.CreateQuery<MaßnahmeergebnisseWeitereEntwicklung>(this.GetPath("MaßnahmeergebnisseWeitereEntwicklung"));
                }
                return this._MaßnahmeergebnisseWeitereEntwicklung;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<MaßnahmeergebnisseWeitereEntwicklung> _MaßnahmeergebnisseWeitereEntwicklung;
        #endregion Navigation Properties
    }

    /// <summary>
    /// Abmeldegrund Leistungssportbeendug/-unterbrechung
    /// </summary>
    /// <KeyProperties>
    /// ID
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class Verbleibsgruende : Microsoft.OData.Client.BaseEntityType
    {
        /// <summary>
        /// Create a new Verbleibsgruende object.
        /// </summary>
        /// <param name="ID">Initial value of ID.</param>
        /// <param name="bezeichnung">Initial value of Bezeichnung.</param>
        /// <param name="kuerzel">Initial value of Kuerzel.</param>
        /// <param name="techDaten">Initial value of TechDaten.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Verbleibsgruende CreateVerbleibsgruende(int ID, string bezeichnung, string kuerzel, TechDatenType techDaten)
        {
            Verbleibsgruende verbleibsgruende = new Verbleibsgruende();
            verbleibsgruende.ID = ID;
            verbleibsgruende.Bezeichnung = bezeichnung;
            verbleibsgruende.Kuerzel = kuerzel;
            if ((techDaten == null))
            {
                throw new System.ArgumentNullException("techDaten");
            }
            verbleibsgruende.TechDaten = techDaten;
            return verbleibsgruende;
        }
        #region Primitive Properties
        /// <summary>
        /// There are no comments for Property ID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "ID is required.")]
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
        /// There are no comments for Property TypEmaw in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string TypEmaw
        {
            get
            {
                return this._TypEmaw;
            }
            set
            {
                this._TypEmaw = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _TypEmaw;

        /// <summary>
        /// There are no comments for Property Bezeichnung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "Bezeichnung is required.")]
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
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Bezeichnung;

        /// <summary>
        /// There are no comments for Property Kuerzel in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "Kuerzel is required.")]
        public virtual string Kuerzel
        {
            get
            {
                return this._Kuerzel;
            }
            set
            {
                this._Kuerzel = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Kuerzel;

        /// <summary>
        /// There are no comments for Property Beschreibung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Beschreibung
        {
            get
            {
                return this._Beschreibung;
            }
            set
            {
                this._Beschreibung = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Beschreibung;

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
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _MandantID;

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
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _AuftragID;

        /// <summary>
        /// There are no comments for Property AbschnittID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> AbschnittID
        {
            get
            {
                return this._AbschnittID;
            }
            set
            {
                this._AbschnittID = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _AbschnittID;

        /// <summary>
        /// There are no comments for Property TechDaten in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "TechDaten is required.")]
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
        /// There are no comments for Property IstUnbestimmt in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> IstUnbestimmt
        {
            get
            {
                return this._IstUnbestimmt;
            }
            set
            {
                this._IstUnbestimmt = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _IstUnbestimmt;

        /// <summary>
        /// There are no comments for Property AuftragstypID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> AuftragstypID
        {
            get
            {
                return this._AuftragstypID;
            }
            set
            {
                this._AuftragstypID = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _AuftragstypID;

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
        #endregion Primitive Properties
        #region Complex Properties
        #endregion Complex Properties
        #region Navigation Properties
#pragma warning disable CS0169
        /// <summary>
        /// There are no comments for Auftrag in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Auftraege _Auftrag;

        /// <summary>
        /// There are no comments for Abschnitt in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual AuftraegeStufen Abschnitt
        {
            get
            {
                return this._Abschnitt;
            }
            set
            {
                this._Abschnitt = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AuftraegeStufen _Abschnitt;

        /// <summary>
        /// There are no comments for Auftragstyp in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual AuftraegeTypen Auftragstyp
        {
            get
            {
                return this._Auftragstyp;
            }
            set
            {
                this._Auftragstyp = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AuftraegeTypen _Auftragstyp;

        /// <summary>
        /// There are no comments for Mandant in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Mandanten _Mandant;

        /// <summary>
        /// There are no comments for Massnahmeergebnisse in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Massnahmeergebnisse> Massnahmeergebnisse
        {
            get
            {
                return this._Massnahmeergebnisse;
            }
            set
            {
                this._Massnahmeergebnisse = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<Massnahmeergebnisse> _Massnahmeergebnisse = new System.Collections.ObjectModel.Collection<Massnahmeergebnisse>();

        /// <summary>
        /// There are no comments for MaßnahmeergebnisseWeitereEntwicklung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<MaßnahmeergebnisseWeitereEntwicklung> _MaßnahmeergebnisseWeitereEntwicklung = new System.Collections.ObjectModel.Collection<MaßnahmeergebnisseWeitereEntwicklung>();
#pragma warning restore CS0169
        #endregion Navigation Properties
    }

    /// <summary>
    /// Class to represent a query projecting a single Vereinsdaten
    /// </summary>
    public class VereinsdatenSingle : Microsoft.OData.Client.DataServiceQuerySingle<Vereinsdaten>
    {
        /// <summary>
        /// Initialize a new VereinsdatenSingle object.
        /// </summary>
        public VereinsdatenSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }

        /// <summary>
        /// Initialize a new VereinsdatenSingle object.
        /// </summary>
        public VereinsdatenSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }

        /// <summary>
        /// Initialize a new VereinsdatenSingle object.
        /// </summary>
        public VereinsdatenSingle(Microsoft.OData.Client.DataServiceQuerySingle<Vereinsdaten> query) : 
                base(query)
        {
        }
        #region Navigation Properties

        /// <summary>
        /// There are no comments for Verein in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual FirmenBaseSingle Verein
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Verein == null))
                {
                    this._Verein = new FirmenBaseSingle(this.Context, this.GetPath("Verein"));
                }
                return this._Verein;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private FirmenBaseSingle _Verein;

        /// <summary>
        /// There are no comments for Beiträge in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Beiträge> Beiträge
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Beiträge == null))
                {
                    this._Beiträge = this.Context.CreateQuery<Beiträge>(this.GetPath("Beiträge"));
                }
                return this._Beiträge;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Beiträge> _Beiträge;

        /// <summary>
        /// There are no comments for Haushalt in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Haushalt> Haushalt
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Haushalt == null))
                {
                    this._Haushalt = this.Context.CreateQuery<Haushalt>(this.GetPath("Haushalt"));
                }
                return this._Haushalt;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Haushalt> _Haushalt;

        /// <summary>
        /// There are no comments for VereinsdatenSportarten in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<VereinsdatenSportarten> VereinsdatenSportarten
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._VereinsdatenSportarten == null))
                {
                    this._VereinsdatenSportarten = this.Context.CreateQuery<VereinsdatenSportarten>(this.GetPath("VereinsdatenSportarten"));
                }
                return this._VereinsdatenSportarten;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<VereinsdatenSportarten> _VereinsdatenSportarten;
        #endregion Navigation Properties
    }

    /// <summary>
    /// Daten für den Vereinsmeldenden-Typ
    /// </summary>
    /// <KeyProperties>
    /// ID
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class Vereinsdaten : Microsoft.OData.Client.BaseEntityType
    {
        /// <summary>
        /// Create a new Vereinsdaten object.
        /// </summary>
        /// <param name="ID">Initial value of ID.</param>
        /// <param name="verein">Initial value of Verein.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Vereinsdaten CreateVereinsdaten(int ID, FirmenBase verein)
        {
            Vereinsdaten vereinsdaten = new Vereinsdaten();
            vereinsdaten.ID = ID;
            if ((verein == null))
            {
                throw new System.ArgumentNullException("verein");
            }
            vereinsdaten.Verein = verein;
            return vereinsdaten;
        }
        #region Primitive Properties
        /// <summary>
        /// There are no comments for Property ID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "ID is required.")]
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
        /// There are no comments for Property VereinID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> VereinID
        {
            get
            {
                return this._VereinID;
            }
            set
            {
                this._VereinID = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _VereinID;

        /// <summary>
        /// There are no comments for Property Vereinsart in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Vereinsart
        {
            get
            {
                return this._Vereinsart;
            }
            set
            {
                this._Vereinsart = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Vereinsart;

        /// <summary>
        /// There are no comments for Property Gemeinnützig in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> Gemeinnützig
        {
            get
            {
                return this._Gemeinnützig;
            }
            set
            {
                this._Gemeinnützig = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _Gemeinnützig;

        /// <summary>
        /// There are no comments for Property LsbVereinsnummer in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string LsbVereinsnummer
        {
            get
            {
                return this._LsbVereinsnummer;
            }
            set
            {
                this._LsbVereinsnummer = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _LsbVereinsnummer;

        /// <summary>
        /// There are no comments for Property Vereinsjahr in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual ZeitraumType Vereinsjahr
        {
            get
            {
                return this._Vereinsjahr;
            }
            set
            {
                this._Vereinsjahr = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ZeitraumType _Vereinsjahr;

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
        #endregion Primitive Properties
        #region Complex Properties
        #endregion Complex Properties
        #region Navigation Properties
#pragma warning disable CS0169
        /// <summary>
        /// There are no comments for Verein in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "Verein is required.")]
        public virtual FirmenBase Verein
        {
            get
            {
                return this._Verein;
            }
            set
            {
                this._Verein = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private FirmenBase _Verein;

        /// <summary>
        /// There are no comments for Beiträge in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Beiträge> Beiträge
        {
            get
            {
                return this._Beiträge;
            }
            set
            {
                this._Beiträge = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<Beiträge> _Beiträge = new System.Collections.ObjectModel.Collection<Beiträge>();

        /// <summary>
        /// There are no comments for Haushalt in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Haushalt> Haushalt
        {
            get
            {
                return this._Haushalt;
            }
            set
            {
                this._Haushalt = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<Haushalt> _Haushalt = new System.Collections.ObjectModel.Collection<Haushalt>();

        /// <summary>
        /// There are no comments for VereinsdatenSportarten in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<VereinsdatenSportarten> VereinsdatenSportarten
        {
            get
            {
                return this._VereinsdatenSportarten;
            }
            set
            {
                this._VereinsdatenSportarten = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<VereinsdatenSportarten> _VereinsdatenSportarten = new System.Collections.ObjectModel.Collection<VereinsdatenSportarten>();
#pragma warning restore CS0169
        #endregion Navigation Properties
    }

    /// <summary>
    /// Class to represent a query projecting a single VereinsdatenSportarten
    /// </summary>
    public class VereinsdatenSportartenSingle : Microsoft.OData.Client.DataServiceQuerySingle<VereinsdatenSportarten>
    {
        /// <summary>
        /// Initialize a new VereinsdatenSportartenSingle object.
        /// </summary>
        public VereinsdatenSportartenSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }

        /// <summary>
        /// Initialize a new VereinsdatenSportartenSingle object.
        /// </summary>
        public VereinsdatenSportartenSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }

        /// <summary>
        /// Initialize a new VereinsdatenSportartenSingle object.
        /// </summary>
        public VereinsdatenSportartenSingle(Microsoft.OData.Client.DataServiceQuerySingle<VereinsdatenSportarten> query) : 
                base(query)
        {
        }
        #region Navigation Properties

        /// <summary>
        /// Get query for Sportart
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual SportartenSingle Sportart
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Sportart == null))
                {
                    this._Sportart = new SportartenSingle(this.Context, this.GetPath("Sportart"));
                }
                return this._Sportart;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private SportartenSingle _Sportart;

        /// <summary>
        /// Get query for Vereinsdaten
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual VereinsdatenSingle Vereinsdaten
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Vereinsdaten == null))
                {
                    this._Vereinsdaten = new VereinsdatenSingle(this.Context, this.GetPath("Vereinsdaten"));
                }
                return this._Vereinsdaten;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private VereinsdatenSingle _Vereinsdaten;
        #endregion Navigation Properties
    }
}
