using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for ZielvereinbarungenFoerderbedarf in the schema.
/// </summary>
[Key("ID")]
public partial class ZielvereinbarungenFoerderbedarf : BaseEntityType
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _ID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _AlternativeID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _BasiskompetenzID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Inhalt;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _Inhaltstyp;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _ZielvereinbarungID;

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
    public virtual string Inhalt
    {
        get
        {
            return this._Inhalt;
        }
        set
        {
            this._Inhalt = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int Inhaltstyp
    {
        get
        {
            return this._Inhaltstyp;
        }
        set
        {
            this._Inhaltstyp = value;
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
