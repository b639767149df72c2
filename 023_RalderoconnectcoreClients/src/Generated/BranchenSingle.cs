using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for BranchenSingle in the schema.
/// </summary>
public partial class BranchenSingle : DataServiceQuerySingle<Branchen>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Betriebe> _Betriebe;

    public BranchenSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public BranchenSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public BranchenSingle(DataServiceQuerySingle<Branchen> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Betriebe> Betriebe
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Betriebe == null))
            {
                this._Betriebe = Context.CreateQuery<Betriebe>(GetPath("Betriebe"));
            }
            return this._Betriebe;
        }
    }
}
