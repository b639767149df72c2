using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for PriletraRechnungenTnSingle in the schema.
/// </summary>
public partial class PriletraRechnungenTnSingle : DataServiceQuerySingle<PriletraRechnungenTn>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private PriletraVerträgeDatenbankenSingle _Datenbank;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private RechnungspositionenSingle _Rechnungsposition;

    public PriletraRechnungenTnSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public PriletraRechnungenTnSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public PriletraRechnungenTnSingle(DataServiceQuerySingle<PriletraRechnungenTn> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual PriletraVerträgeDatenbankenSingle Datenbank
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Datenbank == null))
            {
                this._Datenbank = new PriletraVerträgeDatenbankenSingle(Context, GetPath("Datenbank"));
            }
            return this._Datenbank;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual RechnungspositionenSingle Rechnungsposition
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Rechnungsposition == null))
            {
                this._Rechnungsposition = new RechnungspositionenSingle(Context, GetPath("Rechnungsposition"));
            }
            return this._Rechnungsposition;
        }
    }
}
