using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for MitgliederFunktionenSingle in the schema.
/// </summary>
public partial class MitgliederFunktionenSingle : DataServiceQuerySingle<MitgliederFunktionen>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Haushalt> _HaushalteBericht;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Haushalt> _HaushalteVorschlag;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private FunktionenSingle _Funktion;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private MitgliederSingle _Mitglied;

    public MitgliederFunktionenSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public MitgliederFunktionenSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public MitgliederFunktionenSingle(DataServiceQuerySingle<MitgliederFunktionen> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Haushalt> HaushalteBericht
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._HaushalteBericht == null))
            {
                this._HaushalteBericht = Context.CreateQuery<Haushalt>(GetPath("HaushalteBericht"));
            }
            return this._HaushalteBericht;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Haushalt> HaushalteVorschlag
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._HaushalteVorschlag == null))
            {
                this._HaushalteVorschlag = Context.CreateQuery<Haushalt>(GetPath("HaushalteVorschlag"));
            }
            return this._HaushalteVorschlag;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual FunktionenSingle Funktion
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Funktion == null))
            {
                this._Funktion = new FunktionenSingle(Context, GetPath("Funktion"));
            }
            return this._Funktion;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual MitgliederSingle Mitglied
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Mitglied == null))
            {
                this._Mitglied = new MitgliederSingle(Context, GetPath("Mitglied"));
            }
            return this._Mitglied;
        }
    }
}
