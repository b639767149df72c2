using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for Fahrkostenlisten in the schema.
/// Priletra.life.data holds no class of this name: the key comes from its ByKey method, the other
/// members from the client code that uses them.
/// </summary>
[Key("ID")]
public partial class Fahrkostenlisten : BaseEntityType
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _ID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Auftraege _Auftrag;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Mandanten _Mandant;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<FahrkostenlistenTn> _Personen = new Collection<FahrkostenlistenTn>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    [Required(ErrorMessage="ID is required.")]
    public virtual int ID
    {
        get
        {
            return this._ID;
        }
        set
        {
            this._ID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Auftraege Auftrag
    {
        get
        {
            return this._Auftrag;
        }
        set
        {
            this._Auftrag = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Mandanten Mandant
    {
        get
        {
            return this._Mandant;
        }
        set
        {
            this._Mandant = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<FahrkostenlistenTn> Personen
    {
        get
        {
            return this._Personen;
        }
        set
        {
            this._Personen = value;
        }
    }
}
