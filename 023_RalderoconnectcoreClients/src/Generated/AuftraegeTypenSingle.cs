using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for AuftraegeTypenSingle in the schema.
/// </summary>
public partial class AuftraegeTypenSingle : DataServiceQuerySingle<AuftraegeTypen>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Beendigungsgruende> _Beendigungsgründe;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Verbleibsgruende> _Verbleibsgründe;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Angebote> _Angebote;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Auftraege> _Auftraege;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AuftraegeTypenStandardstufen> _Standardstufen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Ausschreibungen> _Ausschreibungen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Produktgruppen> _Produktgruppen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AnwesenheitsschluesselVorlagen> _AnwesenheitsschluesselVorlagen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Berichtsprofile> _Berichtsprofile;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AccessRights> _AccessRights;

    public AuftraegeTypenSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public AuftraegeTypenSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public AuftraegeTypenSingle(DataServiceQuerySingle<AuftraegeTypen> query)
        : base(query)
    {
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

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Angebote> Angebote
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Angebote == null))
            {
                this._Angebote = Context.CreateQuery<Angebote>(GetPath("Angebote"));
            }
            return this._Angebote;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Auftraege> Auftraege
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Auftraege == null))
            {
                this._Auftraege = Context.CreateQuery<Auftraege>(GetPath("Auftraege"));
            }
            return this._Auftraege;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<AuftraegeTypenStandardstufen> Standardstufen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Standardstufen == null))
            {
                this._Standardstufen = Context.CreateQuery<AuftraegeTypenStandardstufen>(GetPath("Standardstufen"));
            }
            return this._Standardstufen;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Ausschreibungen> Ausschreibungen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Ausschreibungen == null))
            {
                this._Ausschreibungen = Context.CreateQuery<Ausschreibungen>(GetPath("Ausschreibungen"));
            }
            return this._Ausschreibungen;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Produktgruppen> Produktgruppen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Produktgruppen == null))
            {
                this._Produktgruppen = Context.CreateQuery<Produktgruppen>(GetPath("Produktgruppen"));
            }
            return this._Produktgruppen;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<AnwesenheitsschluesselVorlagen> AnwesenheitsschluesselVorlagen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._AnwesenheitsschluesselVorlagen == null))
            {
                this._AnwesenheitsschluesselVorlagen = Context.CreateQuery<AnwesenheitsschluesselVorlagen>(GetPath("AnwesenheitsschluesselVorlagen"));
            }
            return this._AnwesenheitsschluesselVorlagen;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Berichtsprofile> Berichtsprofile
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Berichtsprofile == null))
            {
                this._Berichtsprofile = Context.CreateQuery<Berichtsprofile>(GetPath("Berichtsprofile"));
            }
            return this._Berichtsprofile;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<AccessRights> AccessRights
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._AccessRights == null))
            {
                this._AccessRights = Context.CreateQuery<AccessRights>(GetPath("AccessRights"));
            }
            return this._AccessRights;
        }
    }
}
