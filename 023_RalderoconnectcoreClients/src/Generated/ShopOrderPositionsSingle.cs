using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for ShopOrderPositionsSingle in the schema.
/// </summary>
public partial class ShopOrderPositionsSingle : DataServiceQuerySingle<ShopOrderPositions>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private ShopOrdersSingle _ShopOrders;

    public ShopOrderPositionsSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public ShopOrderPositionsSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public ShopOrderPositionsSingle(DataServiceQuerySingle<ShopOrderPositions> query)
        : base(query)
    {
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
