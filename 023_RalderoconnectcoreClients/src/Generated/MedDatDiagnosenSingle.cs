using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for MedDatDiagnosenSingle in the schema.
/// </summary>
public partial class MedDatDiagnosenSingle : DataServiceQuerySingle<MedDatDiagnosen>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private MedDatSingle _MedDat;

    public MedDatDiagnosenSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public MedDatDiagnosenSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public MedDatDiagnosenSingle(DataServiceQuerySingle<MedDatDiagnosen> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual MedDatSingle MedDat
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._MedDat == null))
            {
                this._MedDat = new MedDatSingle(Context, GetPath("MedDat"));
            }
            return this._MedDat;
        }
    }
}
