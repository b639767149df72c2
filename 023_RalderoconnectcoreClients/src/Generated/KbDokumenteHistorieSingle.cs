using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for KbDokumenteHistorieSingle in the schema.
/// </summary>
public partial class KbDokumenteHistorieSingle : DataServiceQuerySingle<KbDokumenteHistorie>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private KbDokumenteSingle _KbDokument;

    public KbDokumenteHistorieSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public KbDokumenteHistorieSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public KbDokumenteHistorieSingle(DataServiceQuerySingle<KbDokumenteHistorie> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual KbDokumenteSingle KbDokument
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._KbDokument == null))
            {
                this._KbDokument = new KbDokumenteSingle(Context, GetPath("KbDokument"));
            }
            return this._KbDokument;
        }
    }
}
