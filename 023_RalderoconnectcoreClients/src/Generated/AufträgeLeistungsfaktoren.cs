using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for AufträgeLeistungsfaktoren in the schema.
/// </summary>
[Key("ID")]
public partial class AufträgeLeistungsfaktoren : BaseEntityType
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _ID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _AuftragID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _DebitorID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _Reihenfolge;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _Buchungsmodus;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _Berechnungsart;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _LeistungsartID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _Intervall;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _FaelligkeitsFormel;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _BuchungstextFormel;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _AnzahlFormel;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _BetragFormel;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _Buchungsart;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private ZeitraumType _Zeitraum;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private TechDatenType _TechDaten;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Auftraege _Auftrag;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private FirmenBase _Debitor;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<BuchungslistenBuchungen> _BuchungslistenBuchungen = new Collection<BuchungslistenBuchungen>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Leistungsarten _Leistungsart;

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
    public virtual Nullable<int> DebitorID
    {
        get
        {
            return this._DebitorID;
        }
        set
        {
            this._DebitorID = value;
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
    public virtual int Buchungsmodus
    {
        get
        {
            return this._Buchungsmodus;
        }
        set
        {
            this._Buchungsmodus = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int Berechnungsart
    {
        get
        {
            return this._Berechnungsart;
        }
        set
        {
            this._Berechnungsart = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int LeistungsartID
    {
        get
        {
            return this._LeistungsartID;
        }
        set
        {
            this._LeistungsartID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int Intervall
    {
        get
        {
            return this._Intervall;
        }
        set
        {
            this._Intervall = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string FaelligkeitsFormel
    {
        get
        {
            return this._FaelligkeitsFormel;
        }
        set
        {
            this._FaelligkeitsFormel = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string BuchungstextFormel
    {
        get
        {
            return this._BuchungstextFormel;
        }
        set
        {
            this._BuchungstextFormel = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string AnzahlFormel
    {
        get
        {
            return this._AnzahlFormel;
        }
        set
        {
            this._AnzahlFormel = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string BetragFormel
    {
        get
        {
            return this._BetragFormel;
        }
        set
        {
            this._BetragFormel = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int Buchungsart
    {
        get
        {
            return this._Buchungsart;
        }
        set
        {
            this._Buchungsart = value;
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
    public virtual Auftraege Auftrag
    {
        get
        {
            return this._Auftrag;
        }
        set
        {
            this._Auftrag = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual FirmenBase Debitor
    {
        get
        {
            return this._Debitor;
        }
        set
        {
            this._Debitor = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<BuchungslistenBuchungen> BuchungslistenBuchungen
    {
        get
        {
            return this._BuchungslistenBuchungen;
        }
        set
        {
            this._BuchungslistenBuchungen = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Leistungsarten Leistungsart
    {
        get
        {
            return this._Leistungsart;
        }
        set
        {
            this._Leistungsart = value;
        }
    }
}
