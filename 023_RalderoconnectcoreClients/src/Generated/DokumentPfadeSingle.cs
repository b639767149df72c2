using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for DokumentPfadeSingle in the schema.
/// </summary>
public partial class DokumentPfadeSingle : DataServiceQuerySingle<DokumentPfade>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DokumentkategorienSingle _Dokumentkategorien;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Dokumente> _Dokumente;

    public DokumentPfadeSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public DokumentPfadeSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public DokumentPfadeSingle(DataServiceQuerySingle<DokumentPfade> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DokumentkategorienSingle Dokumentkategorien
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Dokumentkategorien == null))
            {
                this._Dokumentkategorien = new DokumentkategorienSingle(Context, GetPath("Dokumentkategorien"));
            }
            return this._Dokumentkategorien;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Dokumente> Dokumente
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Dokumente == null))
            {
                this._Dokumente = Context.CreateQuery<Dokumente>(GetPath("Dokumente"));
            }
            return this._Dokumente;
        }
    }
}
