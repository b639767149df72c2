using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for AspNetUserRoles in the schema.
/// </summary>
[Key("RoleId", "UserId")]
public partial class AspNetUserRoles : BaseEntityType
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _RoleId;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _UserId;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private AspNetRoles _AspNetRoles;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private AspNetUsers _AspNetUsers;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    [Required(ErrorMessage="RoleId is required.")]
    public virtual string RoleId
    {
        get
        {
            return this._RoleId;
        }
        set
        {
            this._RoleId = value;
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
    public virtual AspNetRoles AspNetRoles
    {
        get
        {
            return this._AspNetRoles;
        }
        set
        {
            this._AspNetRoles = value;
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
