using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for BuchungExportBuchungenSingle in the schema.
/// </summary>
public partial class BuchungExportBuchungenSingle : DataServiceQuerySingle<BuchungExportBuchungen>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private BuchungExportStapelSingle _Stapel;

    public BuchungExportBuchungenSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public BuchungExportBuchungenSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public BuchungExportBuchungenSingle(DataServiceQuerySingle<BuchungExportBuchungen> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual BuchungExportStapelSingle Stapel
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Stapel == null))
            {
                this._Stapel = new BuchungExportStapelSingle(Context, GetPath("Stapel"));
            }
            return this._Stapel;
        }
    }
}
