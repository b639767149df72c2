using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for Vorgänge in the schema.
/// </summary>
[Key("ID")]
public partial class Vorgänge : BaseEntityType
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Eigenschaften;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _ID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _KundeID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _KundeAnsprechpartnerID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _KundenadresseID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Ansprechpartner;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Titel;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _KontaktartID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Beschreibung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _ZuständigkeitID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _StatusID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _StatuswechselgrundID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<DateTimeOffset> _GeschlossenZeit;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _GeschlossenDurchMaID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Ergebnis;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _Priorität;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _PriletraDatenbankID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private TechDatenType _TechDaten;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _TicketTyp;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<FilterfelderVorgänge> _FilterfelderVorgänge = new Collection<FilterfelderVorgänge>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<VorgangsfilterReg> _VorgangsfilterReg = new Collection<VorgangsfilterReg>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _Reaktionszeit;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _VorgängerTicketID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _NachfolgeTicketID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _ZufriedenheitTicketEröffnung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _ZufriedenheitTicketAbschluss;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _ZufriedenheitLautKunde;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private PriletraVerträgeDatenbanken _PriletraDatenbank;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private FirmenAdressen _Kundenadresse;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private FirmenBase _Kunde;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Mitarbeiter _Zuständigkeit;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private PersonenBase _KundeAnsprechpartner;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<KbDokumenteVorgänge> _KbDokumente = new Collection<KbDokumenteVorgänge>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<VorgängeArbeitsschritte> _Arbeitsschritte = new Collection<VorgängeArbeitsschritte>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private VorgängeKontaktarten _Kontaktart;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<VorgängeOutlookConversations> _OutlookConversations = new Collection<VorgängeOutlookConversations>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private VorgängeStatus _Status;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private VorgängeStatuswechselGründe _Statuswechselgrund;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<VorgängeWiedervorlage> _Wiedervorlagen = new Collection<VorgängeWiedervorlage>();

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
    public virtual int KundeID
    {
        get
        {
            return this._KundeID;
        }
        set
        {
            this._KundeID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> KundeAnsprechpartnerID
    {
        get
        {
            return this._KundeAnsprechpartnerID;
        }
        set
        {
            this._KundeAnsprechpartnerID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> KundenadresseID
    {
        get
        {
            return this._KundenadresseID;
        }
        set
        {
            this._KundenadresseID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Ansprechpartner
    {
        get
        {
            return this._Ansprechpartner;
        }
        set
        {
            this._Ansprechpartner = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Titel
    {
        get
        {
            return this._Titel;
        }
        set
        {
            this._Titel = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int KontaktartID
    {
        get
        {
            return this._KontaktartID;
        }
        set
        {
            this._KontaktartID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Beschreibung
    {
        get
        {
            return this._Beschreibung;
        }
        set
        {
            this._Beschreibung = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int ZuständigkeitID
    {
        get
        {
            return this._ZuständigkeitID;
        }
        set
        {
            this._ZuständigkeitID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int StatusID
    {
        get
        {
            return this._StatusID;
        }
        set
        {
            this._StatusID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int StatuswechselgrundID
    {
        get
        {
            return this._StatuswechselgrundID;
        }
        set
        {
            this._StatuswechselgrundID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<DateTimeOffset> GeschlossenZeit
    {
        get
        {
            return this._GeschlossenZeit;
        }
        set
        {
            this._GeschlossenZeit = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> GeschlossenDurchMaID
    {
        get
        {
            return this._GeschlossenDurchMaID;
        }
        set
        {
            this._GeschlossenDurchMaID = value;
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
    public virtual int Priorität
    {
        get
        {
            return this._Priorität;
        }
        set
        {
            this._Priorität = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> PriletraDatenbankID
    {
        get
        {
            return this._PriletraDatenbankID;
        }
        set
        {
            this._PriletraDatenbankID = value;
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
    public virtual Nullable<int> TicketTyp
    {
        get
        {
            return this._TicketTyp;
        }
        set
        {
            this._TicketTyp = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<FilterfelderVorgänge> FilterfelderVorgänge
    {
        get
        {
            return this._FilterfelderVorgänge;
        }
        set
        {
            this._FilterfelderVorgänge = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<VorgangsfilterReg> VorgangsfilterReg
    {
        get
        {
            return this._VorgangsfilterReg;
        }
        set
        {
            this._VorgangsfilterReg = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> Reaktionszeit
    {
        get
        {
            return this._Reaktionszeit;
        }
        set
        {
            this._Reaktionszeit = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> VorgängerTicketID
    {
        get
        {
            return this._VorgängerTicketID;
        }
        set
        {
            this._VorgängerTicketID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> NachfolgeTicketID
    {
        get
        {
            return this._NachfolgeTicketID;
        }
        set
        {
            this._NachfolgeTicketID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> ZufriedenheitTicketEröffnung
    {
        get
        {
            return this._ZufriedenheitTicketEröffnung;
        }
        set
        {
            this._ZufriedenheitTicketEröffnung = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> ZufriedenheitTicketAbschluss
    {
        get
        {
            return this._ZufriedenheitTicketAbschluss;
        }
        set
        {
            this._ZufriedenheitTicketAbschluss = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> ZufriedenheitLautKunde
    {
        get
        {
            return this._ZufriedenheitLautKunde;
        }
        set
        {
            this._ZufriedenheitLautKunde = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual PriletraVerträgeDatenbanken PriletraDatenbank
    {
        get
        {
            return this._PriletraDatenbank;
        }
        set
        {
            this._PriletraDatenbank = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual FirmenAdressen Kundenadresse
    {
        get
        {
            return this._Kundenadresse;
        }
        set
        {
            this._Kundenadresse = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual FirmenBase Kunde
    {
        get
        {
            return this._Kunde;
        }
        set
        {
            this._Kunde = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Mitarbeiter Zuständigkeit
    {
        get
        {
            return this._Zuständigkeit;
        }
        set
        {
            this._Zuständigkeit = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual PersonenBase KundeAnsprechpartner
    {
        get
        {
            return this._KundeAnsprechpartner;
        }
        set
        {
            this._KundeAnsprechpartner = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<KbDokumenteVorgänge> KbDokumente
    {
        get
        {
            return this._KbDokumente;
        }
        set
        {
            this._KbDokumente = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<VorgängeArbeitsschritte> Arbeitsschritte
    {
        get
        {
            return this._Arbeitsschritte;
        }
        set
        {
            this._Arbeitsschritte = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual VorgängeKontaktarten Kontaktart
    {
        get
        {
            return this._Kontaktart;
        }
        set
        {
            this._Kontaktart = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<VorgängeOutlookConversations> OutlookConversations
    {
        get
        {
            return this._OutlookConversations;
        }
        set
        {
            this._OutlookConversations = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual VorgängeStatus Status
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
    public virtual VorgängeStatuswechselGründe Statuswechselgrund
    {
        get
        {
            return this._Statuswechselgrund;
        }
        set
        {
            this._Statuswechselgrund = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<VorgängeWiedervorlage> Wiedervorlagen
    {
        get
        {
            return this._Wiedervorlagen;
        }
        set
        {
            this._Wiedervorlagen = value;
        }
    }
}
