using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for JobnetzwerkLogSingle in the schema.
/// </summary>
public partial class JobnetzwerkLogSingle : DataServiceQuerySingle<JobnetzwerkLog>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private JobnetzwerkSingle _Jobnetzwerk;

    public JobnetzwerkLogSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public JobnetzwerkLogSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public JobnetzwerkLogSingle(DataServiceQuerySingle<JobnetzwerkLog> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual JobnetzwerkSingle Jobnetzwerk
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Jobnetzwerk == null))
            {
                this._Jobnetzwerk = new JobnetzwerkSingle(Context, GetPath("Jobnetzwerk"));
            }
            return this._Jobnetzwerk;
        }
    }
}
