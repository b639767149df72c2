using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for CountriesSingle in the schema.
/// </summary>
public partial class CountriesSingle : DataServiceQuerySingle<Countries>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<CountryStates> _CountryStates;

    public CountriesSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public CountriesSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public CountriesSingle(DataServiceQuerySingle<Countries> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<CountryStates> CountryStates
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._CountryStates == null))
            {
                this._CountryStates = Context.CreateQuery<CountryStates>(GetPath("CountryStates"));
            }
            return this._CountryStates;
        }
    }
}
