using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for BerufsdatenQualifikationenSingle in the schema.
/// </summary>
public partial class BerufsdatenQualifikationenSingle : DataServiceQuerySingle<BerufsdatenQualifikationen>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private BerufsdatenSingle _Berufsdaten;

    public BerufsdatenQualifikationenSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public BerufsdatenQualifikationenSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public BerufsdatenQualifikationenSingle(DataServiceQuerySingle<BerufsdatenQualifikationen> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual BerufsdatenSingle Berufsdaten
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Berufsdaten == null))
            {
                this._Berufsdaten = new BerufsdatenSingle(Context, GetPath("Berufsdaten"));
            }
            return this._Berufsdaten;
        }
    }
}
