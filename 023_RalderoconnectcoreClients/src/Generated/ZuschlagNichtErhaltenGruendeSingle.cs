using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for ZuschlagNichtErhaltenGruendeSingle in the schema.
/// </summary>
public partial class ZuschlagNichtErhaltenGruendeSingle : DataServiceQuerySingle<ZuschlagNichtErhaltenGruende>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Angebote> _Angebote;

    public ZuschlagNichtErhaltenGruendeSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public ZuschlagNichtErhaltenGruendeSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public ZuschlagNichtErhaltenGruendeSingle(DataServiceQuerySingle<ZuschlagNichtErhaltenGruende> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Angebote> Angebote
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Angebote == null))
            {
                this._Angebote = Context.CreateQuery<Angebote>(GetPath("Angebote"));
            }
            return this._Angebote;
        }
    }
}
