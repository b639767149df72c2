using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for ZeugnisseVorlagenEintraegeSingle in the schema.
/// </summary>
public partial class ZeugnisseVorlagenEintraegeSingle : DataServiceQuerySingle<ZeugnisseVorlagenEintraege>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private ZeugnisseFaecherSingle _Fach;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private ZeugnisseVorlagenSingle _Zeugnisvorlage;

    public ZeugnisseVorlagenEintraegeSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public ZeugnisseVorlagenEintraegeSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public ZeugnisseVorlagenEintraegeSingle(DataServiceQuerySingle<ZeugnisseVorlagenEintraege> query)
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
    public virtual ZeugnisseVorlagenSingle Zeugnisvorlage
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Zeugnisvorlage == null))
            {
                this._Zeugnisvorlage = new ZeugnisseVorlagenSingle(Context, GetPath("Zeugnisvorlage"));
            }
            return this._Zeugnisvorlage;
        }
    }
}
