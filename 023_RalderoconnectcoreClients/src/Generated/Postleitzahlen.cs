using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for Postleitzahlen in the schema.
/// </summary>
[Key("ID")]
public partial class Postleitzahlen : BaseEntityType
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _ID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Ortsname;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Postleitzahl;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Vorwahl;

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
    public virtual string Ortsname
    {
        get
        {
            return this._Ortsname;
        }
        set
        {
            this._Ortsname = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Postleitzahl
    {
        get
        {
            return this._Postleitzahl;
        }
        set
        {
            this._Postleitzahl = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Vorwahl
    {
        get
        {
            return this._Vorwahl;
        }
        set
        {
            this._Vorwahl = value;
        }
    }
}
