using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for MietobjekteSperrzeitenSingle in the schema.
/// </summary>
public partial class MietobjekteSperrzeitenSingle : DataServiceQuerySingle<MietobjekteSperrzeiten>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private MietobjekteSingle _Mietobjekt;

    public MietobjekteSperrzeitenSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public MietobjekteSperrzeitenSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public MietobjekteSperrzeitenSingle(DataServiceQuerySingle<MietobjekteSperrzeiten> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual MietobjekteSingle Mietobjekt
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Mietobjekt == null))
            {
                this._Mietobjekt = new MietobjekteSingle(Context, GetPath("Mietobjekt"));
            }
            return this._Mietobjekt;
        }
    }
}
