using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for BetriebeSingle in the schema.
/// </summary>
public partial class BetriebeSingle : DataServiceQuerySingle<Betriebe>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<BetriebeAusbildungsberufe> _Ausbildungsberufe;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private BranchenSingle _Branche;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private KontakteSingle _Kontakt;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<BetriebeTätigkeiten> _Tätigkeiten;

    public BetriebeSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public BetriebeSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public BetriebeSingle(DataServiceQuerySingle<Betriebe> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<BetriebeAusbildungsberufe> Ausbildungsberufe
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Ausbildungsberufe == null))
            {
                this._Ausbildungsberufe = Context.CreateQuery<BetriebeAusbildungsberufe>(GetPath("Ausbildungsberufe"));
            }
            return this._Ausbildungsberufe;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual BranchenSingle Branche
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Branche == null))
            {
                this._Branche = new BranchenSingle(Context, GetPath("Branche"));
            }
            return this._Branche;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual KontakteSingle Kontakt
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Kontakt == null))
            {
                this._Kontakt = new KontakteSingle(Context, GetPath("Kontakt"));
            }
            return this._Kontakt;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<BetriebeTätigkeiten> Tätigkeiten
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Tätigkeiten == null))
            {
                this._Tätigkeiten = Context.CreateQuery<BetriebeTätigkeiten>(GetPath("Tätigkeiten"));
            }
            return this._Tätigkeiten;
        }
    }
}
