using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for ArbeitszeitenTageSingle in the schema.
/// </summary>
public partial class ArbeitszeitenTageSingle : DataServiceQuerySingle<ArbeitszeitenTage>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private ArbeitszeitenSingle _Arbeitszeit;

    public ArbeitszeitenTageSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public ArbeitszeitenTageSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public ArbeitszeitenTageSingle(DataServiceQuerySingle<ArbeitszeitenTage> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual ArbeitszeitenSingle Arbeitszeit
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Arbeitszeit == null))
            {
                this._Arbeitszeit = new ArbeitszeitenSingle(Context, GetPath("Arbeitszeit"));
            }
            return this._Arbeitszeit;
        }
    }
}
