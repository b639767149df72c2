using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for BerufsdatenWerdegangSingle in the schema.
/// </summary>
public partial class BerufsdatenWerdegangSingle : DataServiceQuerySingle<BerufsdatenWerdegang>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private KontakteAnsprechpartnerSingle _AnsprechpartnerBetrieb;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private BerufsdatenSingle _Berufsdaten;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private KontakteSingle _Betrieb;

    public BerufsdatenWerdegangSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public BerufsdatenWerdegangSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public BerufsdatenWerdegangSingle(DataServiceQuerySingle<BerufsdatenWerdegang> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual KontakteAnsprechpartnerSingle AnsprechpartnerBetrieb
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._AnsprechpartnerBetrieb == null))
            {
                this._AnsprechpartnerBetrieb = new KontakteAnsprechpartnerSingle(Context, GetPath("AnsprechpartnerBetrieb"));
            }
            return this._AnsprechpartnerBetrieb;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual BerufsdatenSingle Berufsdaten
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Berufsdaten == null))
            {
                this._Berufsdaten = new BerufsdatenSingle(Context, GetPath("Berufsdaten"));
            }
            return this._Berufsdaten;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual KontakteSingle Betrieb
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Betrieb == null))
            {
                this._Betrieb = new KontakteSingle(Context, GetPath("Betrieb"));
            }
            return this._Betrieb;
        }
    }
}
