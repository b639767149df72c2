using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for BeziehungenSingle in the schema.
/// </summary>
public partial class BeziehungenSingle : DataServiceQuerySingle<Beziehungen>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private BeziehungsartenSingle _Beziehungsart;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private FirmenBaseSingle _Firma1;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private FirmenBaseSingle _Firma2;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private PersonenBaseSingle _Person1;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private PersonenBaseSingle _Person2;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Mitgliedschaften> _MitgliedschaftenAbrechnung;

    public BeziehungenSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public BeziehungenSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public BeziehungenSingle(DataServiceQuerySingle<Beziehungen> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual BeziehungsartenSingle Beziehungsart
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Beziehungsart == null))
            {
                this._Beziehungsart = new BeziehungsartenSingle(Context, GetPath("Beziehungsart"));
            }
            return this._Beziehungsart;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual FirmenBaseSingle Firma1
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Firma1 == null))
            {
                this._Firma1 = new FirmenBaseSingle(Context, GetPath("Firma1"));
            }
            return this._Firma1;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual FirmenBaseSingle Firma2
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Firma2 == null))
            {
                this._Firma2 = new FirmenBaseSingle(Context, GetPath("Firma2"));
            }
            return this._Firma2;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual PersonenBaseSingle Person1
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Person1 == null))
            {
                this._Person1 = new PersonenBaseSingle(Context, GetPath("Person1"));
            }
            return this._Person1;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual PersonenBaseSingle Person2
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Person2 == null))
            {
                this._Person2 = new PersonenBaseSingle(Context, GetPath("Person2"));
            }
            return this._Person2;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Mitgliedschaften> MitgliedschaftenAbrechnung
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._MitgliedschaftenAbrechnung == null))
            {
                this._MitgliedschaftenAbrechnung = Context.CreateQuery<Mitgliedschaften>(GetPath("MitgliedschaftenAbrechnung"));
            }
            return this._MitgliedschaftenAbrechnung;
        }
    }
}
