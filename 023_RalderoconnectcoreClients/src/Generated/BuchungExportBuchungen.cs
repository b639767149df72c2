using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for BuchungExportBuchungen in the schema.
/// </summary>
[Key("ID")]
public partial class BuchungExportBuchungen : BaseEntityType
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _ID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _StapelID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _SHKennzeichnungen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Umsatz;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _BUSchluessel;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Gegenkonto;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Belegfeld1;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Belegfeld2;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Datum;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Konto;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Skonto;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Buchungstext;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Waehrungskennung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Kostenstelle;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Kostenträger;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private BuchungExportStapel _Stapel;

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
    public virtual int StapelID
    {
        get
        {
            return this._StapelID;
        }
        set
        {
            this._StapelID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string SHKennzeichnungen
    {
        get
        {
            return this._SHKennzeichnungen;
        }
        set
        {
            this._SHKennzeichnungen = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Umsatz
    {
        get
        {
            return this._Umsatz;
        }
        set
        {
            this._Umsatz = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string BUSchluessel
    {
        get
        {
            return this._BUSchluessel;
        }
        set
        {
            this._BUSchluessel = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Gegenkonto
    {
        get
        {
            return this._Gegenkonto;
        }
        set
        {
            this._Gegenkonto = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Belegfeld1
    {
        get
        {
            return this._Belegfeld1;
        }
        set
        {
            this._Belegfeld1 = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Belegfeld2
    {
        get
        {
            return this._Belegfeld2;
        }
        set
        {
            this._Belegfeld2 = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Datum
    {
        get
        {
            return this._Datum;
        }
        set
        {
            this._Datum = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Konto
    {
        get
        {
            return this._Konto;
        }
        set
        {
            this._Konto = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Skonto
    {
        get
        {
            return this._Skonto;
        }
        set
        {
            this._Skonto = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Buchungstext
    {
        get
        {
            return this._Buchungstext;
        }
        set
        {
            this._Buchungstext = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Waehrungskennung
    {
        get
        {
            return this._Waehrungskennung;
        }
        set
        {
            this._Waehrungskennung = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Kostenstelle
    {
        get
        {
            return this._Kostenstelle;
        }
        set
        {
            this._Kostenstelle = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Kostenträger
    {
        get
        {
            return this._Kostenträger;
        }
        set
        {
            this._Kostenträger = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual BuchungExportStapel Stapel
    {
        get
        {
            return this._Stapel;
        }
        set
        {
            this._Stapel = value;
        }
    }
}
