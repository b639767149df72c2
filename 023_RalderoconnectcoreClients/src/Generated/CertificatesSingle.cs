using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for CertificatesSingle in the schema.
/// </summary>
public partial class CertificatesSingle : DataServiceQuerySingle<Certificates>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<CertificatesHistory> _CertificatesHistories;

    public CertificatesSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public CertificatesSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public CertificatesSingle(DataServiceQuerySingle<Certificates> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<CertificatesHistory> CertificatesHistories
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._CertificatesHistories == null))
            {
                this._CertificatesHistories = Context.CreateQuery<CertificatesHistory>(GetPath("CertificatesHistories"));
            }
            return this._CertificatesHistories;
        }
    }
}
