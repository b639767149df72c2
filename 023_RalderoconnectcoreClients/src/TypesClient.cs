namespace Raldero.connect.core.Clients
{
    public class SepaAccount
    {
        #region Primitive Properties
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Currency;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Currency
        {
            get
            {
                return this._Currency;
            }
            set
            {
                this._Currency = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _IBAN;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string IBAN
        {
            get
            {
                return this._IBAN;
            }
            set
            {
                this._IBAN = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Name;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _OtherId;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string OtherId
        {
            get
            {
                return this._OtherId;
            }
            set
            {
                this._OtherId = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _OtherSchemeNameCode;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string OtherSchemeNameCode
        {
            get
            {
                return this._OtherSchemeNameCode;
            }
            set
            {
                this._OtherSchemeNameCode = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _TypeCode;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string TypeCode
        {
            get
            {
                return this._TypeCode;
            }
            set
            {
                this._TypeCode = value;
            }
        }
        #endregion
        #region Navigation Properties

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private SepaPartyIdentification _Owner;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="Owner is required.")]
        public virtual SepaPartyIdentification Owner
        {
            get
            {
                return this._Owner;
            }
            set
            {
                this._Owner = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private SepaFinancialInstitutionIdentification _Servicer;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="Servicer is required.")]
        public virtual SepaFinancialInstitutionIdentification Servicer
        {
            get
            {
                return this._Servicer;
            }
            set
            {
                this._Servicer = value;
            }
        }
        #endregion
        #region Factory Method

        /// <summary>
        /// Create a new SepaAccount object.
        /// </summary>
        /// <param name="owner">Initial value of Owner.</param>
        /// <param name="servicer">Initial value of Servicer.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static SepaAccount CreateSepaAccount(SepaPartyIdentification owner, SepaFinancialInstitutionIdentification servicer)
        {
            SepaAccount sepaAccount = new SepaAccount();
            if ((owner == null))
            {
                throw new System.ArgumentNullException("owner");
            }
            sepaAccount.Owner = owner;
            if ((servicer == null))
            {
                throw new System.ArgumentNullException("servicer");
            }
            sepaAccount.Servicer = servicer;
            return sepaAccount;
        }
        #endregion
    }

    public class SepaFinancialInstitutionIdentification
    {

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _BIC;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string BIC
        {
            get
            {
                return this._BIC;
            }
            set
            {
                this._BIC = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _ClearingSystemMemberIdentification;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string ClearingSystemMemberIdentification
        {
            get
            {
                return this._ClearingSystemMemberIdentification;
            }
            set
            {
                this._ClearingSystemMemberIdentification = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Name;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _OtherId;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string OtherId
        {
            get
            {
                return this._OtherId;
            }
            set
            {
                this._OtherId = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _OtherIssuer;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string OtherIssuer
        {
            get
            {
                return this._OtherIssuer;
            }
            set
            {
                this._OtherIssuer = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _VatID;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string VatID
        {
            get
            {
                return this._VatID;
            }
            set
            {
                this._VatID = value;
            }
        }
    }

    public class SepaPartyIdentification
    {

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _BankPartyIdentification;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string BankPartyIdentification
        {
            get
            {
                return this._BankPartyIdentification;
            }
            set
            {
                this._BankPartyIdentification = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _BIC;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string BIC
        {
            get
            {
                return this._BIC;
            }
            set
            {
                this._BIC = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _CreditorSchemeIdentification;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string CreditorSchemeIdentification
        {
            get
            {
                return this._CreditorSchemeIdentification;
            }
            set
            {
                this._CreditorSchemeIdentification = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _EBICSPartnerId;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string EBICSPartnerId
        {
            get
            {
                return this._EBICSPartnerId;
            }
            set
            {
                this._EBICSPartnerId = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Issuer;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Issuer
        {
            get
            {
                return this._Issuer;
            }
            set
            {
                this._Issuer = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Name;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _OtherIdentification;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string OtherIdentification
        {
            get
            {
                return this._OtherIdentification;
            }
            set
            {
                this._OtherIdentification = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _SchemeNameCode;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string SchemeNameCode
        {
            get
            {
                return this._SchemeNameCode;
            }
            set
            {
                this._SchemeNameCode = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _SchemeNameProprietary;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string SchemeNameProprietary
        {
            get
            {
                return this._SchemeNameProprietary;
            }
            set
            {
                this._SchemeNameProprietary = value;
            }
        }
    }

    /// <summary>
    /// There are no comments for ServerLog in the schema.
    /// </summary>
    [Microsoft.OData.Client.KeyAttribute("Id")]
    public class ServerLog : Microsoft.OData.Client.BaseEntityType
    {
        #region Primitive Properties
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.DateTimeOffset> _CreateDate;

        /// <summary>
        /// There are no comments for CreateDate in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.DateTimeOffset> CreateDate
        {
            get
            {
                return this._CreateDate;
            }
            set
            {
                this._CreateDate = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Details;

        /// <summary>
        /// There are no comments for Details in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="Details is required.")]
        public virtual string Details
        {
            get
            {
                return this._Details;
            }
            set
            {
                this._Details = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _Id;

        /// <summary>
        /// There are no comments for Id in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="Id is required.")]
        public virtual long Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                this._Id = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.Guid> _MessageId;

        /// <summary>
        /// There are no comments for MessageId in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.Guid> MessageId
        {
            get
            {
                return this._MessageId;
            }
            set
            {
                this._MessageId = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Title;

        /// <summary>
        /// There are no comments for Title in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="Title is required.")]
        public virtual string Title
        {
            get
            {
                return this._Title;
            }
            set
            {
                this._Title = value;
            }
        }
        #endregion
        #region Factory Method

        /// <summary>
        /// Create a new ServerLog object.
        /// </summary>
        /// <param name="details">Initial value of Details.</param>
        /// <param name="ID">Initial value of ID.</param>
        /// <param name="title">Initial value of Title.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static ServerLog CreateServerLog(string details, long ID, string title)
        {
            ServerLog serverLog = new ServerLog();
            serverLog.Details = details;
            serverLog.Id = ID;
            serverLog.Title = title;
            return serverLog;
        }
        #endregion
    }

    /// <summary>
    /// Class to represent a query projection ending with a single value.
    /// </summary>
    public class ServerLogSingle : Microsoft.OData.Client.DataServiceQuerySingle<ServerLog>
    {
        /// <summary>
        /// Initializes a new instance of the ServerLogSingle class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="path">The path for the query.</param>
        public ServerLogSingle(Microsoft.OData.Client.DataServiceContext context, string path)
            : base(context, path)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the ServerLogSingle class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="path">The path for the query.</param>
        /// <param name="isComposable">Specifies if the query is composable.</param>
        public ServerLogSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the ServerLogSingle class.
        /// </summary>
        /// <param name="query">The query.</param>
        public ServerLogSingle(Microsoft.OData.Client.DataServiceQuerySingle<ServerLog> query)
            : base(query)
        {
        }
    }
    /// <summary>
    /// There are no comments for Sessions in the schema.
    /// </summary>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class Sessions : Microsoft.OData.Client.BaseEntityType
    {
        #region Primitive Properties
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;

        /// <summary>
        /// There are no comments for ID in the schema.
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
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Name;

        /// <summary>
        /// There are no comments for Name in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="Name is required.")]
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

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.DateTimeOffset> _LastLogin;

        /// <summary>
        /// There are no comments for LastLogin in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.DateTimeOffset> LastLogin
        {
            get
            {
                return this._LastLogin;
            }
            set
            {
                this._LastLogin = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _SoftwareVersion;

        /// <summary>
        /// There are no comments for SoftwareVersion in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="SoftwareVersion is required.")]
        public virtual string SoftwareVersion
        {
            get
            {
                return this._SoftwareVersion;
            }
            set
            {
                this._SoftwareVersion = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _NetFxVersion;

        /// <summary>
        /// There are no comments for NetFxVersion in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="NetFxVersion is required.")]
        public virtual string NetFxVersion
        {
            get
            {
                return this._NetFxVersion;
            }
            set
            {
                this._NetFxVersion = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _OSVersion;

        /// <summary>
        /// There are no comments for OSVersion in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="OSVersion is required.")]
        public virtual string OSVersion
        {
            get
            {
                return this._OSVersion;
            }
            set
            {
                this._OSVersion = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.DateTimeOffset> _Logoff;

        /// <summary>
        /// There are no comments for Logoff in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.DateTimeOffset> Logoff
        {
            get
            {
                return this._Logoff;
            }
            set
            {
                this._Logoff = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _WindowsUser;

        /// <summary>
        /// There are no comments for WindowsUser in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string WindowsUser
        {
            get
            {
                return this._WindowsUser;
            }
            set
            {
                this._WindowsUser = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Computername;

        /// <summary>
        /// There are no comments for Computername in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Computername
        {
            get
            {
                return this._Computername;
            }
            set
            {
                this._Computername = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _ComputerDomain;

        /// <summary>
        /// There are no comments for ComputerDomain in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string ComputerDomain
        {
            get
            {
                return this._ComputerDomain;
            }
            set
            {
                this._ComputerDomain = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Status;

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

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Properties;

        /// <summary>
        /// There are no comments for Properties in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Properties
        {
            get
            {
                return this._Properties;
            }
            set
            {
                this._Properties = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.DateTimeOffset> _LastPing;

        /// <summary>
        /// There are no comments for LastPing in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.DateTimeOffset> LastPing
        {
            get
            {
                return this._LastPing;
            }
            set
            {
                this._LastPing = value;
            }
        }
        #endregion
        #region Navigation Properties
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<Log> _Log = new System.Collections.ObjectModel.Collection<Log>();

        /// <summary>
        /// There are no comments for Log in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Log> Log
        {
            get
            {
                return this._Log;
            }
            set
            {
                this._Log = value;
            }
        }
        #endregion
        #region Factory Method

        /// <summary>
        /// Create a new Sessions object.
        /// </summary>
        /// <param name="ID">Initial value of ID.</param>
        /// <param name="name">Initial value of Name.</param>
        /// <param name="softwareVersion">Initial value of SoftwareVersion.</param>
        /// <param name="netFxVersion">Initial value of NetFxVersion.</param>
        /// <param name="oSVersion">Initial value of OSVersion.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Sessions CreateSessions(int ID, string name, string softwareVersion, string netFxVersion, string oSVersion)
        {
            Sessions sessions = new Sessions();
            sessions.ID = ID;
            sessions.Name = name;
            sessions.SoftwareVersion = softwareVersion;
            sessions.NetFxVersion = netFxVersion;
            sessions.OSVersion = oSVersion;
            return sessions;
        }
        #endregion
    }

    /// <summary>
    /// Class to represent a query projection ending with a single value.
    /// </summary>
    public class SessionsSingle : Microsoft.OData.Client.DataServiceQuerySingle<Sessions>
    {
        /// <summary>
        /// Initializes a new instance of the SessionsSingle class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="path">The path for the query.</param>
        public SessionsSingle(Microsoft.OData.Client.DataServiceContext context, string path)
            : base(context, path)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the SessionsSingle class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="path">The path for the query.</param>
        /// <param name="isComposable">Specifies if the query is composable.</param>
        public SessionsSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the SessionsSingle class.
        /// </summary>
        /// <param name="query">The query.</param>
        public SessionsSingle(Microsoft.OData.Client.DataServiceQuerySingle<Sessions> query)
            : base(query)
        {
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Log> _Log = null;

        /// <summary>
        /// Get value for Log.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Log> Log
        {
            get
            {
                if (!this.IsComposable)
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Log == null))
                {
                    this._Log = Context.CreateQuery<Log>(GetPath("Log"));
                }
                return this._Log;
            }
        }
    }

    /// <summary>
    /// There are no comments for ShopCartContent in the schema.
    /// </summary>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class ShopCartContent : Microsoft.OData.Client.BaseEntityType
    {
        #region Primitive Properties
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _CartId;

        /// <summary>
        /// There are no comments for CartId in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> CartId
        {
            get
            {
                return this._CartId;
            }
            set
            {
                this._CartId = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Code;

        /// <summary>
        /// There are no comments for Code in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Code
        {
            get
            {
                return this._Code;
            }
            set
            {
                this._Code = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.DateTimeOffset> _Created;

        /// <summary>
        /// There are no comments for Created in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.DateTimeOffset> Created
        {
            get
            {
                return this._Created;
            }
            set
            {
                this._Created = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;

        /// <summary>
        /// There are no comments for ID in the schema.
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
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Note;

        /// <summary>
        /// There are no comments for Note in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Note
        {
            get
            {
                return this._Note;
            }
            set
            {
                this._Note = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<decimal> _Price;

        /// <summary>
        /// There are no comments for Price in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<decimal> Price
        {
            get
            {
                return this._Price;
            }
            set
            {
                this._Price = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<decimal> _PricePerPiece;

        /// <summary>
        /// There are no comments for PricePerPiece in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<decimal> PricePerPiece
        {
            get
            {
                return this._PricePerPiece;
            }
            set
            {
                this._PricePerPiece = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _ProductId;

        /// <summary>
        /// There are no comments for ProductId in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> ProductId
        {
            get
            {
                return this._ProductId;
            }
            set
            {
                this._ProductId = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<double> _Quantity;

        /// <summary>
        /// There are no comments for Quantity in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<double> Quantity
        {
            get
            {
                return this._Quantity;
            }
            set
            {
                this._Quantity = value;
            }
        }
        #endregion
        #region Navigation Properties

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Products _Products;

        /// <summary>
        /// There are no comments for Products in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="Products is required.")]
        public virtual Products Products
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
        private ShopCarts _ShopCarts;

        /// <summary>
        /// There are no comments for ShopCarts in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="ShopCarts is required.")]
        public virtual ShopCarts ShopCarts
        {
            get
            {
                return this._ShopCarts;
            }
            set
            {
                this._ShopCarts = value;
            }
        }
        #endregion
        #region Factory Method

        /// <summary>
        /// Create a new ShopCartContent object.
        /// </summary>
        /// <param name="ID">Initial value of ID.</param>
        /// <param name="products">Initial value of Products.</param>
        /// <param name="shopCarts">Initial value of ShopCarts.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static ShopCartContent CreateShopCartContent(int ID, Products products, ShopCarts shopCarts)
        {
            ShopCartContent shopCartContent = new ShopCartContent();
            shopCartContent.ID = ID;
            if ((products == null))
            {
                throw new System.ArgumentNullException("products");
            }
            shopCartContent.Products = products;
            if ((shopCarts == null))
            {
                throw new System.ArgumentNullException("shopCarts");
            }
            shopCartContent.ShopCarts = shopCarts;
            return shopCartContent;
        }
        #endregion
    }

    /// <summary>
    /// Class to represent a query projection ending with a single value.
    /// </summary>
    public class ShopCartContentSingle : Microsoft.OData.Client.DataServiceQuerySingle<ShopCartContent>
    {
        /// <summary>
        /// Initializes a new instance of the ShopCartContentSingle class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="path">The path for the query.</param>
        public ShopCartContentSingle(Microsoft.OData.Client.DataServiceContext context, string path)
            : base(context, path)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the ShopCartContentSingle class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="path">The path for the query.</param>
        /// <param name="isComposable">Specifies if the query is composable.</param>
        public ShopCartContentSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the ShopCartContentSingle class.
        /// </summary>
        /// <param name="query">The query.</param>
        public ShopCartContentSingle(Microsoft.OData.Client.DataServiceQuerySingle<ShopCartContent> query)
            : base(query)
        {
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ProductsSingle _Products = null;

        /// <summary>
        /// Get value for Products.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual ProductsSingle Products
        {
            get
            {
                if (!this.IsComposable)
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Products == null))
                {
                    this._Products = new ProductsSingle(Context, GetPath("Products"));
                }
                return this._Products;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ShopCartsSingle _ShopCarts = null;

        /// <summary>
        /// Get value for ShopCarts.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual ShopCartsSingle ShopCarts
        {
            get
            {
                if (!this.IsComposable)
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._ShopCarts == null))
                {
                    this._ShopCarts = new ShopCartsSingle(Context, GetPath("ShopCarts"));
                }
                return this._ShopCarts;
            }
        }
    }
}
