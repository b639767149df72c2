using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for GeldtransferlistenSpalteneinstellungenSingle in the schema.
/// </summary>
public partial class GeldtransferlistenSpalteneinstellungenSingle : DataServiceQuerySingle<GeldtransferlistenSpalteneinstellungen>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private GeldtransferlistenSingle _Geldtransferliste;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private GeldtransferlistenFelderSingle _Feld;

    public GeldtransferlistenSpalteneinstellungenSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public GeldtransferlistenSpalteneinstellungenSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public GeldtransferlistenSpalteneinstellungenSingle(DataServiceQuerySingle<GeldtransferlistenSpalteneinstellungen> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual GeldtransferlistenSingle Geldtransferliste
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Geldtransferliste == null))
            {
                this._Geldtransferliste = new GeldtransferlistenSingle(Context, GetPath("Geldtransferliste"));
            }
            return this._Geldtransferliste;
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
