using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for UnterrichteKlassenbuchSingle in the schema.
/// </summary>
public partial class UnterrichteKlassenbuchSingle : DataServiceQuerySingle<UnterrichteKlassenbuch>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<UnterrichteFehlzeiten> _Fehlzeiten;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<UnterrichteKlassenbuchAnwesenheiten> _Anwesenheiten;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private UnterrichteInhalteSingle _InhalteBezug;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private PersonenBaseSingle _Lehrkraft;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private UnterrichteSingle _Unterricht;

    public UnterrichteKlassenbuchSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public UnterrichteKlassenbuchSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public UnterrichteKlassenbuchSingle(DataServiceQuerySingle<UnterrichteKlassenbuch> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<UnterrichteFehlzeiten> Fehlzeiten
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Fehlzeiten == null))
            {
                this._Fehlzeiten = Context.CreateQuery<UnterrichteFehlzeiten>(GetPath("Fehlzeiten"));
            }
            return this._Fehlzeiten;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<UnterrichteKlassenbuchAnwesenheiten> Anwesenheiten
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Anwesenheiten == null))
            {
                this._Anwesenheiten = Context.CreateQuery<UnterrichteKlassenbuchAnwesenheiten>(GetPath("Anwesenheiten"));
            }
            return this._Anwesenheiten;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual UnterrichteInhalteSingle InhalteBezug
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._InhalteBezug == null))
            {
                this._InhalteBezug = new UnterrichteInhalteSingle(Context, GetPath("InhalteBezug"));
            }
            return this._InhalteBezug;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual PersonenBaseSingle Lehrkraft
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Lehrkraft == null))
            {
                this._Lehrkraft = new PersonenBaseSingle(Context, GetPath("Lehrkraft"));
            }
            return this._Lehrkraft;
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
