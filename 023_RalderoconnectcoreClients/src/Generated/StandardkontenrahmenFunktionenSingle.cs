using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for StandardkontenrahmenFunktionenSingle in the schema.
/// </summary>
public partial class StandardkontenrahmenFunktionenSingle : DataServiceQuerySingle<StandardkontenrahmenFunktionen>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private StandardkontenrahmenSingle _Kontenrahmen;

    public StandardkontenrahmenFunktionenSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public StandardkontenrahmenFunktionenSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public StandardkontenrahmenFunktionenSingle(DataServiceQuerySingle<StandardkontenrahmenFunktionen> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual StandardkontenrahmenSingle Kontenrahmen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Kontenrahmen == null))
            {
                this._Kontenrahmen = new StandardkontenrahmenSingle(Context, GetPath("Kontenrahmen"));
            }
            return this._Kontenrahmen;
        }
    }
}
