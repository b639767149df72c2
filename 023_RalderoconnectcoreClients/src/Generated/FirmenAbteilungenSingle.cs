using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for FirmenAbteilungenSingle in the schema.
/// </summary>
public partial class FirmenAbteilungenSingle : DataServiceQuerySingle<FirmenAbteilungen>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private FirmenBaseSingle _Firma;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<PersonenBase> _UntergeordnetePersonen;

    public FirmenAbteilungenSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public FirmenAbteilungenSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public FirmenAbteilungenSingle(DataServiceQuerySingle<FirmenAbteilungen> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual FirmenBaseSingle Firma
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Firma == null))
            {
                this._Firma = new FirmenBaseSingle(Context, GetPath("Firma"));
            }
            return this._Firma;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<PersonenBase> UntergeordnetePersonen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._UntergeordnetePersonen == null))
            {
                this._UntergeordnetePersonen = Context.CreateQuery<PersonenBase>(GetPath("UntergeordnetePersonen"));
            }
            return this._UntergeordnetePersonen;
        }
    }
}
