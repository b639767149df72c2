using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for Certificates in the schema.
/// </summary>
[Key("UserID")]
public partial class Certificates : BaseEntityType
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private byte[] _Certificate;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _CertificateSec;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private bool _IsProtected;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<DateTimeOffset> _LastUsedDate;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _ProtectedSec;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DateTimeOffset _UploadDate;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private bool _UserAutoSig;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _UserID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<DateTimeOffset> _ValidFrom;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<DateTimeOffset> _ValidTo;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<CertificatesHistory> _CertificatesHistories = new Collection<CertificatesHistory>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual byte[] Certificate
    {
        get
        {
            return this._Certificate;
        }
        set
        {
            this._Certificate = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string CertificateSec
    {
        get
        {
            return this._CertificateSec;
        }
        set
        {
            this._CertificateSec = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual bool IsProtected
    {
        get
        {
            return this._IsProtected;
        }
        set
        {
            this._IsProtected = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<DateTimeOffset> LastUsedDate
    {
        get
        {
            return this._LastUsedDate;
        }
        set
        {
            this._LastUsedDate = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string ProtectedSec
    {
        get
        {
            return this._ProtectedSec;
        }
        set
        {
            this._ProtectedSec = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DateTimeOffset UploadDate
    {
        get
        {
            return this._UploadDate;
        }
        set
        {
            this._UploadDate = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual bool UserAutoSig
    {
        get
        {
            return this._UserAutoSig;
        }
        set
        {
            this._UserAutoSig = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    [Required(ErrorMessage="UserID is required.")]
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

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<DateTimeOffset> ValidFrom
    {
        get
        {
            return this._ValidFrom;
        }
        set
        {
            this._ValidFrom = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<DateTimeOffset> ValidTo
    {
        get
        {
            return this._ValidTo;
        }
        set
        {
            this._ValidTo = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<CertificatesHistory> CertificatesHistories
    {
        get
        {
            return this._CertificatesHistories;
        }
        set
        {
            this._CertificatesHistories = value;
        }
    }
}
