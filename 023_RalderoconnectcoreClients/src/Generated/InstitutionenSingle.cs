using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for InstitutionenSingle in the schema.
/// </summary>
public partial class InstitutionenSingle : DataServiceQuerySingle<Institutionen>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<InstitutionenAnsprechpartner> _Ansprechpartner;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private InstitutionsartenSingle _Insitutionsart;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<ZustaendigkeitenBase> _TeilnehmerZustaendigkeiten;

    public InstitutionenSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public InstitutionenSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public InstitutionenSingle(DataServiceQuerySingle<Institutionen> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<InstitutionenAnsprechpartner> Ansprechpartner
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Ansprechpartner == null))
            {
                this._Ansprechpartner = Context.CreateQuery<InstitutionenAnsprechpartner>(GetPath("Ansprechpartner"));
            }
            return this._Ansprechpartner;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual InstitutionsartenSingle Insitutionsart
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Insitutionsart == null))
            {
                this._Insitutionsart = new InstitutionsartenSingle(Context, GetPath("Insitutionsart"));
            }
            return this._Insitutionsart;
        }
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
}
