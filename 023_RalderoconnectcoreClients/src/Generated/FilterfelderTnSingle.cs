using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for FilterfelderTnSingle in the schema.
/// </summary>
public partial class FilterfelderTnSingle : DataServiceQuerySingle<FilterfelderTn>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private FilterfelderSingle _Filterfeld;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private PersonenBaseSingle _Person;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private TeilnahmeverlaufSingle _Teilnahmeverlauf;

    public FilterfelderTnSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public FilterfelderTnSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public FilterfelderTnSingle(DataServiceQuerySingle<FilterfelderTn> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual FilterfelderSingle Filterfeld
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Filterfeld == null))
            {
                this._Filterfeld = new FilterfelderSingle(Context, GetPath("Filterfeld"));
            }
            return this._Filterfeld;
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
    public virtual TeilnahmeverlaufSingle Teilnahmeverlauf
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Teilnahmeverlauf == null))
            {
                this._Teilnahmeverlauf = new TeilnahmeverlaufSingle(Context, GetPath("Teilnahmeverlauf"));
            }
            return this._Teilnahmeverlauf;
        }
    }
}
