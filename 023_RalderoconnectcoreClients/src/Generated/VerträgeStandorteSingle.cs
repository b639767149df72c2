using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for VerträgeStandorteSingle in the schema.
/// </summary>
public partial class VerträgeStandorteSingle : DataServiceQuerySingle<VerträgeStandorte>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private FirmenAdressenSingle _FirmenAdressen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private VerträgeSingle _Vertrag;

    public VerträgeStandorteSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public VerträgeStandorteSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public VerträgeStandorteSingle(DataServiceQuerySingle<VerträgeStandorte> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual FirmenAdressenSingle FirmenAdressen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._FirmenAdressen == null))
            {
                this._FirmenAdressen = new FirmenAdressenSingle(Context, GetPath("FirmenAdressen"));
            }
            return this._FirmenAdressen;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual VerträgeSingle Vertrag
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Vertrag == null))
            {
                this._Vertrag = new VerträgeSingle(Context, GetPath("Vertrag"));
            }
            return this._Vertrag;
        }
    }
}
