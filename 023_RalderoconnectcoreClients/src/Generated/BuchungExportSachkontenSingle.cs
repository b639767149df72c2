using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for BuchungExportSachkontenSingle in the schema.
/// </summary>
public partial class BuchungExportSachkontenSingle : DataServiceQuerySingle<BuchungExportSachkonten>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private BuchungExportStapelSingle _Stapel;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private MandantenSingle _Mandant;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<BuchungExportBuchungen> _Buchungen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<BuchungExportPersonenkonten> _Personenkonten;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<BuchungExportSachkonten> _Sachkonten;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private AuftraegeSingle _Auftrag;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<BuchungslistenFestschreibungen> _Festschreibungen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<BuchungslistenLeistungsarten> _Leistungsarten;

    public BuchungExportSachkontenSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public BuchungExportSachkontenSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public BuchungExportSachkontenSingle(DataServiceQuerySingle<BuchungExportSachkonten> query)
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

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual MandantenSingle Mandant
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Mandant == null))
            {
                this._Mandant = new MandantenSingle(Context, GetPath("Mandant"));
            }
            return this._Mandant;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<BuchungExportBuchungen> Buchungen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Buchungen == null))
            {
                this._Buchungen = Context.CreateQuery<BuchungExportBuchungen>(GetPath("Buchungen"));
            }
            return this._Buchungen;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<BuchungExportPersonenkonten> Personenkonten
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Personenkonten == null))
            {
                this._Personenkonten = Context.CreateQuery<BuchungExportPersonenkonten>(GetPath("Personenkonten"));
            }
            return this._Personenkonten;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<BuchungExportSachkonten> Sachkonten
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Sachkonten == null))
            {
                this._Sachkonten = Context.CreateQuery<BuchungExportSachkonten>(GetPath("Sachkonten"));
            }
            return this._Sachkonten;
        }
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
    public virtual DataServiceQuery<BuchungslistenFestschreibungen> Festschreibungen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Festschreibungen == null))
            {
                this._Festschreibungen = Context.CreateQuery<BuchungslistenFestschreibungen>(GetPath("Festschreibungen"));
            }
            return this._Festschreibungen;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<BuchungslistenLeistungsarten> Leistungsarten
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Leistungsarten == null))
            {
                this._Leistungsarten = Context.CreateQuery<BuchungslistenLeistungsarten>(GetPath("Leistungsarten"));
            }
            return this._Leistungsarten;
        }
    }
}
