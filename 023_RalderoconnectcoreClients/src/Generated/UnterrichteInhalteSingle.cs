using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for UnterrichteInhalteSingle in the schema.
/// </summary>
public partial class UnterrichteInhalteSingle : DataServiceQuerySingle<UnterrichteInhalte>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private KompetenzenSingle _Kompetenz;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private LehrpläneInhalteSingle _Lehrplanabschnitt;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private UnterrichteSingle _Unterricht;

    public UnterrichteInhalteSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public UnterrichteInhalteSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public UnterrichteInhalteSingle(DataServiceQuerySingle<UnterrichteInhalte> query)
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
    public virtual LehrpläneInhalteSingle Lehrplanabschnitt
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Lehrplanabschnitt == null))
            {
                this._Lehrplanabschnitt = new LehrpläneInhalteSingle(Context, GetPath("Lehrplanabschnitt"));
            }
            return this._Lehrplanabschnitt;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual UnterrichteSingle Unterricht
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Unterricht == null))
            {
                this._Unterricht = new UnterrichteSingle(Context, GetPath("Unterricht"));
            }
            return this._Unterricht;
        }
    }
}
