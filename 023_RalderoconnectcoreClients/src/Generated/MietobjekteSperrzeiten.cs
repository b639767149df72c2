using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for MietobjekteSperrzeiten in the schema.
/// </summary>
[Key("ID")]
public partial class MietobjekteSperrzeiten : BaseEntityType
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _ID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _MietobjektRessourceID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private ZeitraumType _Zeitraum;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Bezeichnung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Bemerkungen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private TechDatenType _TechDaten;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Mietobjekte _Mietobjekt;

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
    public virtual int MietobjektRessourceID
    {
        get
        {
            return this._MietobjektRessourceID;
        }
        set
        {
            this._MietobjektRessourceID = value;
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
    public virtual Mietobjekte Mietobjekt
    {
        get
        {
            return this._Mietobjekt;
        }
        set
        {
            this._Mietobjekt = value;
        }
    }
}
