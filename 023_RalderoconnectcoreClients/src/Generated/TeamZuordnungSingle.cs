using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for TeamZuordnungSingle in the schema.
/// </summary>
public partial class TeamZuordnungSingle : DataServiceQuerySingle<TeamZuordnung>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private PersonenBaseSingle _Person;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private TeamsSingle _Team;

    public TeamZuordnungSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public TeamZuordnungSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public TeamZuordnungSingle(DataServiceQuerySingle<TeamZuordnung> query)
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
    public virtual TeamsSingle Team
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Team == null))
            {
                this._Team = new TeamsSingle(Context, GetPath("Team"));
            }
            return this._Team;
        }
    }
}
