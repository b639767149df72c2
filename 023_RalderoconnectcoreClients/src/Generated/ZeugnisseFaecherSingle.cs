using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for ZeugnisseFaecherSingle in the schema.
/// </summary>
public partial class ZeugnisseFaecherSingle : DataServiceQuerySingle<ZeugnisseFaecher>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<ZeugnisseEintraege> _ZeugnisseEintraege;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<ZeugnisseVorlagenEintraege> _VerwendeteEintraege;

    public ZeugnisseFaecherSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public ZeugnisseFaecherSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public ZeugnisseFaecherSingle(DataServiceQuerySingle<ZeugnisseFaecher> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<ZeugnisseEintraege> ZeugnisseEintraege
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._ZeugnisseEintraege == null))
            {
                this._ZeugnisseEintraege = Context.CreateQuery<ZeugnisseEintraege>(GetPath("ZeugnisseEintraege"));
            }
            return this._ZeugnisseEintraege;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<ZeugnisseVorlagenEintraege> VerwendeteEintraege
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._VerwendeteEintraege == null))
            {
                this._VerwendeteEintraege = Context.CreateQuery<ZeugnisseVorlagenEintraege>(GetPath("VerwendeteEintraege"));
            }
            return this._VerwendeteEintraege;
        }
    }
}
