using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for AghAbrechnungenTnSingle in the schema.
/// </summary>
public partial class AghAbrechnungenTnSingle : DataServiceQuerySingle<AghAbrechnungenTn>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private AghAbrechnungenSingle _Abrechnung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private TeilnahmeverlaufSingle _Teilnahmeverlauf;

    public AghAbrechnungenTnSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public AghAbrechnungenTnSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public AghAbrechnungenTnSingle(DataServiceQuerySingle<AghAbrechnungenTn> query)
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
