using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for ShopOrdersSingle in the schema.
/// </summary>
public partial class ShopOrdersSingle : DataServiceQuerySingle<ShopOrders>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<ShopCarts> _ShopCarts;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<ShopOrderPositions> _ShopOrderPositions;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private MandantenSingle _Mandant;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<SozialanalyseprofileBereiche> _Bereiche;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<SozialanalyseTnProfile> _SozialanalyseTnProfile;

    public ShopOrdersSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public ShopOrdersSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public ShopOrdersSingle(DataServiceQuerySingle<ShopOrders> query)
        : base(query)
    {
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
    public virtual DataServiceQuery<ShopOrderPositions> ShopOrderPositions
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._ShopOrderPositions == null))
            {
                this._ShopOrderPositions = Context.CreateQuery<ShopOrderPositions>(GetPath("ShopOrderPositions"));
            }
            return this._ShopOrderPositions;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual MandantenSingle Mandant
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Mandant == null))
            {
                this._Mandant = new MandantenSingle(Context, GetPath("Mandant"));
            }
            return this._Mandant;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<SozialanalyseprofileBereiche> Bereiche
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Bereiche == null))
            {
                this._Bereiche = Context.CreateQuery<SozialanalyseprofileBereiche>(GetPath("Bereiche"));
            }
            return this._Bereiche;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<SozialanalyseTnProfile> SozialanalyseTnProfile
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._SozialanalyseTnProfile == null))
            {
                this._SozialanalyseTnProfile = Context.CreateQuery<SozialanalyseTnProfile>(GetPath("SozialanalyseTnProfile"));
            }
            return this._SozialanalyseTnProfile;
        }
    }
}
