using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for InstitutionsartenSingle in the schema.
/// </summary>
public partial class InstitutionsartenSingle : DataServiceQuerySingle<Institutionsarten>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Institutionen> _Institutionen;

    public InstitutionsartenSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public InstitutionsartenSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public InstitutionsartenSingle(DataServiceQuerySingle<Institutionsarten> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Institutionen> Institutionen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Institutionen == null))
            {
                this._Institutionen = Context.CreateQuery<Institutionen>(GetPath("Institutionen"));
            }
            return this._Institutionen;
        }
    }
}
