using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for EintraegeGespraechsnotizenSingle in the schema.
/// </summary>
public partial class EintraegeGespraechsnotizenSingle : DataServiceQuerySingle<EintraegeGespraechsnotizen>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<EinträgeGesprächsnotizenPartner> _Gesprächspartner;

    public EintraegeGespraechsnotizenSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public EintraegeGespraechsnotizenSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public EintraegeGespraechsnotizenSingle(DataServiceQuerySingle<EintraegeGespraechsnotizen> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<EinträgeGesprächsnotizenPartner> Gesprächspartner
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Gesprächspartner == null))
            {
                this._Gesprächspartner = Context.CreateQuery<EinträgeGesprächsnotizenPartner>(GetPath("Gesprächspartner"));
            }
            return this._Gesprächspartner;
        }
    }
}
