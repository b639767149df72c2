using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for SchuldatenSingle in the schema.
/// </summary>
public partial class SchuldatenSingle : DataServiceQuerySingle<Schuldaten>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private FirmenBaseSingle _TrägerErstverfahren;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private FirmenBaseSingle _TrägerWiederholerverfahren;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private KontakteSingle _BamfTestTräger;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private PersonenBaseSingle _Person;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<SchuldatenAkademisch> _Akademisch;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<SchuldatenAllgemein> _Allgemein;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<SchuldatenBeruflich> _Beruflich;

    public SchuldatenSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public SchuldatenSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public SchuldatenSingle(DataServiceQuerySingle<Schuldaten> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual FirmenBaseSingle TrägerErstverfahren
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._TrägerErstverfahren == null))
            {
                this._TrägerErstverfahren = new FirmenBaseSingle(Context, GetPath("TrägerErstverfahren"));
            }
            return this._TrägerErstverfahren;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual FirmenBaseSingle TrägerWiederholerverfahren
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._TrägerWiederholerverfahren == null))
            {
                this._TrägerWiederholerverfahren = new FirmenBaseSingle(Context, GetPath("TrägerWiederholerverfahren"));
            }
            return this._TrägerWiederholerverfahren;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual KontakteSingle BamfTestTräger
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._BamfTestTräger == null))
            {
                this._BamfTestTräger = new KontakteSingle(Context, GetPath("BamfTestTräger"));
            }
            return this._BamfTestTräger;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual PersonenBaseSingle Person
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Person == null))
            {
                this._Person = new PersonenBaseSingle(Context, GetPath("Person"));
            }
            return this._Person;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<SchuldatenAkademisch> Akademisch
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Akademisch == null))
            {
                this._Akademisch = Context.CreateQuery<SchuldatenAkademisch>(GetPath("Akademisch"));
            }
            return this._Akademisch;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<SchuldatenAllgemein> Allgemein
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Allgemein == null))
            {
                this._Allgemein = Context.CreateQuery<SchuldatenAllgemein>(GetPath("Allgemein"));
            }
            return this._Allgemein;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<SchuldatenBeruflich> Beruflich
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Beruflich == null))
            {
                this._Beruflich = Context.CreateQuery<SchuldatenBeruflich>(GetPath("Beruflich"));
            }
            return this._Beruflich;
        }
    }
}
