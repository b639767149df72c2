using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for AspNetUserLoginsSingle in the schema.
/// </summary>
public partial class AspNetUserLoginsSingle : DataServiceQuerySingle<AspNetUserLogins>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private AspNetUsersSingle _AspNetUsers;

    public AspNetUserLoginsSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public AspNetUserLoginsSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public AspNetUserLoginsSingle(DataServiceQuerySingle<AspNetUserLogins> query)
        : base(query)
    {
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
