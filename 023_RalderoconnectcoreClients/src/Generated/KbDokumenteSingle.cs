using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for KbDokumenteSingle in the schema.
/// </summary>
public partial class KbDokumenteSingle : DataServiceQuerySingle<KbDokumente>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<KbDokumenteArtikel> _Artikel;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<KbDokumenteHistorie> _Historie;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<KbDokumenteVorgänge> _Vorgänge;

    public KbDokumenteSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public KbDokumenteSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public KbDokumenteSingle(DataServiceQuerySingle<KbDokumente> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<KbDokumenteArtikel> Artikel
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Artikel == null))
            {
                this._Artikel = Context.CreateQuery<KbDokumenteArtikel>(GetPath("Artikel"));
            }
            return this._Artikel;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<KbDokumenteHistorie> Historie
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Historie == null))
            {
                this._Historie = Context.CreateQuery<KbDokumenteHistorie>(GetPath("Historie"));
            }
            return this._Historie;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<KbDokumenteVorgänge> Vorgänge
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Vorgänge == null))
            {
                this._Vorgänge = Context.CreateQuery<KbDokumenteVorgänge>(GetPath("Vorgänge"));
            }
            return this._Vorgänge;
        }
    }
}
