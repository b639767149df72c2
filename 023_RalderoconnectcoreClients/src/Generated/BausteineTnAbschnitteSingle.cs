using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for BausteineTnAbschnitteSingle in the schema.
/// </summary>
public partial class BausteineTnAbschnitteSingle : DataServiceQuerySingle<BausteineTnAbschnitte>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private BausteineTnSingle _Baustein;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private KompetenzenSingle _Kompetenz;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private LehrpläneInhalteSingle _Lehrplanabschnitt;

    public BausteineTnAbschnitteSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public BausteineTnAbschnitteSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public BausteineTnAbschnitteSingle(DataServiceQuerySingle<BausteineTnAbschnitte> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual BausteineTnSingle Baustein
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Baustein == null))
            {
                this._Baustein = new BausteineTnSingle(Context, GetPath("Baustein"));
            }
            return this._Baustein;
        }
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
}
