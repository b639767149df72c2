using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for KommunikationType in the schema.
/// </summary>
public partial class KommunikationType
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Bemerkungen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _EMail1;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _EMail2;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Homepage;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Mobil1;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Mobil2;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Telefax;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Telefon1;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Telefon2;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Bemerkungen
    {
        get
        {
            return this._Bemerkungen;
        }
        set
        {
            this._Bemerkungen = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string EMail1
    {
        get
        {
            return this._EMail1;
        }
        set
        {
            this._EMail1 = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string EMail2
    {
        get
        {
            return this._EMail2;
        }
        set
        {
            this._EMail2 = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Homepage
    {
        get
        {
            return this._Homepage;
        }
        set
        {
            this._Homepage = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Mobil1
    {
        get
        {
            return this._Mobil1;
        }
        set
        {
            this._Mobil1 = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Mobil2
    {
        get
        {
            return this._Mobil2;
        }
        set
        {
            this._Mobil2 = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Telefax
    {
        get
        {
            return this._Telefax;
        }
        set
        {
            this._Telefax = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Telefon1
    {
        get
        {
            return this._Telefon1;
        }
        set
        {
            this._Telefon1 = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Telefon2
    {
        get
        {
            return this._Telefon2;
        }
        set
        {
            this._Telefon2 = value;
        }
    }
}
