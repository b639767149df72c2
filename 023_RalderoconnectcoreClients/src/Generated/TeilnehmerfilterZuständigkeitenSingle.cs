using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for TeilnehmerfilterZuständigkeitenSingle in the schema.
/// </summary>
public partial class TeilnehmerfilterZuständigkeitenSingle : DataServiceQuerySingle<TeilnehmerfilterZuständigkeiten>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private TeilnehmerfilterSingle _Teilnehmerfilter;

    public TeilnehmerfilterZuständigkeitenSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public TeilnehmerfilterZuständigkeitenSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public TeilnehmerfilterZuständigkeitenSingle(DataServiceQuerySingle<TeilnehmerfilterZuständigkeiten> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual TeilnehmerfilterSingle Teilnehmerfilter
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Teilnehmerfilter == null))
            {
                this._Teilnehmerfilter = new TeilnehmerfilterSingle(Context, GetPath("Teilnehmerfilter"));
            }
            return this._Teilnehmerfilter;
        }
    }
}
