using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for ProfilingTnWerteSingle in the schema.
/// </summary>
public partial class ProfilingTnWerteSingle : DataServiceQuerySingle<ProfilingTnWerte>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private ProfilingTnFormulareSingle _TnFormular;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private ProfilingVorlagenIndikatorenSingle _Indikator;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private ProfilingVorlagenPunkteSingle _Punkte;

    public ProfilingTnWerteSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public ProfilingTnWerteSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public ProfilingTnWerteSingle(DataServiceQuerySingle<ProfilingTnWerte> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual ProfilingTnFormulareSingle TnFormular
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._TnFormular == null))
            {
                this._TnFormular = new ProfilingTnFormulareSingle(Context, GetPath("TnFormular"));
            }
            return this._TnFormular;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual ProfilingVorlagenIndikatorenSingle Indikator
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Indikator == null))
            {
                this._Indikator = new ProfilingVorlagenIndikatorenSingle(Context, GetPath("Indikator"));
            }
            return this._Indikator;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual ProfilingVorlagenPunkteSingle Punkte
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Punkte == null))
            {
                this._Punkte = new ProfilingVorlagenPunkteSingle(Context, GetPath("Punkte"));
            }
            return this._Punkte;
        }
    }
}
