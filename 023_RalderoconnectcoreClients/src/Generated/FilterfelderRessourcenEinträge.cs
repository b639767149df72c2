using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for FilterfelderRessourcenEinträge in the schema.
/// </summary>
[Key("RessourceID", "RessourcenartEintragFilterfeldID", "RessourcenartEintragRessourcenartID")]
public partial class FilterfelderRessourcenEinträge : BaseEntityType
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _RessourceID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _RessourcenartEintragFilterfeldID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _RessourcenartEintragRessourcenartID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Eintrag;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Ressourcen _Ressource;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private FilterfelderRessourcenarten _RessourcenartEintrag;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int RessourceID
    {
        get
        {
            return this._RessourceID;
        }
        set
        {
            this._RessourceID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int RessourcenartEintragFilterfeldID
    {
        get
        {
            return this._RessourcenartEintragFilterfeldID;
        }
        set
        {
            this._RessourcenartEintragFilterfeldID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int RessourcenartEintragRessourcenartID
    {
        get
        {
            return this._RessourcenartEintragRessourcenartID;
        }
        set
        {
            this._RessourcenartEintragRessourcenartID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Eintrag
    {
        get
        {
            return this._Eintrag;
        }
        set
        {
            this._Eintrag = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Ressourcen Ressource
    {
        get
        {
            return this._Ressource;
        }
        set
        {
            this._Ressource = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual FilterfelderRessourcenarten RessourcenartEintrag
    {
        get
        {
            return this._RessourcenartEintrag;
        }
        set
        {
            this._RessourcenartEintrag = value;
        }
    }
}
