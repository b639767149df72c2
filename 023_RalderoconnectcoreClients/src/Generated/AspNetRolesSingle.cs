using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for AspNetRolesSingle in the schema.
/// </summary>
public partial class AspNetRolesSingle : DataServiceQuerySingle<AspNetRoles>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AspNetUserRoles> _AspNetUserRoles;

    public AspNetRolesSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public AspNetRolesSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public AspNetRolesSingle(DataServiceQuerySingle<AspNetRoles> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<AspNetUserRoles> AspNetUserRoles
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._AspNetUserRoles == null))
            {
                this._AspNetUserRoles = Context.CreateQuery<AspNetUserRoles>(GetPath("AspNetUserRoles"));
            }
            return this._AspNetUserRoles;
        }
    }
}
