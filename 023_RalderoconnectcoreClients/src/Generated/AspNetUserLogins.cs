using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for AspNetUserLogins in the schema.
/// </summary>
[Key("LoginProvider", "ProviderKey", "UserId")]
public partial class AspNetUserLogins : BaseEntityType
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _LoginProvider;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _ProviderKey;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _UserId;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private AspNetUsers _AspNetUsers;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    [Required(ErrorMessage="LoginProvider is required.")]
    public virtual string LoginProvider
    {
        get
        {
            return this._LoginProvider;
        }
        set
        {
            this._LoginProvider = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    [Required(ErrorMessage="ProviderKey is required.")]
    public virtual string ProviderKey
    {
        get
        {
            return this._ProviderKey;
        }
        set
        {
            this._ProviderKey = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    [Required(ErrorMessage="UserId is required.")]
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

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
}
