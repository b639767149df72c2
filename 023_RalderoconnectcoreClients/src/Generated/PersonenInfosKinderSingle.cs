using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for PersonenInfosKinderSingle in the schema.
/// </summary>
public partial class PersonenInfosKinderSingle : DataServiceQuerySingle<PersonenInfosKinder>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private PersonenInfosSingle _PersonenInfos;

    public PersonenInfosKinderSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public PersonenInfosKinderSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public PersonenInfosKinderSingle(DataServiceQuerySingle<PersonenInfosKinder> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual PersonenInfosSingle PersonenInfos
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._PersonenInfos == null))
            {
                this._PersonenInfos = new PersonenInfosSingle(Context, GetPath("PersonenInfos"));
            }
            return this._PersonenInfos;
        }
    }
}
