using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for Straßen in the schema.
/// </summary>
[Key("Id")]
public partial class Straßen : BaseEntityType
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _BUNDESLAND_NAME;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _BUNDESLAND_NUTSCODE;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _GEMEINDE_AGS;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private double _GEMEINDE_LAT;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private double _GEMEINDE_LON;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _GEMEINDE_NAME;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _GEMEINDE_RS;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _GEMEINDE_TYP;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _Id;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _KREIS_NAME;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _KREIS_NUTSCODE;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _KREIS_TYP;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _ORT_ID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private double _ORT_LAT;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private double _ORT_LON;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _ORT_NAME;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _POSTLEITZAHL;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _REGIERUNGSBEZIRK_NAME;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _REGIERUNGSBEZIRK_NUTSCODE;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _STRASSE_NAME;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string BUNDESLAND_NAME
    {
        get
        {
            return this._BUNDESLAND_NAME;
        }
        set
        {
            this._BUNDESLAND_NAME = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string BUNDESLAND_NUTSCODE
    {
        get
        {
            return this._BUNDESLAND_NUTSCODE;
        }
        set
        {
            this._BUNDESLAND_NUTSCODE = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string GEMEINDE_AGS
    {
        get
        {
            return this._GEMEINDE_AGS;
        }
        set
        {
            this._GEMEINDE_AGS = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual double GEMEINDE_LAT
    {
        get
        {
            return this._GEMEINDE_LAT;
        }
        set
        {
            this._GEMEINDE_LAT = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual double GEMEINDE_LON
    {
        get
        {
            return this._GEMEINDE_LON;
        }
        set
        {
            this._GEMEINDE_LON = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string GEMEINDE_NAME
    {
        get
        {
            return this._GEMEINDE_NAME;
        }
        set
        {
            this._GEMEINDE_NAME = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string GEMEINDE_RS
    {
        get
        {
            return this._GEMEINDE_RS;
        }
        set
        {
            this._GEMEINDE_RS = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string GEMEINDE_TYP
    {
        get
        {
            return this._GEMEINDE_TYP;
        }
        set
        {
            this._GEMEINDE_TYP = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    [Required(ErrorMessage="Id is required.")]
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
    public virtual string KREIS_NAME
    {
        get
        {
            return this._KREIS_NAME;
        }
        set
        {
            this._KREIS_NAME = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string KREIS_NUTSCODE
    {
        get
        {
            return this._KREIS_NUTSCODE;
        }
        set
        {
            this._KREIS_NUTSCODE = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string KREIS_TYP
    {
        get
        {
            return this._KREIS_TYP;
        }
        set
        {
            this._KREIS_TYP = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int ORT_ID
    {
        get
        {
            return this._ORT_ID;
        }
        set
        {
            this._ORT_ID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual double ORT_LAT
    {
        get
        {
            return this._ORT_LAT;
        }
        set
        {
            this._ORT_LAT = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual double ORT_LON
    {
        get
        {
            return this._ORT_LON;
        }
        set
        {
            this._ORT_LON = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string ORT_NAME
    {
        get
        {
            return this._ORT_NAME;
        }
        set
        {
            this._ORT_NAME = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string POSTLEITZAHL
    {
        get
        {
            return this._POSTLEITZAHL;
        }
        set
        {
            this._POSTLEITZAHL = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string REGIERUNGSBEZIRK_NAME
    {
        get
        {
            return this._REGIERUNGSBEZIRK_NAME;
        }
        set
        {
            this._REGIERUNGSBEZIRK_NAME = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string REGIERUNGSBEZIRK_NUTSCODE
    {
        get
        {
            return this._REGIERUNGSBEZIRK_NUTSCODE;
        }
        set
        {
            this._REGIERUNGSBEZIRK_NUTSCODE = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string STRASSE_NAME
    {
        get
        {
            return this._STRASSE_NAME;
        }
        set
        {
            this._STRASSE_NAME = value;
        }
    }
}
