using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for TeilnehmerprofilKenntnisse in the schema.
/// </summary>
[Key("ID")]
public partial class TeilnehmerprofilKenntnisse : BaseEntityType
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _ID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _TeilnehmerprofilTeilnahmeverlaufID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Teilnehmerprofil _Teilnehmerprofil;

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
    public virtual int TeilnehmerprofilTeilnahmeverlaufID
    {
        get
        {
            return this._TeilnehmerprofilTeilnahmeverlaufID;
        }
        set
        {
            this._TeilnehmerprofilTeilnahmeverlaufID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Teilnehmerprofil Teilnehmerprofil
    {
        get
        {
            return this._Teilnehmerprofil;
        }
        set
        {
            this._Teilnehmerprofil = value;
        }
    }
}
