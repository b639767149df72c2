using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for ProfilingTnFormulareSingle in the schema.
/// </summary>
public partial class ProfilingTnFormulareSingle : DataServiceQuerySingle<ProfilingTnFormulare>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private ProfilingTnSingle _ProfilTn;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<ProfilingTnErgebnisse1> _Ergebnisse;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<ProfilingTnWerte> _ProfilingTnWerte;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private ProfilingVorlagenFormulareSingle _ProfilvorlageFormular;

    public ProfilingTnFormulareSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public ProfilingTnFormulareSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public ProfilingTnFormulareSingle(DataServiceQuerySingle<ProfilingTnFormulare> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual ProfilingTnSingle ProfilTn
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._ProfilTn == null))
            {
                this._ProfilTn = new ProfilingTnSingle(Context, GetPath("ProfilTn"));
            }
            return this._ProfilTn;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<ProfilingTnErgebnisse1> Ergebnisse
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Ergebnisse == null))
            {
                this._Ergebnisse = Context.CreateQuery<ProfilingTnErgebnisse1>(GetPath("Ergebnisse"));
            }
            return this._Ergebnisse;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<ProfilingTnWerte> ProfilingTnWerte
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._ProfilingTnWerte == null))
            {
                this._ProfilingTnWerte = Context.CreateQuery<ProfilingTnWerte>(GetPath("ProfilingTnWerte"));
            }
            return this._ProfilingTnWerte;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual ProfilingVorlagenFormulareSingle ProfilvorlageFormular
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._ProfilvorlageFormular == null))
            {
                this._ProfilvorlageFormular = new ProfilingVorlagenFormulareSingle(Context, GetPath("ProfilvorlageFormular"));
            }
            return this._ProfilvorlageFormular;
        }
    }
}
