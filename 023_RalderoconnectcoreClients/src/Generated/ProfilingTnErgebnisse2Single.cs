using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for ProfilingTnErgebnisse2Single in the schema.
/// </summary>
public partial class ProfilingTnErgebnisse2Single : DataServiceQuerySingle<ProfilingTnErgebnisse2>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private KompetenzenSingle _Kompetenz;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private ProfilingTnSingle _ProfilingTn;

    public ProfilingTnErgebnisse2Single(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public ProfilingTnErgebnisse2Single(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public ProfilingTnErgebnisse2Single(DataServiceQuerySingle<ProfilingTnErgebnisse2> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual KompetenzenSingle Kompetenz
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Kompetenz == null))
            {
                this._Kompetenz = new KompetenzenSingle(Context, GetPath("Kompetenz"));
            }
            return this._Kompetenz;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual ProfilingTnSingle ProfilingTn
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._ProfilingTn == null))
            {
                this._ProfilingTn = new ProfilingTnSingle(Context, GetPath("ProfilingTn"));
            }
            return this._ProfilingTn;
        }
    }
}
