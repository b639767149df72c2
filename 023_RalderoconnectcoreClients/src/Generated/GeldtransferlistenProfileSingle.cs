using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for GeldtransferlistenProfileSingle in the schema.
/// </summary>
public partial class GeldtransferlistenProfileSingle : DataServiceQuerySingle<GeldtransferlistenProfile>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private MandantenSingle _Mandant;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Geldtransferlisten> _Geldtransferlisten;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<GeldtransferlistenFelder> _Felder;

    public GeldtransferlistenProfileSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public GeldtransferlistenProfileSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public GeldtransferlistenProfileSingle(DataServiceQuerySingle<GeldtransferlistenProfile> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual MandantenSingle Mandant
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Mandant == null))
            {
                this._Mandant = new MandantenSingle(Context, GetPath("Mandant"));
            }
            return this._Mandant;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Geldtransferlisten> Geldtransferlisten
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Geldtransferlisten == null))
            {
                this._Geldtransferlisten = Context.CreateQuery<Geldtransferlisten>(GetPath("Geldtransferlisten"));
            }
            return this._Geldtransferlisten;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<GeldtransferlistenFelder> Felder
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Felder == null))
            {
                this._Felder = Context.CreateQuery<GeldtransferlistenFelder>(GetPath("Felder"));
            }
            return this._Felder;
        }
    }
}
