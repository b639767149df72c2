using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for FilterfelderRessourcenarten in the schema.
/// </summary>
[Key("FilterfeldID", "RessourcenartID")]
public partial class FilterfelderRessourcenarten : BaseEntityType
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _FilterfeldID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _RessourcenartID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Eintrag;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<FilterfelderRessourcenEinträge> _Einträge = new Collection<FilterfelderRessourcenEinträge>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Filterfelder _Filterfeld;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Ressourcenarten _Ressourcenart;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int FilterfeldID
    {
        get
        {
            return this._FilterfeldID;
        }
        set
        {
            this._FilterfeldID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int RessourcenartID
    {
        get
        {
            return this._RessourcenartID;
        }
        set
        {
            this._RessourcenartID = value;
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
    public virtual Collection<FilterfelderRessourcenEinträge> Einträge
    {
        get
        {
            return this._Einträge;
        }
        set
        {
            this._Einträge = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Filterfelder Filterfeld
    {
        get
        {
            return this._Filterfeld;
        }
        set
        {
            this._Filterfeld = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Ressourcenarten Ressourcenart
    {
        get
        {
            return this._Ressourcenart;
        }
        set
        {
            this._Ressourcenart = value;
        }
    }
}
