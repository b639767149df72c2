using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for ZustaendigkeitenSingle in the schema.
/// </summary>
public partial class ZustaendigkeitenSingle : DataServiceQuerySingle<Zustaendigkeiten>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<ZustaendigkeitenBase> _TeilnehmerZustaendigkeiten;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private KontaktefilterSingle _Kontaktkategorie;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private MandantenSingle _Mandant;

    public ZustaendigkeitenSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public ZustaendigkeitenSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public ZustaendigkeitenSingle(DataServiceQuerySingle<Zustaendigkeiten> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<ZustaendigkeitenBase> TeilnehmerZustaendigkeiten
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._TeilnehmerZustaendigkeiten == null))
            {
                this._TeilnehmerZustaendigkeiten = Context.CreateQuery<ZustaendigkeitenBase>(GetPath("TeilnehmerZustaendigkeiten"));
            }
            return this._TeilnehmerZustaendigkeiten;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual KontaktefilterSingle Kontaktkategorie
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Kontaktkategorie == null))
            {
                this._Kontaktkategorie = new KontaktefilterSingle(Context, GetPath("Kontaktkategorie"));
            }
            return this._Kontaktkategorie;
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
}
