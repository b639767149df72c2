using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for ProfilingTnSingle in the schema.
/// </summary>
public partial class ProfilingTnSingle : DataServiceQuerySingle<ProfilingTn>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private TeilnahmeverlaufSingle _Teilnahmeverlauf;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<ProfilingTnErgebnisse2> _Ergebnisse;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<ProfilingTnFormulare> _FormulareTn;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private ProfilingVorlagenSingle _Profilvorlage;

    public ProfilingTnSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public ProfilingTnSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public ProfilingTnSingle(DataServiceQuerySingle<ProfilingTn> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual TeilnahmeverlaufSingle Teilnahmeverlauf
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Teilnahmeverlauf == null))
            {
                this._Teilnahmeverlauf = new TeilnahmeverlaufSingle(Context, GetPath("Teilnahmeverlauf"));
            }
            return this._Teilnahmeverlauf;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<ProfilingTnErgebnisse2> Ergebnisse
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Ergebnisse == null))
            {
                this._Ergebnisse = Context.CreateQuery<ProfilingTnErgebnisse2>(GetPath("Ergebnisse"));
            }
            return this._Ergebnisse;
        }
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
}
