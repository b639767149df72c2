using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for AuftraegeTypenStandardstufenSingle in the schema.
/// </summary>
public partial class AuftraegeTypenStandardstufenSingle : DataServiceQuerySingle<AuftraegeTypenStandardstufen>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private AuftraegeTypenSingle _AuftragTyp;

    public AuftraegeTypenStandardstufenSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public AuftraegeTypenStandardstufenSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public AuftraegeTypenStandardstufenSingle(DataServiceQuerySingle<AuftraegeTypenStandardstufen> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual AuftraegeTypenSingle AuftragTyp
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._AuftragTyp == null))
            {
                this._AuftragTyp = new AuftraegeTypenSingle(Context, GetPath("AuftragTyp"));
            }
            return this._AuftragTyp;
        }
    }
}
