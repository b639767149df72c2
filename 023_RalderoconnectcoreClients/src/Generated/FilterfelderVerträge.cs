using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for FilterfelderVerträge in the schema.
/// </summary>
[Key("ID")]
public partial class FilterfelderVerträge : BaseEntityType
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _ID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Eintrag;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _FilterfeldID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _VertragVersion;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _VertragVertragsNr;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Filterfelder _Filterfeld;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Verträge _Vertrag;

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
    public virtual int VertragVersion
    {
        get
        {
            return this._VertragVersion;
        }
        set
        {
            this._VertragVersion = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int VertragVertragsNr
    {
        get
        {
            return this._VertragVertragsNr;
        }
        set
        {
            this._VertragVertragsNr = value;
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
    public virtual Verträge Vertrag
    {
        get
        {
            return this._Vertrag;
        }
        set
        {
            this._Vertrag = value;
        }
    }
}
