using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for ZeugnisseEintraegeSingle in the schema.
/// </summary>
public partial class ZeugnisseEintraegeSingle : DataServiceQuerySingle<ZeugnisseEintraege>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private ZeugnisseFaecherSingle _Fach;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private ZeugnisseSingle _Zeugnis;

    public ZeugnisseEintraegeSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public ZeugnisseEintraegeSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public ZeugnisseEintraegeSingle(DataServiceQuerySingle<ZeugnisseEintraege> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual ZeugnisseFaecherSingle Fach
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Fach == null))
            {
                this._Fach = new ZeugnisseFaecherSingle(Context, GetPath("Fach"));
            }
            return this._Fach;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual ZeugnisseSingle Zeugnis
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Zeugnis == null))
            {
                this._Zeugnis = new ZeugnisseSingle(Context, GetPath("Zeugnis"));
            }
            return this._Zeugnis;
        }
    }
}
