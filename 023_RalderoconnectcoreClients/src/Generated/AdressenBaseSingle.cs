using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for AdressenBaseSingle in the schema.
/// </summary>
public partial class AdressenBaseSingle : DataServiceQuerySingle<AdressenBase>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private BundeslaenderSingle _Bundesland;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private LaenderSingle _Land;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<FilterfelderAdressen> _FilterfelderAdressen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AdressenTelefonIndex> _TelefonIndex;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AuftraegeKursNetVeranstaltungen> _AuftragKursNetVeranstaltung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Referenznummern> _Referenznummern;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Reiseziele> _ReisezieleStart;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Reiseziele> _ReisezieleZiel;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<FahrkostenlistenTnPositionen> _FahrkostenPositionenStart;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<FahrkostenlistenTnPositionen> _FahrkostenPositionenZiel;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Rechnungen> _RechnungenAdr;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Unterrichtsplanung> _Unterrichtsplanung;

    public AdressenBaseSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public AdressenBaseSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public AdressenBaseSingle(DataServiceQuerySingle<AdressenBase> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual BundeslaenderSingle Bundesland
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Bundesland == null))
            {
                this._Bundesland = new BundeslaenderSingle(Context, GetPath("Bundesland"));
            }
            return this._Bundesland;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual LaenderSingle Land
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Land == null))
            {
                this._Land = new LaenderSingle(Context, GetPath("Land"));
            }
            return this._Land;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<FilterfelderAdressen> FilterfelderAdressen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._FilterfelderAdressen == null))
            {
                this._FilterfelderAdressen = Context.CreateQuery<FilterfelderAdressen>(GetPath("FilterfelderAdressen"));
            }
            return this._FilterfelderAdressen;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<AdressenTelefonIndex> TelefonIndex
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._TelefonIndex == null))
            {
                this._TelefonIndex = Context.CreateQuery<AdressenTelefonIndex>(GetPath("TelefonIndex"));
            }
            return this._TelefonIndex;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<AuftraegeKursNetVeranstaltungen> AuftragKursNetVeranstaltung
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._AuftragKursNetVeranstaltung == null))
            {
                this._AuftragKursNetVeranstaltung = Context.CreateQuery<AuftraegeKursNetVeranstaltungen>(GetPath("AuftragKursNetVeranstaltung"));
            }
            return this._AuftragKursNetVeranstaltung;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Referenznummern> Referenznummern
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Referenznummern == null))
            {
                this._Referenznummern = Context.CreateQuery<Referenznummern>(GetPath("Referenznummern"));
            }
            return this._Referenznummern;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Reiseziele> ReisezieleStart
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._ReisezieleStart == null))
            {
                this._ReisezieleStart = Context.CreateQuery<Reiseziele>(GetPath("ReisezieleStart"));
            }
            return this._ReisezieleStart;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Reiseziele> ReisezieleZiel
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._ReisezieleZiel == null))
            {
                this._ReisezieleZiel = Context.CreateQuery<Reiseziele>(GetPath("ReisezieleZiel"));
            }
            return this._ReisezieleZiel;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<FahrkostenlistenTnPositionen> FahrkostenPositionenStart
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._FahrkostenPositionenStart == null))
            {
                this._FahrkostenPositionenStart = Context.CreateQuery<FahrkostenlistenTnPositionen>(GetPath("FahrkostenPositionenStart"));
            }
            return this._FahrkostenPositionenStart;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<FahrkostenlistenTnPositionen> FahrkostenPositionenZiel
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._FahrkostenPositionenZiel == null))
            {
                this._FahrkostenPositionenZiel = Context.CreateQuery<FahrkostenlistenTnPositionen>(GetPath("FahrkostenPositionenZiel"));
            }
            return this._FahrkostenPositionenZiel;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Rechnungen> RechnungenAdr
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._RechnungenAdr == null))
            {
                this._RechnungenAdr = Context.CreateQuery<Rechnungen>(GetPath("RechnungenAdr"));
            }
            return this._RechnungenAdr;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Unterrichtsplanung> Unterrichtsplanung
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Unterrichtsplanung == null))
            {
                this._Unterrichtsplanung = Context.CreateQuery<Unterrichtsplanung>(GetPath("Unterrichtsplanung"));
            }
            return this._Unterrichtsplanung;
        }
    }
}
