using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for AuftraegeInGeDatenUnterrichtszeitenSingle in the schema.
/// </summary>
public partial class AuftraegeInGeDatenUnterrichtszeitenSingle : DataServiceQuerySingle<AuftraegeInGeDatenUnterrichtszeiten>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private AuftraegeInGeDatenSingle _InGeDaten;

    public AuftraegeInGeDatenUnterrichtszeitenSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public AuftraegeInGeDatenUnterrichtszeitenSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public AuftraegeInGeDatenUnterrichtszeitenSingle(DataServiceQuerySingle<AuftraegeInGeDatenUnterrichtszeiten> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual AuftraegeInGeDatenSingle InGeDaten
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._InGeDaten == null))
            {
                this._InGeDaten = new AuftraegeInGeDatenSingle(Context, GetPath("InGeDaten"));
            }
            return this._InGeDaten;
        }
    }
}
