using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for AghAbrechnungenSingle in the schema.
/// </summary>
public partial class AghAbrechnungenSingle : DataServiceQuerySingle<AghAbrechnungen>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private AuftraegeSingle _Auftrag;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AghAbrechnungenEreignisse> _Ereignisse;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AghAbrechnungenTn> _Teilnehmer;

    public AghAbrechnungenSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public AghAbrechnungenSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public AghAbrechnungenSingle(DataServiceQuerySingle<AghAbrechnungen> query)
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
    public virtual DataServiceQuery<AghAbrechnungenEreignisse> Ereignisse
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Ereignisse == null))
            {
                this._Ereignisse = Context.CreateQuery<AghAbrechnungenEreignisse>(GetPath("Ereignisse"));
            }
            return this._Ereignisse;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<AghAbrechnungenTn> Teilnehmer
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Teilnehmer == null))
            {
                this._Teilnehmer = Context.CreateQuery<AghAbrechnungenTn>(GetPath("Teilnehmer"));
            }
            return this._Teilnehmer;
        }
    }
}
