using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for ShopCartsSingle in the schema.
/// </summary>
public partial class ShopCartsSingle : DataServiceQuerySingle<ShopCarts>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private AspNetUsersSingle _AspNetUsers;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<ShopCartContent> _ShopCartContent;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private ShopOrdersSingle _ShopOrders;

    public ShopCartsSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public ShopCartsSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public ShopCartsSingle(DataServiceQuerySingle<ShopCarts> query)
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

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<ShopCartContent> ShopCartContent
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._ShopCartContent == null))
            {
                this._ShopCartContent = Context.CreateQuery<ShopCartContent>(GetPath("ShopCartContent"));
            }
            return this._ShopCartContent;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual ShopOrdersSingle ShopOrders
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._ShopOrders == null))
            {
                this._ShopOrders = new ShopOrdersSingle(Context, GetPath("ShopOrders"));
            }
            return this._ShopOrders;
        }
    }
}
