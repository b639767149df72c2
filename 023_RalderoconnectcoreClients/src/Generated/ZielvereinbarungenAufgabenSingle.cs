using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for ZielvereinbarungenAufgabenSingle in the schema.
/// </summary>
public partial class ZielvereinbarungenAufgabenSingle : DataServiceQuerySingle<ZielvereinbarungenAufgaben>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private KompetenzenSingle _Basiskompetenz;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private ZielvereinbarungenSingle _Zielvereinbarung;

    public ZielvereinbarungenAufgabenSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public ZielvereinbarungenAufgabenSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public ZielvereinbarungenAufgabenSingle(DataServiceQuerySingle<ZielvereinbarungenAufgaben> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual KompetenzenSingle Basiskompetenz
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Basiskompetenz == null))
            {
                this._Basiskompetenz = new KompetenzenSingle(Context, GetPath("Basiskompetenz"));
            }
            return this._Basiskompetenz;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual ZielvereinbarungenSingle Zielvereinbarung
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Zielvereinbarung == null))
            {
                this._Zielvereinbarung = new ZielvereinbarungenSingle(Context, GetPath("Zielvereinbarung"));
            }
            return this._Zielvereinbarung;
        }
    }
}
