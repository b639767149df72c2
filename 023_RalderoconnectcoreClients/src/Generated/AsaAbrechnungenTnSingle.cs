using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for AsaAbrechnungenTnSingle in the schema.
/// </summary>
public partial class AsaAbrechnungenTnSingle : DataServiceQuerySingle<AsaAbrechnungenTn>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private AsaAbrechnungenSingle _Abrechnung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private EreignisseSingle _AntwortEreignis;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private EreignisseSingle _AufforderungEreignis;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private TeilnahmeverlaufSingle _Teilnahme;

    public AsaAbrechnungenTnSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public AsaAbrechnungenTnSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public AsaAbrechnungenTnSingle(DataServiceQuerySingle<AsaAbrechnungenTn> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual AsaAbrechnungenSingle Abrechnung
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Abrechnung == null))
            {
                this._Abrechnung = new AsaAbrechnungenSingle(Context, GetPath("Abrechnung"));
            }
            return this._Abrechnung;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual EreignisseSingle AntwortEreignis
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._AntwortEreignis == null))
            {
                this._AntwortEreignis = new EreignisseSingle(Context, GetPath("AntwortEreignis"));
            }
            return this._AntwortEreignis;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual EreignisseSingle AufforderungEreignis
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._AufforderungEreignis == null))
            {
                this._AufforderungEreignis = new EreignisseSingle(Context, GetPath("AufforderungEreignis"));
            }
            return this._AufforderungEreignis;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual TeilnahmeverlaufSingle Teilnahme
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Teilnahme == null))
            {
                this._Teilnahme = new TeilnahmeverlaufSingle(Context, GetPath("Teilnahme"));
            }
            return this._Teilnahme;
        }
    }
}
