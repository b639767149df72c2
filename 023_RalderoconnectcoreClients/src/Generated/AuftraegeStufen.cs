using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for AuftraegeStufen in the schema.
/// </summary>
[Key("ID")]
public partial class AuftraegeStufen : BaseEntityType
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _ID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<decimal> _AnzahlUETeamteaching;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<decimal> _AnzahlUETeamteachingPraxisphase;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _AuftraegeID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _BamfZulassungsstatus;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Bezeichnung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Eigenschaften;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<bool> _ErgebnisErfassen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _IntKAbschnitt;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Kuerzel;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private TechDatenType _TechDaten;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private ZeitraumType _Zeitraum;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Auftraege _Auftrag;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Beendigungsgruende> _Beendigungsgründe = new Collection<Beendigungsgruende>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Kontingente> _Kontingente = new Collection<Kontingente>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<TeilnahmeverlaufsStufen> _TeilnahmeverlaufStufen = new Collection<TeilnahmeverlaufsStufen>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Transaktionen> _Transaktionen = new Collection<Transaktionen>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Verbleibsgruende> _Verbleibsgründe = new Collection<Verbleibsgruende>();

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
    public virtual Nullable<decimal> AnzahlUETeamteaching
    {
        get
        {
            return this._AnzahlUETeamteaching;
        }
        set
        {
            this._AnzahlUETeamteaching = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<decimal> AnzahlUETeamteachingPraxisphase
    {
        get
        {
            return this._AnzahlUETeamteachingPraxisphase;
        }
        set
        {
            this._AnzahlUETeamteachingPraxisphase = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int AuftraegeID
    {
        get
        {
            return this._AuftraegeID;
        }
        set
        {
            this._AuftraegeID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> BamfZulassungsstatus
    {
        get
        {
            return this._BamfZulassungsstatus;
        }
        set
        {
            this._BamfZulassungsstatus = value;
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
    public virtual Nullable<bool> ErgebnisErfassen
    {
        get
        {
            return this._ErgebnisErfassen;
        }
        set
        {
            this._ErgebnisErfassen = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> IntKAbschnitt
    {
        get
        {
            return this._IntKAbschnitt;
        }
        set
        {
            this._IntKAbschnitt = value;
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
    public virtual Collection<Beendigungsgruende> Beendigungsgründe
    {
        get
        {
            return this._Beendigungsgründe;
        }
        set
        {
            this._Beendigungsgründe = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Kontingente> Kontingente
    {
        get
        {
            return this._Kontingente;
        }
        set
        {
            this._Kontingente = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<TeilnahmeverlaufsStufen> TeilnahmeverlaufStufen
    {
        get
        {
            return this._TeilnahmeverlaufStufen;
        }
        set
        {
            this._TeilnahmeverlaufStufen = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Transaktionen> Transaktionen
    {
        get
        {
            return this._Transaktionen;
        }
        set
        {
            this._Transaktionen = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Verbleibsgruende> Verbleibsgründe
    {
        get
        {
            return this._Verbleibsgründe;
        }
        set
        {
            this._Verbleibsgründe = value;
        }
    }
}
