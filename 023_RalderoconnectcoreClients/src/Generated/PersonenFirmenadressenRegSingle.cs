using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for PersonenFirmenadressenRegSingle in the schema.
/// </summary>
public partial class PersonenFirmenadressenRegSingle : DataServiceQuerySingle<PersonenFirmenadressenReg>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private FirmenAdressenSingle _Firmenadresse;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private PersonenBaseSingle _Person;

    public PersonenFirmenadressenRegSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public PersonenFirmenadressenRegSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public PersonenFirmenadressenRegSingle(DataServiceQuerySingle<PersonenFirmenadressenReg> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual FirmenAdressenSingle Firmenadresse
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Firmenadresse == null))
            {
                this._Firmenadresse = new FirmenAdressenSingle(Context, GetPath("Firmenadresse"));
            }
            return this._Firmenadresse;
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
}
