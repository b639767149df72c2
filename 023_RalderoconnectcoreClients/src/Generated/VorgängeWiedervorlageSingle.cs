using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for VorgängeWiedervorlageSingle in the schema.
/// </summary>
public partial class VorgängeWiedervorlageSingle : DataServiceQuerySingle<VorgängeWiedervorlage>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private MitarbeiterSingle _Mitarbeiter;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private VorgängeSingle _Vorgang;

    public VorgängeWiedervorlageSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public VorgängeWiedervorlageSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public VorgängeWiedervorlageSingle(DataServiceQuerySingle<VorgängeWiedervorlage> query)
        : base(query)
    {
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
    public virtual VorgängeSingle Vorgang
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Vorgang == null))
            {
                this._Vorgang = new VorgängeSingle(Context, GetPath("Vorgang"));
            }
            return this._Vorgang;
        }
    }
}
