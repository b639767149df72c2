using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for AspNetUsersSingle in the schema.
/// </summary>
public partial class AspNetUsersSingle : DataServiceQuerySingle<AspNetUsers>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AspNetUserClaims> _AspNetUserClaims;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AspNetUserLogins> _AspNetUserLogins;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AspNetUserRoles> _AspNetUserRoles;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<LostFoundObjects> _LostFoundObjects;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<ShopCarts> _ShopCarts;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<UserCodes> _UserCodes;

    public AspNetUsersSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public AspNetUsersSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public AspNetUsersSingle(DataServiceQuerySingle<AspNetUsers> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<AspNetUserClaims> AspNetUserClaims
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._AspNetUserClaims == null))
            {
                this._AspNetUserClaims = Context.CreateQuery<AspNetUserClaims>(GetPath("AspNetUserClaims"));
            }
            return this._AspNetUserClaims;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<AspNetUserLogins> AspNetUserLogins
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._AspNetUserLogins == null))
            {
                this._AspNetUserLogins = Context.CreateQuery<AspNetUserLogins>(GetPath("AspNetUserLogins"));
            }
            return this._AspNetUserLogins;
        }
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

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<LostFoundObjects> LostFoundObjects
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._LostFoundObjects == null))
            {
                this._LostFoundObjects = Context.CreateQuery<LostFoundObjects>(GetPath("LostFoundObjects"));
            }
            return this._LostFoundObjects;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<ShopCarts> ShopCarts
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._ShopCarts == null))
            {
                this._ShopCarts = Context.CreateQuery<ShopCarts>(GetPath("ShopCarts"));
            }
            return this._ShopCarts;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<UserCodes> UserCodes
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._UserCodes == null))
            {
                this._UserCodes = Context.CreateQuery<UserCodes>(GetPath("UserCodes"));
            }
            return this._UserCodes;
        }
    }
}
