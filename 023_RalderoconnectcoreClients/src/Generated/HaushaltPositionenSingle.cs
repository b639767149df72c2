using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for HaushaltPositionenSingle in the schema.
/// </summary>
public partial class HaushaltPositionenSingle : DataServiceQuerySingle<HaushaltPositionen>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private HaushaltSingle _Haushalt;

    public HaushaltPositionenSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public HaushaltPositionenSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public HaushaltPositionenSingle(DataServiceQuerySingle<HaushaltPositionen> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual HaushaltSingle Haushalt
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Haushalt == null))
            {
                this._Haushalt = new HaushaltSingle(Context, GetPath("Haushalt"));
            }
            return this._Haushalt;
        }
    }
}
