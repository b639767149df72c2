using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for ZustaendigkeitenBaseSingle in the schema.
/// </summary>
public partial class ZustaendigkeitenBaseSingle : DataServiceQuerySingle<ZustaendigkeitenBase>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private TeilnehmerfilterSingle _Gruppe;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private AuftraegeKursNetVeranstaltungenSingle _AuftragKursNetVeranstaltung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private InstitutionenSingle _Institution;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private KontakteSingle _Kontakt;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private MitarbeiterSingle _Mitarbeiter;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private ZustaendigkeitenSingle _Zustaendigkeit;

    public ZustaendigkeitenBaseSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public ZustaendigkeitenBaseSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public ZustaendigkeitenBaseSingle(DataServiceQuerySingle<ZustaendigkeitenBase> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual TeilnehmerfilterSingle Gruppe
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Gruppe == null))
            {
                this._Gruppe = new TeilnehmerfilterSingle(Context, GetPath("Gruppe"));
            }
            return this._Gruppe;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual AuftraegeKursNetVeranstaltungenSingle AuftragKursNetVeranstaltung
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._AuftragKursNetVeranstaltung == null))
            {
                this._AuftragKursNetVeranstaltung = new AuftraegeKursNetVeranstaltungenSingle(Context, GetPath("AuftragKursNetVeranstaltung"));
            }
            return this._AuftragKursNetVeranstaltung;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual InstitutionenSingle Institution
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Institution == null))
            {
                this._Institution = new InstitutionenSingle(Context, GetPath("Institution"));
            }
            return this._Institution;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual KontakteSingle Kontakt
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Kontakt == null))
            {
                this._Kontakt = new KontakteSingle(Context, GetPath("Kontakt"));
            }
            return this._Kontakt;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual MitarbeiterSingle Mitarbeiter
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Mitarbeiter == null))
            {
                this._Mitarbeiter = new MitarbeiterSingle(Context, GetPath("Mitarbeiter"));
            }
            return this._Mitarbeiter;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual ZustaendigkeitenSingle Zustaendigkeit
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Zustaendigkeit == null))
            {
                this._Zustaendigkeit = new ZustaendigkeitenSingle(Context, GetPath("Zustaendigkeit"));
            }
            return this._Zustaendigkeit;
        }
    }
}
