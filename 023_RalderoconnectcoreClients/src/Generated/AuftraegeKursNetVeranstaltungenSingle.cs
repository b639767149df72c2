using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for AuftraegeKursNetVeranstaltungenSingle in the schema.
/// </summary>
public partial class AuftraegeKursNetVeranstaltungenSingle : DataServiceQuerySingle<AuftraegeKursNetVeranstaltungen>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private AdressenBaseSingle _Veranstaltungsort;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private AuftraegeKursNetSingle _AuftragKursNet;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<ZustaendigkeitenBase> _Ansprechpartner;

    public AuftraegeKursNetVeranstaltungenSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public AuftraegeKursNetVeranstaltungenSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public AuftraegeKursNetVeranstaltungenSingle(DataServiceQuerySingle<AuftraegeKursNetVeranstaltungen> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual AdressenBaseSingle Veranstaltungsort
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Veranstaltungsort == null))
            {
                this._Veranstaltungsort = new AdressenBaseSingle(Context, GetPath("Veranstaltungsort"));
            }
            return this._Veranstaltungsort;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual AuftraegeKursNetSingle AuftragKursNet
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._AuftragKursNet == null))
            {
                this._AuftragKursNet = new AuftraegeKursNetSingle(Context, GetPath("AuftragKursNet"));
            }
            return this._AuftragKursNet;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<ZustaendigkeitenBase> Ansprechpartner
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Ansprechpartner == null))
            {
                this._Ansprechpartner = Context.CreateQuery<ZustaendigkeitenBase>(GetPath("Ansprechpartner"));
            }
            return this._Ansprechpartner;
        }
    }
}
