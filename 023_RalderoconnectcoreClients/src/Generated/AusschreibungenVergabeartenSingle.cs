using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for AusschreibungenVergabeartenSingle in the schema.
/// </summary>
public partial class AusschreibungenVergabeartenSingle : DataServiceQuerySingle<AusschreibungenVergabearten>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private AusschreibungenSingle _Ausschreibungen;

    public AusschreibungenVergabeartenSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public AusschreibungenVergabeartenSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public AusschreibungenVergabeartenSingle(DataServiceQuerySingle<AusschreibungenVergabearten> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual AusschreibungenSingle Ausschreibungen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Ausschreibungen == null))
            {
                this._Ausschreibungen = new AusschreibungenSingle(Context, GetPath("Ausschreibungen"));
            }
            return this._Ausschreibungen;
        }
    }
}
