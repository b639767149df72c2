using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for StandardkontenrahmenKonten in the schema.
/// </summary>
[Key("ID")]
public partial class StandardkontenrahmenKonten : BaseEntityType
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _ID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Beschriftung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _FE;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _Funktion;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _HFTyp;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Kontenzweck;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _KontoBis;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _KontoVon;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _KontorahmenID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _SKIBeschriftung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _SKIFunktion;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Zusatzfunktion;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Standardkontenrahmen _Kontorahmen;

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
    public virtual string Beschriftung
    {
        get
        {
            return this._Beschriftung;
        }
        set
        {
            this._Beschriftung = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> FE
    {
        get
        {
            return this._FE;
        }
        set
        {
            this._FE = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> Funktion
    {
        get
        {
            return this._Funktion;
        }
        set
        {
            this._Funktion = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int HFTyp
    {
        get
        {
            return this._HFTyp;
        }
        set
        {
            this._HFTyp = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Kontenzweck
    {
        get
        {
            return this._Kontenzweck;
        }
        set
        {
            this._Kontenzweck = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int KontoBis
    {
        get
        {
            return this._KontoBis;
        }
        set
        {
            this._KontoBis = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int KontoVon
    {
        get
        {
            return this._KontoVon;
        }
        set
        {
            this._KontoVon = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int KontorahmenID
    {
        get
        {
            return this._KontorahmenID;
        }
        set
        {
            this._KontorahmenID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string SKIBeschriftung
    {
        get
        {
            return this._SKIBeschriftung;
        }
        set
        {
            this._SKIBeschriftung = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string SKIFunktion
    {
        get
        {
            return this._SKIFunktion;
        }
        set
        {
            this._SKIFunktion = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Zusatzfunktion
    {
        get
        {
            return this._Zusatzfunktion;
        }
        set
        {
            this._Zusatzfunktion = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Standardkontenrahmen Kontorahmen
    {
        get
        {
            return this._Kontorahmen;
        }
        set
        {
            this._Kontorahmen = value;
        }
    }
}
