using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for InstitutionenAnsprechpartnerSingle in the schema.
/// </summary>
public partial class InstitutionenAnsprechpartnerSingle : DataServiceQuerySingle<InstitutionenAnsprechpartner>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private InstitutionenSingle _Institutionen;

    public InstitutionenAnsprechpartnerSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public InstitutionenAnsprechpartnerSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public InstitutionenAnsprechpartnerSingle(DataServiceQuerySingle<InstitutionenAnsprechpartner> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual InstitutionenSingle Institutionen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Institutionen == null))
            {
                this._Institutionen = new InstitutionenSingle(Context, GetPath("Institutionen"));
            }
            return this._Institutionen;
        }
    }
}
