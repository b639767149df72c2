using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for MassnahmeplanungTnSingle in the schema.
/// </summary>
public partial class MassnahmeplanungTnSingle : DataServiceQuerySingle<MassnahmeplanungTn>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private KompetenzenSingle _Kompetenz;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private TeilnahmeverlaufSingle _Teilnahmeverlauf;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<MassnahmeplanungTnSchritte> _Planungsschritte;

    public MassnahmeplanungTnSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public MassnahmeplanungTnSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public MassnahmeplanungTnSingle(DataServiceQuerySingle<MassnahmeplanungTn> query)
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
    public virtual DataServiceQuery<MassnahmeplanungTnSchritte> Planungsschritte
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Planungsschritte == null))
            {
                this._Planungsschritte = Context.CreateQuery<MassnahmeplanungTnSchritte>(GetPath("Planungsschritte"));
            }
            return this._Planungsschritte;
        }
    }
}
