using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for FilterfelderUnterrichteSingle in the schema.
/// </summary>
public partial class FilterfelderUnterrichteSingle : DataServiceQuerySingle<FilterfelderUnterrichte>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private FilterfelderSingle _Filterfeld;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private UnterrichteSingle _Unterricht;

    public FilterfelderUnterrichteSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public FilterfelderUnterrichteSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public FilterfelderUnterrichteSingle(DataServiceQuerySingle<FilterfelderUnterrichte> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual FilterfelderSingle Filterfeld
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Filterfeld == null))
            {
                this._Filterfeld = new FilterfelderSingle(Context, GetPath("Filterfeld"));
            }
            return this._Filterfeld;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual UnterrichteSingle Unterricht
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Unterricht == null))
            {
                this._Unterricht = new UnterrichteSingle(Context, GetPath("Unterricht"));
            }
            return this._Unterricht;
        }
    }
}
