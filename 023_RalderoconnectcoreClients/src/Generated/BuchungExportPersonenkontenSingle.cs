using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for BuchungExportPersonenkontenSingle in the schema.
/// </summary>
public partial class BuchungExportPersonenkontenSingle : DataServiceQuerySingle<BuchungExportPersonenkonten>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private BuchungExportStapelSingle _Stapel;

    public BuchungExportPersonenkontenSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public BuchungExportPersonenkontenSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public BuchungExportPersonenkontenSingle(DataServiceQuerySingle<BuchungExportPersonenkonten> query)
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
