using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for RegisteredCodesSingle in the schema.
/// </summary>
public partial class RegisteredCodesSingle : DataServiceQuerySingle<RegisteredCodes>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private FirmenBaseSingle _FirmenBase;

    public RegisteredCodesSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public RegisteredCodesSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public RegisteredCodesSingle(DataServiceQuerySingle<RegisteredCodes> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual FirmenBaseSingle FirmenBase
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._FirmenBase == null))
            {
                this._FirmenBase = new FirmenBaseSingle(Context, GetPath("FirmenBase"));
            }
            return this._FirmenBase;
        }
    }
}
