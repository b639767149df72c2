using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for BeziehungsartenSingle in the schema.
/// </summary>
public partial class BeziehungsartenSingle : DataServiceQuerySingle<Beziehungsarten>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Beziehungen> _Beziehungen;

    public BeziehungsartenSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public BeziehungsartenSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public BeziehungsartenSingle(DataServiceQuerySingle<Beziehungsarten> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Beziehungen> Beziehungen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Beziehungen == null))
            {
                this._Beziehungen = Context.CreateQuery<Beziehungen>(GetPath("Beziehungen"));
            }
            return this._Beziehungen;
        }
    }
}
