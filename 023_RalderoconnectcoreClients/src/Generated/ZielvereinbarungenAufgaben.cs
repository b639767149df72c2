using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for ZielvereinbarungenAufgaben in the schema.
/// </summary>
[Key("ID")]
public partial class ZielvereinbarungenAufgaben : BaseEntityType
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _ID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _AlternativeID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Aufgabe;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _Ausfuehrender;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _BasiskompetenzID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Ergebnis;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _Reihenfolge;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _Status;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _ZielvereinbarungID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private TechDatenType _TechDaten;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Kompetenzen _Basiskompetenz;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Zielvereinbarungen _Zielvereinbarung;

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
    public virtual Nullable<int> AlternativeID
    {
        get
        {
            return this._AlternativeID;
        }
        set
        {
            this._AlternativeID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Aufgabe
    {
        get
        {
            return this._Aufgabe;
        }
        set
        {
            this._Aufgabe = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int Ausfuehrender
    {
        get
        {
            return this._Ausfuehrender;
        }
        set
        {
            this._Ausfuehrender = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> BasiskompetenzID
    {
        get
        {
            return this._BasiskompetenzID;
        }
        set
        {
            this._BasiskompetenzID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Ergebnis
    {
        get
        {
            return this._Ergebnis;
        }
        set
        {
            this._Ergebnis = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int Reihenfolge
    {
        get
        {
            return this._Reihenfolge;
        }
        set
        {
            this._Reihenfolge = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> Status
    {
        get
        {
            return this._Status;
        }
        set
        {
            this._Status = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int ZielvereinbarungID
    {
        get
        {
            return this._ZielvereinbarungID;
        }
        set
        {
            this._ZielvereinbarungID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual TechDatenType TechDaten
    {
        get
        {
            return this._TechDaten;
        }
        set
        {
            this._TechDaten = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Kompetenzen Basiskompetenz
    {
        get
        {
            return this._Basiskompetenz;
        }
        set
        {
            this._Basiskompetenz = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Zielvereinbarungen Zielvereinbarung
    {
        get
        {
            return this._Zielvereinbarung;
        }
        set
        {
            this._Zielvereinbarung = value;
        }
    }
}
