using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for ProfilingVorlagenSingle in the schema.
/// </summary>
public partial class ProfilingVorlagenSingle : DataServiceQuerySingle<ProfilingVorlagen>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private MandantenSingle _Mandant;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<ProfilingTn> _ProfilingTn;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<ProfilingVorlagenFormulare> _Formulare;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<ProfilingVorlagenKompetenzen> _Kompetenzen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<ProfilingVorlagenPunkte> _Punkte;

    public ProfilingVorlagenSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public ProfilingVorlagenSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public ProfilingVorlagenSingle(DataServiceQuerySingle<ProfilingVorlagen> query)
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
    public virtual DataServiceQuery<ProfilingTn> ProfilingTn
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._ProfilingTn == null))
            {
                this._ProfilingTn = Context.CreateQuery<ProfilingTn>(GetPath("ProfilingTn"));
            }
            return this._ProfilingTn;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<ProfilingVorlagenFormulare> Formulare
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Formulare == null))
            {
                this._Formulare = Context.CreateQuery<ProfilingVorlagenFormulare>(GetPath("Formulare"));
            }
            return this._Formulare;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<ProfilingVorlagenKompetenzen> Kompetenzen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Kompetenzen == null))
            {
                this._Kompetenzen = Context.CreateQuery<ProfilingVorlagenKompetenzen>(GetPath("Kompetenzen"));
            }
            return this._Kompetenzen;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<ProfilingVorlagenPunkte> Punkte
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Punkte == null))
            {
                this._Punkte = Context.CreateQuery<ProfilingVorlagenPunkte>(GetPath("Punkte"));
            }
            return this._Punkte;
        }
    }
}
