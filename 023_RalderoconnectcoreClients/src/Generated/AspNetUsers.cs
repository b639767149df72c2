using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for AspNetUsers in the schema.
/// </summary>
[Key("Id")]
public partial class AspNetUsers : BaseEntityType
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _AccessFailedCount;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private bool _AccountDeleted;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<DateTimeOffset> _AccountDeleteDate;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _AccountDeleteDelayDays;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<DateTimeOffset> _AccountLockDate;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private bool _AccountLocked;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _AccountLockReason;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DateTimeOffset _Birthday;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _City;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Country;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Email;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private bool _EmailConfirmed;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Firstname;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _IBAN;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Id;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Language;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Lastname;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private bool _LockoutEnabled;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<DateTimeOffset> _LockoutEndDateUtc;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Mobilephone;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _PasswordHash;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Phone;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _PhoneNumber;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private bool _PhoneNumberConfirmed;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _PostalCode;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _PrimaryCommunicationType;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _RecoveryAnswer;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _RecoveryQuestion;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _SecondaryCommunicationType;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _SecurityStamp;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _Sex;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _State;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Street;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private bool _TwoFactorEnabled;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _UserName;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<AspNetUserClaims> _AspNetUserClaims = new Collection<AspNetUserClaims>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<AspNetUserLogins> _AspNetUserLogins = new Collection<AspNetUserLogins>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<AspNetUserRoles> _AspNetUserRoles = new Collection<AspNetUserRoles>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<LostFoundObjects> _LostFoundObjects = new Collection<LostFoundObjects>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<ShopCarts> _ShopCarts = new Collection<ShopCarts>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<UserCodes> _UserCodes = new Collection<UserCodes>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int AccessFailedCount
    {
        get
        {
            return this._AccessFailedCount;
        }
        set
        {
            this._AccessFailedCount = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual bool AccountDeleted
    {
        get
        {
            return this._AccountDeleted;
        }
        set
        {
            this._AccountDeleted = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<DateTimeOffset> AccountDeleteDate
    {
        get
        {
            return this._AccountDeleteDate;
        }
        set
        {
            this._AccountDeleteDate = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> AccountDeleteDelayDays
    {
        get
        {
            return this._AccountDeleteDelayDays;
        }
        set
        {
            this._AccountDeleteDelayDays = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<DateTimeOffset> AccountLockDate
    {
        get
        {
            return this._AccountLockDate;
        }
        set
        {
            this._AccountLockDate = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual bool AccountLocked
    {
        get
        {
            return this._AccountLocked;
        }
        set
        {
            this._AccountLocked = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> AccountLockReason
    {
        get
        {
            return this._AccountLockReason;
        }
        set
        {
            this._AccountLockReason = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DateTimeOffset Birthday
    {
        get
        {
            return this._Birthday;
        }
        set
        {
            this._Birthday = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string City
    {
        get
        {
            return this._City;
        }
        set
        {
            this._City = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Country
    {
        get
        {
            return this._Country;
        }
        set
        {
            this._Country = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Email
    {
        get
        {
            return this._Email;
        }
        set
        {
            this._Email = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual bool EmailConfirmed
    {
        get
        {
            return this._EmailConfirmed;
        }
        set
        {
            this._EmailConfirmed = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Firstname
    {
        get
        {
            return this._Firstname;
        }
        set
        {
            this._Firstname = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    [Required(ErrorMessage="Id is required.")]
    public virtual string Id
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

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Language
    {
        get
        {
            return this._Language;
        }
        set
        {
            this._Language = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Lastname
    {
        get
        {
            return this._Lastname;
        }
        set
        {
            this._Lastname = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual bool LockoutEnabled
    {
        get
        {
            return this._LockoutEnabled;
        }
        set
        {
            this._LockoutEnabled = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<DateTimeOffset> LockoutEndDateUtc
    {
        get
        {
            return this._LockoutEndDateUtc;
        }
        set
        {
            this._LockoutEndDateUtc = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Mobilephone
    {
        get
        {
            return this._Mobilephone;
        }
        set
        {
            this._Mobilephone = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string PasswordHash
    {
        get
        {
            return this._PasswordHash;
        }
        set
        {
            this._PasswordHash = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Phone
    {
        get
        {
            return this._Phone;
        }
        set
        {
            this._Phone = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string PhoneNumber
    {
        get
        {
            return this._PhoneNumber;
        }
        set
        {
            this._PhoneNumber = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual bool PhoneNumberConfirmed
    {
        get
        {
            return this._PhoneNumberConfirmed;
        }
        set
        {
            this._PhoneNumberConfirmed = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string PostalCode
    {
        get
        {
            return this._PostalCode;
        }
        set
        {
            this._PostalCode = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int PrimaryCommunicationType
    {
        get
        {
            return this._PrimaryCommunicationType;
        }
        set
        {
            this._PrimaryCommunicationType = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string RecoveryAnswer
    {
        get
        {
            return this._RecoveryAnswer;
        }
        set
        {
            this._RecoveryAnswer = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string RecoveryQuestion
    {
        get
        {
            return this._RecoveryQuestion;
        }
        set
        {
            this._RecoveryQuestion = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> SecondaryCommunicationType
    {
        get
        {
            return this._SecondaryCommunicationType;
        }
        set
        {
            this._SecondaryCommunicationType = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string SecurityStamp
    {
        get
        {
            return this._SecurityStamp;
        }
        set
        {
            this._SecurityStamp = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int Sex
    {
        get
        {
            return this._Sex;
        }
        set
        {
            this._Sex = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string State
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

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Street
    {
        get
        {
            return this._Street;
        }
        set
        {
            this._Street = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual bool TwoFactorEnabled
    {
        get
        {
            return this._TwoFactorEnabled;
        }
        set
        {
            this._TwoFactorEnabled = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string UserName
    {
        get
        {
            return this._UserName;
        }
        set
        {
            this._UserName = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<AspNetUserClaims> AspNetUserClaims
    {
        get
        {
            return this._AspNetUserClaims;
        }
        set
        {
            this._AspNetUserClaims = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<AspNetUserLogins> AspNetUserLogins
    {
        get
        {
            return this._AspNetUserLogins;
        }
        set
        {
            this._AspNetUserLogins = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<AspNetUserRoles> AspNetUserRoles
    {
        get
        {
            return this._AspNetUserRoles;
        }
        set
        {
            this._AspNetUserRoles = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<LostFoundObjects> LostFoundObjects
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

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<ShopCarts> ShopCarts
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

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<UserCodes> UserCodes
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
}
