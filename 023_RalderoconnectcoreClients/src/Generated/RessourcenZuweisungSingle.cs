using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for RessourcenZuweisungSingle in the schema.
/// </summary>
public partial class RessourcenZuweisungSingle : DataServiceQuerySingle<RessourcenZuweisung>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private RessourcenSingle _Ressource;

    public RessourcenZuweisungSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public RessourcenZuweisungSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public RessourcenZuweisungSingle(DataServiceQuerySingle<RessourcenZuweisung> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual RessourcenSingle Ressource
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Ressource == null))
            {
                this._Ressource = new RessourcenSingle(Context, GetPath("Ressource"));
            }
            return this._Ressource;
        }
    }
}
