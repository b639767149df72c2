using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for AuftragschecklistenTNSingle in the schema.
/// </summary>
public partial class AuftragschecklistenTNSingle : DataServiceQuerySingle<AuftragschecklistenTN>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private AuftragschecklistenSingle _Auftragschecklisten;

    public AuftragschecklistenTNSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public AuftragschecklistenTNSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public AuftragschecklistenTNSingle(DataServiceQuerySingle<AuftragschecklistenTN> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual AuftragschecklistenSingle Auftragschecklisten
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Auftragschecklisten == null))
            {
                this._Auftragschecklisten = new AuftragschecklistenSingle(Context, GetPath("Auftragschecklisten"));
            }
            return this._Auftragschecklisten;
        }
    }
}
