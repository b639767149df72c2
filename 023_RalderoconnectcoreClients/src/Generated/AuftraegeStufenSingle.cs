using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for AuftraegeStufenSingle in the schema.
/// </summary>
public partial class AuftraegeStufenSingle : DataServiceQuerySingle<AuftraegeStufen>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private AuftraegeSingle _Auftrag;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Beendigungsgruende> _Beendigungsgründe;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Kontingente> _Kontingente;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<TeilnahmeverlaufsStufen> _TeilnahmeverlaufStufen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Transaktionen> _Transaktionen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Verbleibsgruende> _Verbleibsgründe;

    public AuftraegeStufenSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public AuftraegeStufenSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public AuftraegeStufenSingle(DataServiceQuerySingle<AuftraegeStufen> query)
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
    public virtual DataServiceQuery<Beendigungsgruende> Beendigungsgründe
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Beendigungsgründe == null))
            {
                this._Beendigungsgründe = Context.CreateQuery<Beendigungsgruende>(GetPath("Beendigungsgründe"));
            }
            return this._Beendigungsgründe;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Kontingente> Kontingente
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Kontingente == null))
            {
                this._Kontingente = Context.CreateQuery<Kontingente>(GetPath("Kontingente"));
            }
            return this._Kontingente;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<TeilnahmeverlaufsStufen> TeilnahmeverlaufStufen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._TeilnahmeverlaufStufen == null))
            {
                this._TeilnahmeverlaufStufen = Context.CreateQuery<TeilnahmeverlaufsStufen>(GetPath("TeilnahmeverlaufStufen"));
            }
            return this._TeilnahmeverlaufStufen;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Transaktionen> Transaktionen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Transaktionen == null))
            {
                this._Transaktionen = Context.CreateQuery<Transaktionen>(GetPath("Transaktionen"));
            }
            return this._Transaktionen;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Verbleibsgruende> Verbleibsgründe
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Verbleibsgründe == null))
            {
                this._Verbleibsgründe = Context.CreateQuery<Verbleibsgruende>(GetPath("Verbleibsgründe"));
            }
            return this._Verbleibsgründe;
        }
    }
}
