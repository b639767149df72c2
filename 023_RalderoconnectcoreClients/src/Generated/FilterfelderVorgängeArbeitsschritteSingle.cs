using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for FilterfelderVorgängeArbeitsschritteSingle in the schema.
/// </summary>
public partial class FilterfelderVorgängeArbeitsschritteSingle : DataServiceQuerySingle<FilterfelderVorgängeArbeitsschritte>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private VorgängeArbeitsschritteSingle _Arbeitsschritt;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private FilterfelderSingle _Filterfeld;

    public FilterfelderVorgängeArbeitsschritteSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public FilterfelderVorgängeArbeitsschritteSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public FilterfelderVorgängeArbeitsschritteSingle(DataServiceQuerySingle<FilterfelderVorgängeArbeitsschritte> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual VorgängeArbeitsschritteSingle Arbeitsschritt
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Arbeitsschritt == null))
            {
                this._Arbeitsschritt = new VorgängeArbeitsschritteSingle(Context, GetPath("Arbeitsschritt"));
            }
            return this._Arbeitsschritt;
        }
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
}
