using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for TeilnehmerprofilBerufsorteSingle in the schema.
/// </summary>
public partial class TeilnehmerprofilBerufsorteSingle : DataServiceQuerySingle<TeilnehmerprofilBerufsorte>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private TeilnehmerprofilSingle _Teilnehmerprofil;

    public TeilnehmerprofilBerufsorteSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public TeilnehmerprofilBerufsorteSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public TeilnehmerprofilBerufsorteSingle(DataServiceQuerySingle<TeilnehmerprofilBerufsorte> query)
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
