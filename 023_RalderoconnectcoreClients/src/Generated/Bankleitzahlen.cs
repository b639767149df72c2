using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for Bankleitzahlen in the schema.
/// </summary>
[Key("Id")]
public partial class Bankleitzahlen : BaseEntityType
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Bezeichnung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Bic;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Blz;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Btxbezeichnung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _Id;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Kurzbezeichnung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _LfdNr;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Ort;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Plz;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Pruefziffer;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Bezeichnung
    {
        get
        {
            return this._Bezeichnung;
        }
        set
        {
            this._Bezeichnung = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Bic
    {
        get
        {
            return this._Bic;
        }
        set
        {
            this._Bic = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Blz
    {
        get
        {
            return this._Blz;
        }
        set
        {
            this._Blz = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Btxbezeichnung
    {
        get
        {
            return this._Btxbezeichnung;
        }
        set
        {
            this._Btxbezeichnung = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int Id
    {
        get
        {
            return this._Id;
        }
        set
        {
            this._Id = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Kurzbezeichnung
    {
        get
        {
            return this._Kurzbezeichnung;
        }
        set
        {
            this._Kurzbezeichnung = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> LfdNr
    {
        get
        {
            return this._LfdNr;
        }
        set
        {
            this._LfdNr = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Ort
    {
        get
        {
            return this._Ort;
        }
        set
        {
            this._Ort = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Plz
    {
        get
        {
            return this._Plz;
        }
        set
        {
            this._Plz = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Pruefziffer
    {
        get
        {
            return this._Pruefziffer;
        }
        set
        {
            this._Pruefziffer = value;
        }
    }
}
