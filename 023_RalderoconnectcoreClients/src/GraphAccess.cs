namespace Raldero.connect.core.Clients {
    using System;
    using Microsoft.OData.Client;
    using System.Linq;
    using Microsoft.OData.Edm;
    using System.ComponentModel.DataAnnotations;
    
    /// <summary>
    /// There are no comments for User in the schema.
    /// </summary>
    /// <KeyProperties>
    /// ID
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public partial class User : BaseEntityType
    {
        /// <summary>
        /// There are no comments for Property ID in the schema.
        /// </summary>
        [Required(ErrorMessage="ID is required.")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        /// There are no comments for Property Username in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Username
        {
            get
            {
                return this._Username;
            }
            set
            {
                this._Username = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Username;
    
        /// <summary>
        /// There are no comments for Property UserSec in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string UserSec
        {
            get
            {
                return this._UserSec;
            }
            set
            {
                this._UserSec = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _UserSec;
    
        /// <summary>
        /// There are no comments for Property UserSecSalt in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string UserSecSalt
        {
            get
            {
                return this._UserSecSalt;
            }
            set
            {
                this._UserSecSalt = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _UserSecSalt;
    
        /// <summary>
        /// There are no comments for Property CreateDate in the schema.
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
        private System.Nullable<System.DateTimeOffset> _CreateDate;
    
        /// <summary>
        /// There are no comments for Property FaildPasswordAttempCount in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> FaildPasswordAttempCount
        {
            get
            {
                return this._FaildPasswordAttempCount;
            }
            set
            {
                this._FaildPasswordAttempCount = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _FaildPasswordAttempCount;
    
        /// <summary>
        /// There are no comments for Property LastLoginDate in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.DateTimeOffset> LastLoginDate
        {
            get
            {
                return this._LastLoginDate;
            }
            set
            {
                this._LastLoginDate = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.DateTimeOffset> _LastLoginDate;
    
        /// <summary>
        /// There are no comments for Property LastPasswordChangeDate in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.DateTimeOffset> LastPasswordChangeDate
        {
            get
            {
                return this._LastPasswordChangeDate;
            }
            set
            {
                this._LastPasswordChangeDate = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.DateTimeOffset> _LastPasswordChangeDate;
    
        /// <summary>
        /// There are no comments for Property LockReason in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> LockReason
        {
            get
            {
                return this._LockReason;
            }
            set
            {
                this._LockReason = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _LockReason;
    
        /// <summary>
        /// There are no comments for Property ExternalUserID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.Guid> ExternalUserID
        {
            get
            {
                return this._ExternalUserID;
            }
            set
            {
                this._ExternalUserID = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.Guid> _ExternalUserID;
    
        /// <summary>
        /// There are no comments for Property ActiveTimespan in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual ZeitraumType ActiveTimespan
        {
            get
            {
                return this._ActiveTimespan;
            }
            set
            {
                this._ActiveTimespan = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ZeitraumType _ActiveTimespan;
    
        /// <summary>
        /// There are no comments for Property ActiveDirectorySID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string ActiveDirectorySID
        {
            get
            {
                return this._ActiveDirectorySID;
            }
            set
            {
                this._ActiveDirectorySID = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _ActiveDirectorySID;
    
        /// <summary>
        /// There are no comments for Property IsGlobalAdmin in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> IsGlobalAdmin
        {
            get
            {
                return this._IsGlobalAdmin;
            }
            set
            {
                this._IsGlobalAdmin = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _IsGlobalAdmin;
    
        /// <summary>
        /// There are no comments for Property Kürzel in the schema.
        /// </summary>
        [Required(ErrorMessage="Kürzel is required.")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Kürzel
        {
            get
            {
                return this._Kürzel;
            }
            set
            {
                this._Kürzel = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Kürzel;
    
        /// <summary>
        /// There are no comments for Property PasswordMode in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> PasswordMode
        {
            get
            {
                return this._PasswordMode;
            }
            set
            {
                this._PasswordMode = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _PasswordMode;
    
        /// <summary>
        /// There are no comments for Property PrivacyPermissionLevel in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> PrivacyPermissionLevel
        {
            get
            {
                return this._PrivacyPermissionLevel;
            }
            set
            {
                this._PrivacyPermissionLevel = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _PrivacyPermissionLevel;
    
        /// <summary>
        /// There are no comments for Property LicenceInfo in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string LicenceInfo
        {
            get
            {
                return this._LicenceInfo;
            }
            set
            {
                this._LicenceInfo = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _LicenceInfo;
    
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
        /// There are no comments for Property DeBeVUser in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual DeBeVUsers DeBeVUser
        {
            get
            {
                return this._DeBeVUser;
            }
            set
            {
                this._DeBeVUser = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private DeBeVUsers _DeBeVUser;
    
        /// <summary>
        /// There are no comments for Property Config in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Config> Config
        {
            get
            {
                return this._Config;
            }
            set
            {
                this._Config = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<Config> _Config = new System.Collections.ObjectModel.Collection<Config>();
    
        /// <summary>
        /// There are no comments for Person in the schema.
        /// </summary>
        [Required(ErrorMessage="Person is required.")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual PersonenBase Person
        {
            get
            {
                return this._Person;
            }
            set
            {
                this._Person = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private PersonenBase _Person;
    
        /// <summary>
        /// There are no comments for Property MessageReg in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<UserMessageReg> MessageReg
        {
            get
            {
                return this._MessageReg;
            }
            set
            {
                this._MessageReg = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<UserMessageReg> _MessageReg = new System.Collections.ObjectModel.Collection<UserMessageReg>();
    
        /// <summary>
        /// There are no comments for Property ExternalProviders in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<ExternalProviders> ExternalProviders
        {
            get
            {
                return this._ExternalProviders;
            }
            set
            {
                this._ExternalProviders = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<ExternalProviders> _ExternalProviders = new System.Collections.ObjectModel.Collection<ExternalProviders>();
    
        /// <summary>
        /// There are no comments for Property MandantAccess in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<MandantAccess> MandantAccess
        {
            get
            {
                return this._MandantAccess;
            }
            set
            {
                this._MandantAccess = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<MandantAccess> _MandantAccess = new System.Collections.ObjectModel.Collection<MandantAccess>();
        
        /// <summary>
        /// Create a new User object.
        /// </summary>
        /// <param name="iD">Initial value of ID.</param>
        /// <param name="kürzel">Initial value of Kürzel.</param>
        /// <param name="person">Initial value of Person.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static User CreateUser(int ID, string kürzel, PersonenBase person)
        {
            User user = new User();
            user.ID = ID;
            user.Kürzel = kürzel;
            if (person == null)
            {
                throw new System.ArgumentNullException("person");
            }
            user.Person = person;
            return user;
        }
    }
    /// <summary>
    /// The DataServiceQuerySingle instance containing all valid values for the 'UserCodes' feed.
    /// </summary>
    public partial class UserCodesSingle : DataServiceQuerySingle<UserCodes>
    {
        /// <summary>
        /// Initializes a new UserCodesSingle instance.
        /// </summary>
        /// <param name="context">DataServiceContext for the instance.</param>
        /// <param name="path">Feed path of the instance.</param>
        public UserCodesSingle(DataServiceContext context, string path)
            : base(context, path)
        {
        }
    
        /// <summary>
        /// Initializes a new UserCodesSingle based on the query and result type.
        /// </summary>
        /// <param name="context">DataServiceContext for the instance.</param>
        /// <param name="path">Feed path of the instance.</param>
        /// <param name="isComposable">different from base, default false.</param>
        public UserCodesSingle(DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable)
        {
        }
    
        /// <summary>
        /// Initializes a new UserCodesSingle based on the existing query.
        /// </summary>
        /// <param name="query">Query descriptor containing information about the query.</param>
        public UserCodesSingle(DataServiceQuerySingle<UserCodes> query)
            : base(query)
        {
        }
    
        /// <summary>
        /// There are no comments for AspNetUsers in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual AspNetUsersSingle AspNetUsers
        {
            get
            {
                if ((IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._AspNetUsers == null))
                {
                    this._AspNetUsers = new AspNetUsersSingle(this.Context, GetPath("AspNetUsers"));
                }
                return this._AspNetUsers;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AspNetUsersSingle _AspNetUsers;
    
        /// <summary>
        /// There are no comments for LostFoundObjects in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual DataServiceQuery<LostFoundObjects> LostFoundObjects
        {
            get
            {
                if ((IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._LostFoundObjects == null))
                {
                    this._LostFoundObjects = this.Context.CreateQuery<LostFoundObjects>(GetPath("LostFoundObjects"));
                }
                return this._LostFoundObjects;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private DataServiceQuery<LostFoundObjects> _LostFoundObjects;
    
        /// <summary>
        /// There are no comments for UserCodesStateChanges in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual DataServiceQuery<UserCodesStateChanges> UserCodesStateChanges
        {
            get
            {
                if ((IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._UserCodesStateChanges == null))
                {
                    this._UserCodesStateChanges = this.Context.CreateQuery<UserCodesStateChanges>(GetPath("UserCodesStateChanges"));
                }
                return this._UserCodesStateChanges;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private DataServiceQuery<UserCodesStateChanges> _UserCodesStateChanges;
    
        /// <summary>
        /// There are no comments for FirmenBase in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual FirmenBaseSingle FirmenBase
        {
            get
            {
                if ((IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._FirmenBase == null))
                {
                    this._FirmenBase = new FirmenBaseSingle(this.Context, GetPath("FirmenBase"));
                }
                return this._FirmenBase;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private FirmenBaseSingle _FirmenBase;
    }
    /// <summary>
    /// There are no comments for UserCodes in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Code
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("Code")]
    public partial class UserCodes : BaseEntityType
    {
        /// <summary>
        /// There are no comments for Property Code in the schema.
        /// </summary>
        [Required(ErrorMessage="Code is required.")]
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
        private string _Code;
    
        /// <summary>
        /// There are no comments for Property CreationDate in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.DateTimeOffset> CreationDate
        {
            get
            {
                return this._CreationDate;
            }
            set
            {
                this._CreationDate = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.DateTimeOffset> _CreationDate;
    
        /// <summary>
        /// There are no comments for Property DisplayText in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string DisplayText
        {
            get
            {
                return this._DisplayText;
            }
            set
            {
                this._DisplayText = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _DisplayText;
    
        /// <summary>
        /// There are no comments for Property LabelCount in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> LabelCount
        {
            get
            {
                return this._LabelCount;
            }
            set
            {
                this._LabelCount = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _LabelCount;
    
        /// <summary>
        /// There are no comments for Property Notes in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Notes
        {
            get
            {
                return this._Notes;
            }
            set
            {
                this._Notes = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Notes;
    
        /// <summary>
        /// There are no comments for Property ProviderID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> ProviderID
        {
            get
            {
                return this._ProviderID;
            }
            set
            {
                this._ProviderID = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _ProviderID;
    
        /// <summary>
        /// There are no comments for Property ProviderState in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> ProviderState
        {
            get
            {
                return this._ProviderState;
            }
            set
            {
                this._ProviderState = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _ProviderState;
    
        /// <summary>
        /// There are no comments for Property UserId in the schema.
        /// </summary>
        [Required(ErrorMessage="UserId is required.")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string UserId
        {
            get
            {
                return this._UserId;
            }
            set
            {
                this._UserId = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _UserId;
    
        /// <summary>
        /// There are no comments for AspNetUsers in the schema.
        /// </summary>
        [Required(ErrorMessage="AspNetUsers is required.")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual AspNetUsers AspNetUsers
        {
            get
            {
                return this._AspNetUsers;
            }
            set
            {
                this._AspNetUsers = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AspNetUsers _AspNetUsers;
    
        /// <summary>
        /// There are no comments for Property LostFoundObjects in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<LostFoundObjects> LostFoundObjects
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
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<LostFoundObjects> _LostFoundObjects = new System.Collections.ObjectModel.Collection<LostFoundObjects>();
    
        /// <summary>
        /// There are no comments for Property UserCodesStateChanges in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<UserCodesStateChanges> UserCodesStateChanges
        {
            get
            {
                return this._UserCodesStateChanges;
            }
            set
            {
                this._UserCodesStateChanges = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<UserCodesStateChanges> _UserCodesStateChanges = new System.Collections.ObjectModel.Collection<UserCodesStateChanges>();
    
        /// <summary>
        /// There are no comments for Property FirmenBase in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual FirmenBase FirmenBase
        {
            get
            {
                return this._FirmenBase;
            }
            set
            {
                this._FirmenBase = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private FirmenBase _FirmenBase;
        
        /// <summary>
        /// Create a new UserCodes object.
        /// </summary>
        /// <param name="code">Initial value of Code.</param>
        /// <param name="userId">Initial value of UserId.</param>
        /// <param name="aspNetUsers">Initial value of AspNetUsers.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static UserCodes CreateUserCodes(string code, string userId, AspNetUsers aspNetUsers)
        {
            UserCodes userCodes = new UserCodes();
            userCodes.Code = code;
            userCodes.UserId = userId;
            if (aspNetUsers == null)
            {
                throw new System.ArgumentNullException("aspNetUsers");
            }
            userCodes.AspNetUsers = aspNetUsers;
            return userCodes;
        }
    }
    /// <summary>
    /// The DataServiceQuerySingle instance containing all valid values for the 'UserCodesStateChanges' feed.
    /// </summary>
    public partial class UserCodesStateChangesSingle : DataServiceQuerySingle<UserCodesStateChanges>
    {
        /// <summary>
        /// Initializes a new UserCodesStateChangesSingle instance.
        /// </summary>
        /// <param name="context">DataServiceContext for the instance.</param>
        /// <param name="path">Feed path of the instance.</param>
        public UserCodesStateChangesSingle(DataServiceContext context, string path)
            : base(context, path)
        {
        }
    
        /// <summary>
        /// Initializes a new UserCodesStateChangesSingle based on the query and result type.
        /// </summary>
        /// <param name="context">DataServiceContext for the instance.</param>
        /// <param name="path">Feed path of the instance.</param>
        /// <param name="isComposable">different from base, default false.</param>
        public UserCodesStateChangesSingle(DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable)
        {
        }
    
        /// <summary>
        /// Initializes a new UserCodesStateChangesSingle based on the existing query.
        /// </summary>
        /// <param name="query">Query descriptor containing information about the query.</param>
        public UserCodesStateChangesSingle(DataServiceQuerySingle<UserCodesStateChanges> query)
            : base(query)
        {
        }
    
        /// <summary>
        /// There are no comments for UserCodes in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual UserCodesSingle UserCodes
        {
            get
            {
                if ((IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._UserCodes == null))
                {
                    this._UserCodes = new UserCodesSingle(this.Context, GetPath("UserCodes"));
                }
                return this._UserCodes;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private UserCodesSingle _UserCodes;
    }
    /// <summary>
    /// There are no comments for UserCodesStateChanges in the schema.
    /// </summary>
    /// <KeyProperties>
    /// ID
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public partial class UserCodesStateChanges : BaseEntityType
    {
        /// <summary>
        /// There are no comments for Property CheckedByUsername in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string CheckedByUsername
        {
            get
            {
                return this._CheckedByUsername;
            }
            set
            {
                this._CheckedByUsername = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _CheckedByUsername;
    
        /// <summary>
        /// There are no comments for Property Code in the schema.
        /// </summary>
        [Required(ErrorMessage="Code is required.")]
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
        private string _Code;
    
        /// <summary>
        /// There are no comments for Property CreationDate in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.DateTimeOffset> CreationDate
        {
            get
            {
                return this._CreationDate;
            }
            set
            {
                this._CreationDate = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.DateTimeOffset> _CreationDate;
    
        /// <summary>
        /// There are no comments for Property ID in the schema.
        /// </summary>
        [Required(ErrorMessage="ID is required.")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        /// There are no comments for Property LostSpecifier in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string LostSpecifier
        {
            get
            {
                return this._LostSpecifier;
            }
            set
            {
                this._LostSpecifier = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _LostSpecifier;
    
        /// <summary>
        /// There are no comments for Property Message in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Message
        {
            get
            {
                return this._Message;
            }
            set
            {
                this._Message = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Message;
    
        /// <summary>
        /// There are no comments for Property State in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> State
        {
            get
            {
                return this._State;
            }
            set
            {
                this._State = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _State;
    
        /// <summary>
        /// There are no comments for UserCodes in the schema.
        /// </summary>
        [Required(ErrorMessage="UserCodes is required.")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual UserCodes UserCodes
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
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private UserCodes _UserCodes;
        
        /// <summary>
        /// Create a new UserCodesStateChanges object.
        /// </summary>
        /// <param name="code">Initial value of Code.</param>
        /// <param name="iD">Initial value of ID.</param>
        /// <param name="userCodes">Initial value of UserCodes.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static UserCodesStateChanges CreateUserCodesStateChanges(string code, int ID, UserCodes userCodes)
        {
            UserCodesStateChanges userCodesStateChanges = new UserCodesStateChanges();
            userCodesStateChanges.Code = code;
            userCodesStateChanges.ID = ID;
            if (userCodes == null)
            {
                throw new System.ArgumentNullException("userCodes");
            }
            userCodesStateChanges.UserCodes = userCodes;
            return userCodesStateChanges;
        }
    }
    /// <summary>
    /// The DataServiceQuerySingle instance containing all valid values for the 'UserMessageReg' feed.
    /// </summary>
    public partial class UserMessageRegSingle : DataServiceQuerySingle<UserMessageReg>
    {
        /// <summary>
        /// Initializes a new UserMessageRegSingle instance.
        /// </summary>
        /// <param name="context">DataServiceContext for the instance.</param>
        /// <param name="path">Feed path of the instance.</param>
        public UserMessageRegSingle(DataServiceContext context, string path)
            : base(context, path)
        {
        }
    
        /// <summary>
        /// Initializes a new UserMessageRegSingle based on the query and result type.
        /// </summary>
        /// <param name="context">DataServiceContext for the instance.</param>
        /// <param name="path">Feed path of the instance.</param>
        /// <param name="isComposable">different from base, default false.</param>
        public UserMessageRegSingle(DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable)
        {
        }
    
        /// <summary>
        /// Initializes a new UserMessageRegSingle based on the existing query.
        /// </summary>
        /// <param name="query">Query descriptor containing information about the query.</param>
        public UserMessageRegSingle(DataServiceQuerySingle<UserMessageReg> query)
            : base(query)
        {
        }
    
        /// <summary>
        /// There are no comments for User in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual UserSingle User
        {
            get
            {
                if ((IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._User == null))
                {
                    this._User = new UserSingle(this.Context, GetPath("User"));
                }
                return this._User;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private UserSingle _User;
    }
}
