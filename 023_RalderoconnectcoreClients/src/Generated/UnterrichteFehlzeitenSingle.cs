using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for UnterrichteFehlzeitenSingle in the schema.
/// </summary>
public partial class UnterrichteFehlzeitenSingle : DataServiceQuerySingle<UnterrichteFehlzeiten>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private UnterrichteKlassenbuchSingle _Klassenbuch;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private UnterrichteTnRegSingle _TnReg;

    public UnterrichteFehlzeitenSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public UnterrichteFehlzeitenSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public UnterrichteFehlzeitenSingle(DataServiceQuerySingle<UnterrichteFehlzeiten> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual UnterrichteKlassenbuchSingle Klassenbuch
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Klassenbuch == null))
            {
                this._Klassenbuch = new UnterrichteKlassenbuchSingle(Context, GetPath("Klassenbuch"));
            }
            return this._Klassenbuch;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual UnterrichteTnRegSingle TnReg
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._TnReg == null))
            {
                this._TnReg = new UnterrichteTnRegSingle(Context, GetPath("TnReg"));
            }
            return this._TnReg;
        }
    }
}
