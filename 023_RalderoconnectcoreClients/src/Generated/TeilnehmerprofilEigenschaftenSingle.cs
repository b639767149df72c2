using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for TeilnehmerprofilEigenschaftenSingle in the schema.
/// </summary>
public partial class TeilnehmerprofilEigenschaftenSingle : DataServiceQuerySingle<TeilnehmerprofilEigenschaften>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private TeilnehmerprofilSingle _Teilnehmerprofil;

    public TeilnehmerprofilEigenschaftenSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public TeilnehmerprofilEigenschaftenSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public TeilnehmerprofilEigenschaftenSingle(DataServiceQuerySingle<TeilnehmerprofilEigenschaften> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual TeilnehmerprofilSingle Teilnehmerprofil
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Teilnehmerprofil == null))
            {
                this._Teilnehmerprofil = new TeilnehmerprofilSingle(Context, GetPath("Teilnehmerprofil"));
            }
            return this._Teilnehmerprofil;
        }
    }
}
