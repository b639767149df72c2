using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for EintraegeVerlaufsErfolgskontrolle in the schema.
/// </summary>
public partial class EintraegeVerlaufsErfolgskontrolle : EintraegeBase
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _Wertung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> Wertung
    {
        get
        {
            return this._Wertung;
        }
        set
        {
            this._Wertung = value;
        }
    }
}
