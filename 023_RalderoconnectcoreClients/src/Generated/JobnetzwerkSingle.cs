using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for JobnetzwerkSingle in the schema.
/// </summary>
public partial class JobnetzwerkSingle : DataServiceQuerySingle<Jobnetzwerk>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<JobnetzwerkLog> _Log;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private TeilnahmeverlaufSingle _Teilnahmeverlauf;

    public JobnetzwerkSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public JobnetzwerkSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public JobnetzwerkSingle(DataServiceQuerySingle<Jobnetzwerk> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<JobnetzwerkLog> Log
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Log == null))
            {
                this._Log = Context.CreateQuery<JobnetzwerkLog>(GetPath("Log"));
            }
            return this._Log;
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
