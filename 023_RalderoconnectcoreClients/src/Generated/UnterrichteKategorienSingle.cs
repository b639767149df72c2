using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for UnterrichteKategorienSingle in the schema.
/// </summary>
public partial class UnterrichteKategorienSingle : DataServiceQuerySingle<UnterrichteKategorien>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Unterrichte> _Unterrichte;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private MandantenSingle _Mandant;

    public UnterrichteKategorienSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public UnterrichteKategorienSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public UnterrichteKategorienSingle(DataServiceQuerySingle<UnterrichteKategorien> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Unterrichte> Unterrichte
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Unterrichte == null))
            {
                this._Unterrichte = Context.CreateQuery<Unterrichte>(GetPath("Unterrichte"));
            }
            return this._Unterrichte;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual MandantenSingle Mandant
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Mandant == null))
            {
                this._Mandant = new MandantenSingle(Context, GetPath("Mandant"));
            }
            return this._Mandant;
        }
    }
}
