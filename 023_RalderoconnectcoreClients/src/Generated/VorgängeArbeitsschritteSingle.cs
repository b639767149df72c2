using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for VorgängeArbeitsschritteSingle in the schema.
/// </summary>
public partial class VorgängeArbeitsschritteSingle : DataServiceQuerySingle<VorgängeArbeitsschritte>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<FilterfelderVorgängeArbeitsschritte> _FilterfelderVorgängeArbeitsschritte;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private MitarbeiterSingle _Zuständigkeit;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private PersonenBaseSingle _FeedbackAnsprechpartner;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private VorgängeSingle _Vorgang;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private VorgängeArbeitsschritteStatusSingle _Status;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<VorgängeArbeitsschritte> _VorgängeArbeitsschritte;

    public VorgängeArbeitsschritteSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public VorgängeArbeitsschritteSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public VorgängeArbeitsschritteSingle(DataServiceQuerySingle<VorgängeArbeitsschritte> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<FilterfelderVorgängeArbeitsschritte> FilterfelderVorgängeArbeitsschritte
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._FilterfelderVorgängeArbeitsschritte == null))
            {
                this._FilterfelderVorgängeArbeitsschritte = Context.CreateQuery<FilterfelderVorgängeArbeitsschritte>(GetPath("FilterfelderVorgängeArbeitsschritte"));
            }
            return this._FilterfelderVorgängeArbeitsschritte;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual MitarbeiterSingle Zuständigkeit
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Zuständigkeit == null))
            {
                this._Zuständigkeit = new MitarbeiterSingle(Context, GetPath("Zuständigkeit"));
            }
            return this._Zuständigkeit;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual PersonenBaseSingle FeedbackAnsprechpartner
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._FeedbackAnsprechpartner == null))
            {
                this._FeedbackAnsprechpartner = new PersonenBaseSingle(Context, GetPath("FeedbackAnsprechpartner"));
            }
            return this._FeedbackAnsprechpartner;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual VorgängeSingle Vorgang
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Vorgang == null))
            {
                this._Vorgang = new VorgängeSingle(Context, GetPath("Vorgang"));
            }
            return this._Vorgang;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual VorgängeArbeitsschritteStatusSingle Status
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Status == null))
            {
                this._Status = new VorgängeArbeitsschritteStatusSingle(Context, GetPath("Status"));
            }
            return this._Status;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<VorgängeArbeitsschritte> VorgängeArbeitsschritte
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._VorgängeArbeitsschritte == null))
            {
                this._VorgängeArbeitsschritte = Context.CreateQuery<VorgängeArbeitsschritte>(GetPath("VorgängeArbeitsschritte"));
            }
            return this._VorgängeArbeitsschritte;
        }
    }
}
