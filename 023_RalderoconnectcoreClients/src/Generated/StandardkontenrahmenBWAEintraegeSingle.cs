using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for StandardkontenrahmenBWAEintraegeSingle in the schema.
/// </summary>
public partial class StandardkontenrahmenBWAEintraegeSingle : DataServiceQuerySingle<StandardkontenrahmenBWAEintraege>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private StandardkontenrahmenBWASingle _BWA;

    public StandardkontenrahmenBWAEintraegeSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public StandardkontenrahmenBWAEintraegeSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public StandardkontenrahmenBWAEintraegeSingle(DataServiceQuerySingle<StandardkontenrahmenBWAEintraege> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual StandardkontenrahmenBWASingle BWA
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._BWA == null))
            {
                this._BWA = new StandardkontenrahmenBWASingle(Context, GetPath("BWA"));
            }
            return this._BWA;
        }
    }
}
