using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for SummenSaldenKonfigSingle in the schema.
/// </summary>
public partial class SummenSaldenKonfigSingle : DataServiceQuerySingle<SummenSaldenKonfig>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private WirtschaftsjahreSingle _Wirtschaftsjahr;

    public SummenSaldenKonfigSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public SummenSaldenKonfigSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public SummenSaldenKonfigSingle(DataServiceQuerySingle<SummenSaldenKonfig> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual WirtschaftsjahreSingle Wirtschaftsjahr
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Wirtschaftsjahr == null))
            {
                this._Wirtschaftsjahr = new WirtschaftsjahreSingle(Context, GetPath("Wirtschaftsjahr"));
            }
            return this._Wirtschaftsjahr;
        }
    }
}
