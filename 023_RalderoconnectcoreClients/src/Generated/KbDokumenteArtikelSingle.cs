using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for KbDokumenteArtikelSingle in the schema.
/// </summary>
public partial class KbDokumenteArtikelSingle : DataServiceQuerySingle<KbDokumenteArtikel>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private KbDokumenteSingle _KbDokument;

    public KbDokumenteArtikelSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public KbDokumenteArtikelSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public KbDokumenteArtikelSingle(DataServiceQuerySingle<KbDokumenteArtikel> query)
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
