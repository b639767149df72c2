using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for ProfilingVorlagenFormulareSingle in the schema.
/// </summary>
public partial class ProfilingVorlagenFormulareSingle : DataServiceQuerySingle<ProfilingVorlagenFormulare>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<ProfilingTnFormulare> _FormulareTn;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private ProfilingVorlagenSingle _Profilvorlage;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<ProfilingVorlagenFormulareIndikatoren> _Indikatoren;

    public ProfilingVorlagenFormulareSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public ProfilingVorlagenFormulareSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public ProfilingVorlagenFormulareSingle(DataServiceQuerySingle<ProfilingVorlagenFormulare> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<ProfilingTnFormulare> FormulareTn
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._FormulareTn == null))
            {
                this._FormulareTn = Context.CreateQuery<ProfilingTnFormulare>(GetPath("FormulareTn"));
            }
            return this._FormulareTn;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual ProfilingVorlagenSingle Profilvorlage
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Profilvorlage == null))
            {
                this._Profilvorlage = new ProfilingVorlagenSingle(Context, GetPath("Profilvorlage"));
            }
            return this._Profilvorlage;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<ProfilingVorlagenFormulareIndikatoren> Indikatoren
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Indikatoren == null))
            {
                this._Indikatoren = Context.CreateQuery<ProfilingVorlagenFormulareIndikatoren>(GetPath("Indikatoren"));
            }
            return this._Indikatoren;
        }
    }
}
