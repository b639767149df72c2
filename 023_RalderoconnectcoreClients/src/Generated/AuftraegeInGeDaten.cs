using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for AuftraegeInGeDaten in the schema.
/// </summary>
[Key("AuftragID")]
public partial class AuftraegeInGeDaten : BaseEntityType
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _AuftragID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _BamfZulassungsstatus;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _DtzAuftragsnummer;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _DtzBogennummer;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Eigenschaften;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<bool> _IsDtz;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private bool _KompAS;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _Kursabschnitt;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _Kursart;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _Kursausprägung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Kurskennung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<DateTimeOffset> _Meldedatum;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<DateTimeOffset> _MeldungDatum;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _MeldungUser;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private bool _MinVergütung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _ProduktTeamTeaching;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _ProduktTeamTeachingPraxis;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<DateTimeOffset> _Prüfungstag;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<bool> _TeilnahmeFahrtkostenmodell;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<double> _UeGesamt;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private bool _Vergabe;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<decimal> _VergabeErstattungssatz;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Auftraege _Auftrag;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<AuftraegeInGeDatenUnterrichtszeiten> _Unterrichtszeiten = new Collection<AuftraegeInGeDatenUnterrichtszeiten>();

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
    public virtual string DtzAuftragsnummer
    {
        get
        {
            return this._DtzAuftragsnummer;
        }
        set
        {
            this._DtzAuftragsnummer = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string DtzBogennummer
    {
        get
        {
            return this._DtzBogennummer;
        }
        set
        {
            this._DtzBogennummer = value;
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
    public virtual Nullable<bool> IsDtz
    {
        get
        {
            return this._IsDtz;
        }
        set
        {
            this._IsDtz = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual bool KompAS
    {
        get
        {
            return this._KompAS;
        }
        set
        {
            this._KompAS = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> Kursabschnitt
    {
        get
        {
            return this._Kursabschnitt;
        }
        set
        {
            this._Kursabschnitt = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> Kursart
    {
        get
        {
            return this._Kursart;
        }
        set
        {
            this._Kursart = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> Kursausprägung
    {
        get
        {
            return this._Kursausprägung;
        }
        set
        {
            this._Kursausprägung = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Kurskennung
    {
        get
        {
            return this._Kurskennung;
        }
        set
        {
            this._Kurskennung = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<DateTimeOffset> Meldedatum
    {
        get
        {
            return this._Meldedatum;
        }
        set
        {
            this._Meldedatum = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<DateTimeOffset> MeldungDatum
    {
        get
        {
            return this._MeldungDatum;
        }
        set
        {
            this._MeldungDatum = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string MeldungUser
    {
        get
        {
            return this._MeldungUser;
        }
        set
        {
            this._MeldungUser = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual bool MinVergütung
    {
        get
        {
            return this._MinVergütung;
        }
        set
        {
            this._MinVergütung = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> ProduktTeamTeaching
    {
        get
        {
            return this._ProduktTeamTeaching;
        }
        set
        {
            this._ProduktTeamTeaching = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> ProduktTeamTeachingPraxis
    {
        get
        {
            return this._ProduktTeamTeachingPraxis;
        }
        set
        {
            this._ProduktTeamTeachingPraxis = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<DateTimeOffset> Prüfungstag
    {
        get
        {
            return this._Prüfungstag;
        }
        set
        {
            this._Prüfungstag = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<bool> TeilnahmeFahrtkostenmodell
    {
        get
        {
            return this._TeilnahmeFahrtkostenmodell;
        }
        set
        {
            this._TeilnahmeFahrtkostenmodell = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<double> UeGesamt
    {
        get
        {
            return this._UeGesamt;
        }
        set
        {
            this._UeGesamt = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual bool Vergabe
    {
        get
        {
            return this._Vergabe;
        }
        set
        {
            this._Vergabe = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<decimal> VergabeErstattungssatz
    {
        get
        {
            return this._VergabeErstattungssatz;
        }
        set
        {
            this._VergabeErstattungssatz = value;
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
    public virtual Collection<AuftraegeInGeDatenUnterrichtszeiten> Unterrichtszeiten
    {
        get
        {
            return this._Unterrichtszeiten;
        }
        set
        {
            this._Unterrichtszeiten = value;
        }
    }
}
