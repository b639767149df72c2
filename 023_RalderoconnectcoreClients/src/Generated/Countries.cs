using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for Countries in the schema.
/// </summary>
[Key("ID")]
public partial class Countries : BaseEntityType
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Code2;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Code3;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private bool _HasState;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _ID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private bool _IsRegisterAllowed;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Name;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Nameen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _NameState;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _NameStateen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _ShortName;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _ShortNameen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<CountryStates> _CountryStates = new Collection<CountryStates>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Code2
    {
        get
        {
            return this._Code2;
        }
        set
        {
            this._Code2 = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Code3
    {
        get
        {
            return this._Code3;
        }
        set
        {
            this._Code3 = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual bool HasState
    {
        get
        {
            return this._HasState;
        }
        set
        {
            this._HasState = value;
        }
    }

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
    public virtual bool IsRegisterAllowed
    {
        get
        {
            return this._IsRegisterAllowed;
        }
        set
        {
            this._IsRegisterAllowed = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Name
    {
        get
        {
            return this._Name;
        }
        set
        {
            this._Name = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Nameen
    {
        get
        {
            return this._Nameen;
        }
        set
        {
            this._Nameen = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string NameState
    {
        get
        {
            return this._NameState;
        }
        set
        {
            this._NameState = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string NameStateen
    {
        get
        {
            return this._NameStateen;
        }
        set
        {
            this._NameStateen = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string ShortName
    {
        get
        {
            return this._ShortName;
        }
        set
        {
            this._ShortName = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string ShortNameen
    {
        get
        {
            return this._ShortNameen;
        }
        set
        {
            this._ShortNameen = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<CountryStates> CountryStates
    {
        get
        {
            return this._CountryStates;
        }
        set
        {
            this._CountryStates = value;
        }
    }
}
