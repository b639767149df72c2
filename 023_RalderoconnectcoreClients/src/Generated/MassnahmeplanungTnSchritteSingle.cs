using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for MassnahmeplanungTnSchritteSingle in the schema.
/// </summary>
public partial class MassnahmeplanungTnSchritteSingle : DataServiceQuerySingle<MassnahmeplanungTnSchritte>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private MassnahmeplanungTnSingle _Massnahmeplanung;

    public MassnahmeplanungTnSchritteSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public MassnahmeplanungTnSchritteSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public MassnahmeplanungTnSchritteSingle(DataServiceQuerySingle<MassnahmeplanungTnSchritte> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual MassnahmeplanungTnSingle Massnahmeplanung
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Massnahmeplanung == null))
            {
                this._Massnahmeplanung = new MassnahmeplanungTnSingle(Context, GetPath("Massnahmeplanung"));
            }
            return this._Massnahmeplanung;
        }
    }
}
