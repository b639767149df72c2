using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for StandardkontenrahmenKontenSingle in the schema.
/// </summary>
public partial class StandardkontenrahmenKontenSingle : DataServiceQuerySingle<StandardkontenrahmenKonten>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private StandardkontenrahmenSingle _Kontorahmen;

    public StandardkontenrahmenKontenSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public StandardkontenrahmenKontenSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public StandardkontenrahmenKontenSingle(DataServiceQuerySingle<StandardkontenrahmenKonten> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual StandardkontenrahmenSingle Kontorahmen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Kontorahmen == null))
            {
                this._Kontorahmen = new StandardkontenrahmenSingle(Context, GetPath("Kontorahmen"));
            }
            return this._Kontorahmen;
        }
    }
}
