using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for FilterfelderVerträgeSingle in the schema.
/// </summary>
public partial class FilterfelderVerträgeSingle : DataServiceQuerySingle<FilterfelderVerträge>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private FilterfelderSingle _Filterfeld;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private VerträgeSingle _Vertrag;

    public FilterfelderVerträgeSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public FilterfelderVerträgeSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public FilterfelderVerträgeSingle(DataServiceQuerySingle<FilterfelderVerträge> query)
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
    public virtual VerträgeSingle Vertrag
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Vertrag == null))
            {
                this._Vertrag = new VerträgeSingle(Context, GetPath("Vertrag"));
            }
            return this._Vertrag;
        }
    }
}
