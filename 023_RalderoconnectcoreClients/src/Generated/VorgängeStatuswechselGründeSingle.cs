using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for VorgängeStatuswechselGründeSingle in the schema.
/// </summary>
public partial class VorgängeStatuswechselGründeSingle : DataServiceQuerySingle<VorgängeStatuswechselGründe>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Vorgänge> _Vorgänge;

    public VorgängeStatuswechselGründeSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public VorgängeStatuswechselGründeSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public VorgängeStatuswechselGründeSingle(DataServiceQuerySingle<VorgängeStatuswechselGründe> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Vorgänge> Vorgänge
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Vorgänge == null))
            {
                this._Vorgänge = Context.CreateQuery<Vorgänge>(GetPath("Vorgänge"));
            }
            return this._Vorgänge;
        }
    }
}
