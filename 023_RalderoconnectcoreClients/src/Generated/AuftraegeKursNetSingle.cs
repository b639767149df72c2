using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for AuftraegeKursNetSingle in the schema.
/// </summary>
public partial class AuftraegeKursNetSingle : DataServiceQuerySingle<AuftraegeKursNet>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private AuftraegeSingle _Auftrag;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AuftraegeKursNetVeranstaltungen> _Veranstaltungen;

    public AuftraegeKursNetSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public AuftraegeKursNetSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public AuftraegeKursNetSingle(DataServiceQuerySingle<AuftraegeKursNet> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual AuftraegeSingle Auftrag
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Auftrag == null))
            {
                this._Auftrag = new AuftraegeSingle(Context, GetPath("Auftrag"));
            }
            return this._Auftrag;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<AuftraegeKursNetVeranstaltungen> Veranstaltungen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Veranstaltungen == null))
            {
                this._Veranstaltungen = Context.CreateQuery<AuftraegeKursNetVeranstaltungen>(GetPath("Veranstaltungen"));
            }
            return this._Veranstaltungen;
        }
    }
}
