using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for ReisenSingle in the schema.
/// </summary>
public partial class ReisenSingle : DataServiceQuerySingle<Reisen>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Reisende> _Reisende;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Reiseziele> _Reiseziele;

    public ReisenSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public ReisenSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public ReisenSingle(DataServiceQuerySingle<Reisen> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Reisende> Reisende
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Reisende == null))
            {
                this._Reisende = Context.CreateQuery<Reisende>(GetPath("Reisende"));
            }
            return this._Reisende;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Reiseziele> Reiseziele
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Reiseziele == null))
            {
                this._Reiseziele = Context.CreateQuery<Reiseziele>(GetPath("Reiseziele"));
            }
            return this._Reiseziele;
        }
    }
}
