using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for AspNetUserRolesSingle in the schema.
/// </summary>
public partial class AspNetUserRolesSingle : DataServiceQuerySingle<AspNetUserRoles>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private AspNetRolesSingle _AspNetRoles;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private AspNetUsersSingle _AspNetUsers;

    public AspNetUserRolesSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public AspNetUserRolesSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public AspNetUserRolesSingle(DataServiceQuerySingle<AspNetUserRoles> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual AspNetRolesSingle AspNetRoles
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._AspNetRoles == null))
            {
                this._AspNetRoles = new AspNetRolesSingle(Context, GetPath("AspNetRoles"));
            }
            return this._AspNetRoles;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual AspNetUsersSingle AspNetUsers
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._AspNetUsers == null))
            {
                this._AspNetUsers = new AspNetUsersSingle(Context, GetPath("AspNetUsers"));
            }
            return this._AspNetUsers;
        }
    }
}
