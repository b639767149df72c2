using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for AuftragschecklistenSingle in the schema.
/// </summary>
public partial class AuftragschecklistenSingle : DataServiceQuerySingle<Auftragschecklisten>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private AuftraegeSingle _Auftrag;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AuftragschecklistenTN> _AuftragschecklistenTN;

    public AuftragschecklistenSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public AuftragschecklistenSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public AuftragschecklistenSingle(DataServiceQuerySingle<Auftragschecklisten> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual AuftraegeSingle Auftrag
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Auftrag == null))
            {
                this._Auftrag = new AuftraegeSingle(Context, GetPath("Auftrag"));
            }
            return this._Auftrag;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<AuftragschecklistenTN> AuftragschecklistenTN
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._AuftragschecklistenTN == null))
            {
                this._AuftragschecklistenTN = Context.CreateQuery<AuftragschecklistenTN>(GetPath("AuftragschecklistenTN"));
            }
            return this._AuftragschecklistenTN;
        }
    }
}
