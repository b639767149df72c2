using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for CertificatesHistorySingle in the schema.
/// </summary>
public partial class CertificatesHistorySingle : DataServiceQuerySingle<CertificatesHistory>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private CertificatesSingle _Certificate;

    public CertificatesHistorySingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public CertificatesHistorySingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public CertificatesHistorySingle(DataServiceQuerySingle<CertificatesHistory> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual CertificatesSingle Certificate
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Certificate == null))
            {
                this._Certificate = new CertificatesSingle(Context, GetPath("Certificate"));
            }
            return this._Certificate;
        }
    }
}
