using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for GeldtransferlistenWerteSingle in the schema.
/// </summary>
public partial class GeldtransferlistenWerteSingle : DataServiceQuerySingle<GeldtransferlistenWerte>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private GeldtransferlistenBuchungenSingle _Buchung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private GeldtransferlistenFelderSingle _Feld;

    public GeldtransferlistenWerteSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public GeldtransferlistenWerteSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public GeldtransferlistenWerteSingle(DataServiceQuerySingle<GeldtransferlistenWerte> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual GeldtransferlistenBuchungenSingle Buchung
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Buchung == null))
            {
                this._Buchung = new GeldtransferlistenBuchungenSingle(Context, GetPath("Buchung"));
            }
            return this._Buchung;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual GeldtransferlistenFelderSingle Feld
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Feld == null))
            {
                this._Feld = new GeldtransferlistenFelderSingle(Context, GetPath("Feld"));
            }
            return this._Feld;
        }
    }
}
