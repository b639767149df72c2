using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for AghAbrechnungenEreignisseSingle in the schema.
/// </summary>
public partial class AghAbrechnungenEreignisseSingle : DataServiceQuerySingle<AghAbrechnungenEreignisse>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private AghAbrechnungenSingle _Abrechnung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private EreignisseSingle _Ereignis;

    public AghAbrechnungenEreignisseSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public AghAbrechnungenEreignisseSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public AghAbrechnungenEreignisseSingle(DataServiceQuerySingle<AghAbrechnungenEreignisse> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual AghAbrechnungenSingle Abrechnung
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Abrechnung == null))
            {
                this._Abrechnung = new AghAbrechnungenSingle(Context, GetPath("Abrechnung"));
            }
            return this._Abrechnung;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual EreignisseSingle Ereignis
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Ereignis == null))
            {
                this._Ereignis = new EreignisseSingle(Context, GetPath("Ereignis"));
            }
            return this._Ereignis;
        }
    }
}
