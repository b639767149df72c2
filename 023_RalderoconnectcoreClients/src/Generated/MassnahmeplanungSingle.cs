using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for MassnahmeplanungSingle in the schema.
/// </summary>
public partial class MassnahmeplanungSingle : DataServiceQuerySingle<Massnahmeplanung>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private AuftraegeSingle _Auftrag;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private KompetenzenSingle _Kompetenz;

    public MassnahmeplanungSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public MassnahmeplanungSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public MassnahmeplanungSingle(DataServiceQuerySingle<Massnahmeplanung> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual AuftraegeSingle Auftrag
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Auftrag == null))
            {
                this._Auftrag = new AuftraegeSingle(Context, GetPath("Auftrag"));
            }
            return this._Auftrag;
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
}
