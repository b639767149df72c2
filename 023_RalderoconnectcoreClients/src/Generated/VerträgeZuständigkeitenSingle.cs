using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for VerträgeZuständigkeitenSingle in the schema.
/// </summary>
public partial class VerträgeZuständigkeitenSingle : DataServiceQuerySingle<VerträgeZuständigkeiten>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private PersonenBaseSingle _Person;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private VerträgeSingle _Vertrag;

    public VerträgeZuständigkeitenSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public VerträgeZuständigkeitenSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public VerträgeZuständigkeitenSingle(DataServiceQuerySingle<VerträgeZuständigkeiten> query)
        : base(query)
    {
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
    public virtual VerträgeSingle Vertrag
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Vertrag == null))
            {
                this._Vertrag = new VerträgeSingle(Context, GetPath("Vertrag"));
            }
            return this._Vertrag;
        }
    }
}
