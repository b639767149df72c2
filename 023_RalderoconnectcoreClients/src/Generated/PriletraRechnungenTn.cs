using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for PriletraRechnungenTn in the schema.
/// </summary>
[Key("ID")]
public partial class PriletraRechnungenTn : BaseEntityType
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _ID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _RechnungspositionID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _TnVID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private NameType _Name;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private ZeitraumType _Teilnahmezeitraum;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private ZeitraumType _AktivZeitraum;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _DatenbankID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _AuftragID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Auftragname;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private PriletraVerträgeDatenbanken _Datenbank;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Rechnungspositionen _Rechnungsposition;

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
    public virtual Nullable<int> RechnungspositionID
    {
        get
        {
            return this._RechnungspositionID;
        }
        set
        {
            this._RechnungspositionID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int TnVID
    {
        get
        {
            return this._TnVID;
        }
        set
        {
            this._TnVID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual NameType Name
    {
        get
        {
            return this._Name;
        }
        set
        {
            this._Name = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual ZeitraumType Teilnahmezeitraum
    {
        get
        {
            return this._Teilnahmezeitraum;
        }
        set
        {
            this._Teilnahmezeitraum = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual ZeitraumType AktivZeitraum
    {
        get
        {
            return this._AktivZeitraum;
        }
        set
        {
            this._AktivZeitraum = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int DatenbankID
    {
        get
        {
            return this._DatenbankID;
        }
        set
        {
            this._DatenbankID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int AuftragID
    {
        get
        {
            return this._AuftragID;
        }
        set
        {
            this._AuftragID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Auftragname
    {
        get
        {
            return this._Auftragname;
        }
        set
        {
            this._Auftragname = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual PriletraVerträgeDatenbanken Datenbank
    {
        get
        {
            return this._Datenbank;
        }
        set
        {
            this._Datenbank = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Rechnungspositionen Rechnungsposition
    {
        get
        {
            return this._Rechnungsposition;
        }
        set
        {
            this._Rechnungsposition = value;
        }
    }
}
