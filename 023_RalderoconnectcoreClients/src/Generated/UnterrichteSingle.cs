using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for UnterrichteSingle in the schema.
/// </summary>
public partial class UnterrichteSingle : DataServiceQuerySingle<Unterrichte>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private AuftraegeSingle _Auftrag;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private UnterrichteKategorienSingle _Kategorie;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private PersonenBaseSingle _Lehrkraft;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private LehrpläneSingle _Lehrplan;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private ProdukteSingle _Produkt;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<UnterrichteKlassenbuch> _Klassenbuch;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<UnterrichteTnReg> _TnReg;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Unterrichtsdurchführung> _Unterrichtsdurchführung;

    public UnterrichteSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public UnterrichteSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public UnterrichteSingle(DataServiceQuerySingle<Unterrichte> query)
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
    public virtual UnterrichteKategorienSingle Kategorie
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Kategorie == null))
            {
                this._Kategorie = new UnterrichteKategorienSingle(Context, GetPath("Kategorie"));
            }
            return this._Kategorie;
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
    public virtual LehrpläneSingle Lehrplan
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Lehrplan == null))
            {
                this._Lehrplan = new LehrpläneSingle(Context, GetPath("Lehrplan"));
            }
            return this._Lehrplan;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual ProdukteSingle Produkt
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Produkt == null))
            {
                this._Produkt = new ProdukteSingle(Context, GetPath("Produkt"));
            }
            return this._Produkt;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<UnterrichteKlassenbuch> Klassenbuch
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Klassenbuch == null))
            {
                this._Klassenbuch = Context.CreateQuery<UnterrichteKlassenbuch>(GetPath("Klassenbuch"));
            }
            return this._Klassenbuch;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<UnterrichteTnReg> TnReg
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._TnReg == null))
            {
                this._TnReg = Context.CreateQuery<UnterrichteTnReg>(GetPath("TnReg"));
            }
            return this._TnReg;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Unterrichtsdurchführung> Unterrichtsdurchführung
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Unterrichtsdurchführung == null))
            {
                this._Unterrichtsdurchführung = Context.CreateQuery<Unterrichtsdurchführung>(GetPath("Unterrichtsdurchführung"));
            }
            return this._Unterrichtsdurchführung;
        }
    }
}
