using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for Steuerarten in the schema.
/// </summary>
[Key("ID")]
public partial class Steuerarten : BaseEntityType
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _ID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _MandantID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Bezeichnung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Kuerzel;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private double _Satz;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private ZeitraumType _Gueltigkeit;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private TechDatenType _TechDaten;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _Funktion;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Eigenschaften;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Mandanten _Mandant;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Produkte> _Produkte = new Collection<Produkte>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Konten> _Konten = new Collection<Konten>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Leistungsarten> _Leistungsarten = new Collection<Leistungsarten>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Rechnungspositionen> _Rechnungspositionen = new Collection<Rechnungspositionen>();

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
    public virtual int MandantID
    {
        get
        {
            return this._MandantID;
        }
        set
        {
            this._MandantID = value;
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
    public virtual string Kuerzel
    {
        get
        {
            return this._Kuerzel;
        }
        set
        {
            this._Kuerzel = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual double Satz
    {
        get
        {
            return this._Satz;
        }
        set
        {
            this._Satz = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual ZeitraumType Gueltigkeit
    {
        get
        {
            return this._Gueltigkeit;
        }
        set
        {
            this._Gueltigkeit = value;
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
    public virtual int Funktion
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
    public virtual Mandanten Mandant
    {
        get
        {
            return this._Mandant;
        }
        set
        {
            this._Mandant = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Produkte> Produkte
    {
        get
        {
            return this._Produkte;
        }
        set
        {
            this._Produkte = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Konten> Konten
    {
        get
        {
            return this._Konten;
        }
        set
        {
            this._Konten = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Leistungsarten> Leistungsarten
    {
        get
        {
            return this._Leistungsarten;
        }
        set
        {
            this._Leistungsarten = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Rechnungspositionen> Rechnungspositionen
    {
        get
        {
            return this._Rechnungspositionen;
        }
        set
        {
            this._Rechnungspositionen = value;
        }
    }
}
