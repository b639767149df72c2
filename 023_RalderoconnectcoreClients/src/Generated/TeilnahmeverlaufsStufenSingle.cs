using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for TeilnahmeverlaufsStufenSingle in the schema.
/// </summary>
public partial class TeilnahmeverlaufsStufenSingle : DataServiceQuerySingle<TeilnahmeverlaufsStufen>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private AuftraegeStufenSingle _Auftragsstufe;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private FirmenAdressenSingle _Standort;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private TeilnahmeverlaufSingle _Registrierung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Massnahmeergebnisse> _Massnahmeergebnisse;

    public TeilnahmeverlaufsStufenSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public TeilnahmeverlaufsStufenSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public TeilnahmeverlaufsStufenSingle(DataServiceQuerySingle<TeilnahmeverlaufsStufen> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual AuftraegeStufenSingle Auftragsstufe
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Auftragsstufe == null))
            {
                this._Auftragsstufe = new AuftraegeStufenSingle(Context, GetPath("Auftragsstufe"));
            }
            return this._Auftragsstufe;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual FirmenAdressenSingle Standort
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Standort == null))
            {
                this._Standort = new FirmenAdressenSingle(Context, GetPath("Standort"));
            }
            return this._Standort;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual TeilnahmeverlaufSingle Registrierung
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Registrierung == null))
            {
                this._Registrierung = new TeilnahmeverlaufSingle(Context, GetPath("Registrierung"));
            }
            return this._Registrierung;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Massnahmeergebnisse> Massnahmeergebnisse
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Massnahmeergebnisse == null))
            {
                this._Massnahmeergebnisse = Context.CreateQuery<Massnahmeergebnisse>(GetPath("Massnahmeergebnisse"));
            }
            return this._Massnahmeergebnisse;
        }
    }
}
