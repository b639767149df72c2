using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for ZielvereinbarungenSingle in the schema.
/// </summary>
public partial class ZielvereinbarungenSingle : DataServiceQuerySingle<Zielvereinbarungen>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<ZielvereinbarungenAufgaben> _Aufgaben;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private TeilnahmeverlaufSingle _Teilnahmeverlauf;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<ZielvereinbarungenFoerderbedarf> _Foerderbedarfe;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<ZielvereinbarungenInhalte> _Inhalte;

    public ZielvereinbarungenSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public ZielvereinbarungenSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public ZielvereinbarungenSingle(DataServiceQuerySingle<Zielvereinbarungen> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<ZielvereinbarungenAufgaben> Aufgaben
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Aufgaben == null))
            {
                this._Aufgaben = Context.CreateQuery<ZielvereinbarungenAufgaben>(GetPath("Aufgaben"));
            }
            return this._Aufgaben;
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

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<ZielvereinbarungenFoerderbedarf> Foerderbedarfe
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Foerderbedarfe == null))
            {
                this._Foerderbedarfe = Context.CreateQuery<ZielvereinbarungenFoerderbedarf>(GetPath("Foerderbedarfe"));
            }
            return this._Foerderbedarfe;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<ZielvereinbarungenInhalte> Inhalte
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Inhalte == null))
            {
                this._Inhalte = Context.CreateQuery<ZielvereinbarungenInhalte>(GetPath("Inhalte"));
            }
            return this._Inhalte;
        }
    }
}
