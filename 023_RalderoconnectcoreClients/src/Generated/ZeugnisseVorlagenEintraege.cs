using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for ZeugnisseVorlagenEintraege in the schema.
/// </summary>
[Key("ID")]
public partial class ZeugnisseVorlagenEintraege : BaseEntityType
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _ID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _FachID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _ZeugnisvorlageID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private ZeugnisseFaecher _Fach;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private ZeugnisseVorlagen _Zeugnisvorlage;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
    public virtual int FachID
    {
        get
        {
            return this._FachID;
        }
        set
        {
            this._FachID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int ZeugnisvorlageID
    {
        get
        {
            return this._ZeugnisvorlageID;
        }
        set
        {
            this._ZeugnisvorlageID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual ZeugnisseFaecher Fach
    {
        get
        {
            return this._Fach;
        }
        set
        {
            this._Fach = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual ZeugnisseVorlagen Zeugnisvorlage
    {
        get
        {
            return this._Zeugnisvorlage;
        }
        set
        {
            this._Zeugnisvorlage = value;
        }
    }
}
