using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for RessourcenVerfügbarkeiten in the schema.
/// </summary>
[Key("ID")]
public partial class RessourcenVerfügbarkeiten : BaseEntityType
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _ID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _RessourceID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private ZeitraumType _Zeitraum;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _Anzahl;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _Modus;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Bemerkungen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _Status;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DateTimeOffset _StatusZeit;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _StatusState;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _ServerStatus;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<DateTimeOffset> _ServerStatusZeit;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private TechDatenType _TechDaten;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Eigenschaften;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Ressourcen _Ressource;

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
    public virtual Nullable<int> RessourceID
    {
        get
        {
            return this._RessourceID;
        }
        set
        {
            this._RessourceID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual ZeitraumType Zeitraum
    {
        get
        {
            return this._Zeitraum;
        }
        set
        {
            this._Zeitraum = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> Anzahl
    {
        get
        {
            return this._Anzahl;
        }
        set
        {
            this._Anzahl = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int Modus
    {
        get
        {
            return this._Modus;
        }
        set
        {
            this._Modus = value;
        }
    }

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
    public virtual int Status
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
    public virtual DateTimeOffset StatusZeit
    {
        get
        {
            return this._StatusZeit;
        }
        set
        {
            this._StatusZeit = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int StatusState
    {
        get
        {
            return this._StatusState;
        }
        set
        {
            this._StatusState = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int ServerStatus
    {
        get
        {
            return this._ServerStatus;
        }
        set
        {
            this._ServerStatus = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<DateTimeOffset> ServerStatusZeit
    {
        get
        {
            return this._ServerStatusZeit;
        }
        set
        {
            this._ServerStatusZeit = value;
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
    public virtual string Eigenschaften
    {
        get
        {
            return this._Eigenschaften;
        }
        set
        {
            this._Eigenschaften = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Ressourcen Ressource
    {
        get
        {
            return this._Ressource;
        }
        set
        {
            this._Ressource = value;
        }
    }
}
