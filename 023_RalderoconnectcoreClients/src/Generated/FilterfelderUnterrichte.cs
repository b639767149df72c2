using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for FilterfelderUnterrichte in the schema.
/// Priletra.life.data holds no class of this name: the key comes from its ByKey method, the other
/// members from the client code that uses them.
/// </summary>
[Key("FilterfeldID", "UnterrichtID")]
public partial class FilterfelderUnterrichte : BaseEntityType
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _FilterfeldID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _UnterrichtID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    [Required(ErrorMessage="FilterfeldID is required.")]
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
    [Required(ErrorMessage="UnterrichtID is required.")]
    public virtual int UnterrichtID
    {
        get
        {
            return this._UnterrichtID;
        }
        set
        {
            this._UnterrichtID = value;
        }
    }
}
