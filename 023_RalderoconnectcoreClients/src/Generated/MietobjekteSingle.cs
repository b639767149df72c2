using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for MietobjekteSingle in the schema.
/// </summary>
public partial class MietobjekteSingle : DataServiceQuerySingle<Mietobjekte>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private RessourcenSingle _Ressource;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Kostenpauschalen> _Kostenpauschalen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<MietobjekteAufgaben> _Aufgaben;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<MietobjekteAufwendungen> _Aufwendungen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<MietobjekteSperrzeiten> _Sperrzeiten;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Saisonzeiten> _Saisonzeiten;

    public MietobjekteSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public MietobjekteSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public MietobjekteSingle(DataServiceQuerySingle<Mietobjekte> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual RessourcenSingle Ressource
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Ressource == null))
            {
                this._Ressource = new RessourcenSingle(Context, GetPath("Ressource"));
            }
            return this._Ressource;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Kostenpauschalen> Kostenpauschalen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Kostenpauschalen == null))
            {
                this._Kostenpauschalen = Context.CreateQuery<Kostenpauschalen>(GetPath("Kostenpauschalen"));
            }
            return this._Kostenpauschalen;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<MietobjekteAufgaben> Aufgaben
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Aufgaben == null))
            {
                this._Aufgaben = Context.CreateQuery<MietobjekteAufgaben>(GetPath("Aufgaben"));
            }
            return this._Aufgaben;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<MietobjekteAufwendungen> Aufwendungen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Aufwendungen == null))
            {
                this._Aufwendungen = Context.CreateQuery<MietobjekteAufwendungen>(GetPath("Aufwendungen"));
            }
            return this._Aufwendungen;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<MietobjekteSperrzeiten> Sperrzeiten
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Sperrzeiten == null))
            {
                this._Sperrzeiten = Context.CreateQuery<MietobjekteSperrzeiten>(GetPath("Sperrzeiten"));
            }
            return this._Sperrzeiten;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Saisonzeiten> Saisonzeiten
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Saisonzeiten == null))
            {
                this._Saisonzeiten = Context.CreateQuery<Saisonzeiten>(GetPath("Saisonzeiten"));
            }
            return this._Saisonzeiten;
        }
    }
}
