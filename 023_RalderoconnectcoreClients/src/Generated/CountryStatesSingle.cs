using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for CountryStatesSingle in the schema.
/// </summary>
public partial class CountryStatesSingle : DataServiceQuerySingle<CountryStates>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private CountriesSingle _Countries;

    public CountryStatesSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public CountryStatesSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public CountryStatesSingle(DataServiceQuerySingle<CountryStates> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual CountriesSingle Countries
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Countries == null))
            {
                this._Countries = new CountriesSingle(Context, GetPath("Countries"));
            }
            return this._Countries;
        }
    }
}
