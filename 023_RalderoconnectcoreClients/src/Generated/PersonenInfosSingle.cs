using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for PersonenInfosSingle in the schema.
/// </summary>
public partial class PersonenInfosSingle : DataServiceQuerySingle<PersonenInfos>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private KontakteSingle _Krankenkasse;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private KontakteSingle _Rentenanstalt;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private KontakteSingle _Versorgungsamt;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private PersonenBaseSingle _Person;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<PersonenInfosKinder> _Kinder;

    public PersonenInfosSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public PersonenInfosSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public PersonenInfosSingle(DataServiceQuerySingle<PersonenInfos> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual KontakteSingle Krankenkasse
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Krankenkasse == null))
            {
                this._Krankenkasse = new KontakteSingle(Context, GetPath("Krankenkasse"));
            }
            return this._Krankenkasse;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual KontakteSingle Rentenanstalt
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Rentenanstalt == null))
            {
                this._Rentenanstalt = new KontakteSingle(Context, GetPath("Rentenanstalt"));
            }
            return this._Rentenanstalt;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual KontakteSingle Versorgungsamt
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Versorgungsamt == null))
            {
                this._Versorgungsamt = new KontakteSingle(Context, GetPath("Versorgungsamt"));
            }
            return this._Versorgungsamt;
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
    public virtual DataServiceQuery<PersonenInfosKinder> Kinder
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Kinder == null))
            {
                this._Kinder = Context.CreateQuery<PersonenInfosKinder>(GetPath("Kinder"));
            }
            return this._Kinder;
        }
    }
}
