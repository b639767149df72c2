using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for FilterfelderVorgängeSingle in the schema.
/// </summary>
public partial class FilterfelderVorgängeSingle : DataServiceQuerySingle<FilterfelderVorgänge>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private FilterfelderSingle _Filterfeld;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private VorgängeSingle _Vorgang;

    public FilterfelderVorgängeSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public FilterfelderVorgängeSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public FilterfelderVorgängeSingle(DataServiceQuerySingle<FilterfelderVorgänge> query)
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
    public virtual VorgängeSingle Vorgang
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Vorgang == null))
            {
                this._Vorgang = new VorgängeSingle(Context, GetPath("Vorgang"));
            }
            return this._Vorgang;
        }
    }
}
