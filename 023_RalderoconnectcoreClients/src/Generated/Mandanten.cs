using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for Mandanten in the schema.
/// </summary>
public partial class Mandanten : FirmenBase
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _FreistellungGültigkeitsart;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<bool> _Freistellungsbescheid;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<DateTimeOffset> _FreistellungsbescheidDatum;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Geschäftszweck;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<DateTimeOffset> _Gründungsdatum;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private bool _IstBg;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private bool _IstInterneBg;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _SeltaniaDBNr;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _SeltaniaKundenNr;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Registergericht;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Registernummer;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private ZeitraumType _Freistellungszeitraum;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<AccessRights> _AccessRights = new Collection<AccessRights>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Aktivierung> _Aktivierung = new Collection<Aktivierung>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Angebote> _Angebote = new Collection<Angebote>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<AnwesenheitsschluesselMandanten> _Anwesenheitsschluessel = new Collection<AnwesenheitsschluesselMandanten>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Auftraege> _Auftraege = new Collection<Auftraege>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Ausschreibungen> _Ausschreibungen = new Collection<Ausschreibungen>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Beendigungsgruende> _Beendigungsgründe = new Collection<Beendigungsgruende>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Berichtsprofile> _Berichtsprofile = new Collection<Berichtsprofile>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Berufsfelder> _Berufsfelder = new Collection<Berufsfelder>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Dokumententypen> _Dokumententypen = new Collection<Dokumententypen>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Dokumentkategorien> _Dokumentkategorien = new Collection<Dokumentkategorien>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<EinträgeThemen> _EinträgeThemen = new Collection<EinträgeThemen>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<EntryCategories> _EntryCategories = new Collection<EntryCategories>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Ereignisse> _EmawEreignisse = new Collection<Ereignisse>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Export> _Exporte = new Collection<Export>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Fälle> _Fälle = new Collection<Fälle>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Feiertage> _Feiertage = new Collection<Feiertage>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<FilterCategoriesBase> _FilterCategories = new Collection<FilterCategoriesBase>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Filterfelder> _Filterfelder = new Collection<Filterfelder>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Formularvorlagen> _Formularvorlagen = new Collection<Formularvorlagen>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<GästeReg> _GästeReg = new Collection<GästeReg>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Geldtransferlisten> _Geldtransferlisten = new Collection<Geldtransferlisten>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<GeldtransferlistenProfile> _GeldtransferlistenProfile = new Collection<GeldtransferlistenProfile>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Geräte> _Geraete = new Collection<Geräte>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Kompetenzen> _Kompetenzen = new Collection<Kompetenzen>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Kontakte> _Kontakte = new Collection<Kontakte>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Kostenpauschalen> _Kostenpauschalen = new Collection<Kostenpauschalen>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Lehrmittel> _Lehrmittel = new Collection<Lehrmittel>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Lehrpläne> _Lehrpläne = new Collection<Lehrpläne>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Leistungsarten> _Leistungsarten = new Collection<Leistungsarten>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<MandantAccess> _MandantAccess = new Collection<MandantAccess>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<MandantenBgRegistration> _BgMitglieder = new Collection<MandantenBgRegistration>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<MandantenBgRegistration> _MitgliedInBg = new Collection<MandantenBgRegistration>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Mitarbeiter> _Mitarbeiter = new Collection<Mitarbeiter>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Mitglieder> _Mitglieder = new Collection<Mitglieder>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Positionen> _Positionen = new Collection<Positionen>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Produktgruppen> _Produktgruppens = new Collection<Produktgruppen>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Rechnungen> _Rechnungen = new Collection<Rechnungen>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Rechnungskonfig> _Rechnungskonfig = new Collection<Rechnungskonfig>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<RechnungsvorlageGruppen> _RechnungsvorlageGruppen = new Collection<RechnungsvorlageGruppen>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Referenznummerarten> _Referenznummerarten = new Collection<Referenznummerarten>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Ressourcenarten> _Ressourcenarten = new Collection<Ressourcenarten>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Sendeaufträge> _Sendeaufträge = new Collection<Sendeaufträge>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Sozialanalyseprofile> _Sozialanalyseprofile = new Collection<Sozialanalyseprofile>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Steuerarten> _Steuerarten = new Collection<Steuerarten>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Teams> _Teams = new Collection<Teams>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Teilnehmer> _Teilnehmer = new Collection<Teilnehmer>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<TeilnehmerFilterzuordnung> _TeilnehmerFilterzuordnung = new Collection<TeilnehmerFilterzuordnung>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Telefonjournal> _TelefonjournalMandant = new Collection<Telefonjournal>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<TnListenProfile> _TnListenProfile = new Collection<TnListenProfile>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<UnterrichteKategorien> _UnterrichteKategorien = new Collection<UnterrichteKategorien>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Verbleibsgruende> _Verbleibsgründe = new Collection<Verbleibsgruende>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Vertragsarten> _Vertragsarten = new Collection<Vertragsarten>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<VitaCheckVorlagen> _VitaCheckVorlagen = new Collection<VitaCheckVorlagen>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<VorgängeKontaktarten> _VorgängeKontaktarten = new Collection<VorgängeKontaktarten>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<VorgängeStatus> _VorgängeStatus = new Collection<VorgängeStatus>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Wirtschaftsjahre> _Wirtschaftsjahre = new Collection<Wirtschaftsjahre>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Zeiterfassungsarten> _Zeiterfassungsarten = new Collection<Zeiterfassungsarten>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Zustaendigkeiten> _Zustaendigkeiten = new Collection<Zustaendigkeiten>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string FreistellungGültigkeitsart
    {
        get
        {
            return this._FreistellungGültigkeitsart;
        }
        set
        {
            this._FreistellungGültigkeitsart = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<bool> Freistellungsbescheid
    {
        get
        {
            return this._Freistellungsbescheid;
        }
        set
        {
            this._Freistellungsbescheid = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<DateTimeOffset> FreistellungsbescheidDatum
    {
        get
        {
            return this._FreistellungsbescheidDatum;
        }
        set
        {
            this._FreistellungsbescheidDatum = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Geschäftszweck
    {
        get
        {
            return this._Geschäftszweck;
        }
        set
        {
            this._Geschäftszweck = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<DateTimeOffset> Gründungsdatum
    {
        get
        {
            return this._Gründungsdatum;
        }
        set
        {
            this._Gründungsdatum = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual bool IstBg
    {
        get
        {
            return this._IstBg;
        }
        set
        {
            this._IstBg = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual bool IstInterneBg
    {
        get
        {
            return this._IstInterneBg;
        }
        set
        {
            this._IstInterneBg = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> SeltaniaDBNr
    {
        get
        {
            return this._SeltaniaDBNr;
        }
        set
        {
            this._SeltaniaDBNr = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> SeltaniaKundenNr
    {
        get
        {
            return this._SeltaniaKundenNr;
        }
        set
        {
            this._SeltaniaKundenNr = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Registergericht
    {
        get
        {
            return this._Registergericht;
        }
        set
        {
            this._Registergericht = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Registernummer
    {
        get
        {
            return this._Registernummer;
        }
        set
        {
            this._Registernummer = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual ZeitraumType Freistellungszeitraum
    {
        get
        {
            return this._Freistellungszeitraum;
        }
        set
        {
            this._Freistellungszeitraum = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<AccessRights> AccessRights
    {
        get
        {
            return this._AccessRights;
        }
        set
        {
            this._AccessRights = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Aktivierung> Aktivierung
    {
        get
        {
            return this._Aktivierung;
        }
        set
        {
            this._Aktivierung = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Angebote> Angebote
    {
        get
        {
            return this._Angebote;
        }
        set
        {
            this._Angebote = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<AnwesenheitsschluesselMandanten> Anwesenheitsschluessel
    {
        get
        {
            return this._Anwesenheitsschluessel;
        }
        set
        {
            this._Anwesenheitsschluessel = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Auftraege> Auftraege
    {
        get
        {
            return this._Auftraege;
        }
        set
        {
            this._Auftraege = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Ausschreibungen> Ausschreibungen
    {
        get
        {
            return this._Ausschreibungen;
        }
        set
        {
            this._Ausschreibungen = value;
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
    public virtual Collection<Berichtsprofile> Berichtsprofile
    {
        get
        {
            return this._Berichtsprofile;
        }
        set
        {
            this._Berichtsprofile = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Berufsfelder> Berufsfelder
    {
        get
        {
            return this._Berufsfelder;
        }
        set
        {
            this._Berufsfelder = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Dokumententypen> Dokumententypen
    {
        get
        {
            return this._Dokumententypen;
        }
        set
        {
            this._Dokumententypen = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Dokumentkategorien> Dokumentkategorien
    {
        get
        {
            return this._Dokumentkategorien;
        }
        set
        {
            this._Dokumentkategorien = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<EinträgeThemen> EinträgeThemen
    {
        get
        {
            return this._EinträgeThemen;
        }
        set
        {
            this._EinträgeThemen = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<EntryCategories> EntryCategories
    {
        get
        {
            return this._EntryCategories;
        }
        set
        {
            this._EntryCategories = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Ereignisse> EmawEreignisse
    {
        get
        {
            return this._EmawEreignisse;
        }
        set
        {
            this._EmawEreignisse = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Export> Exporte
    {
        get
        {
            return this._Exporte;
        }
        set
        {
            this._Exporte = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Fälle> Fälle
    {
        get
        {
            return this._Fälle;
        }
        set
        {
            this._Fälle = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Feiertage> Feiertage
    {
        get
        {
            return this._Feiertage;
        }
        set
        {
            this._Feiertage = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<FilterCategoriesBase> FilterCategories
    {
        get
        {
            return this._FilterCategories;
        }
        set
        {
            this._FilterCategories = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Filterfelder> Filterfelder
    {
        get
        {
            return this._Filterfelder;
        }
        set
        {
            this._Filterfelder = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Formularvorlagen> Formularvorlagen
    {
        get
        {
            return this._Formularvorlagen;
        }
        set
        {
            this._Formularvorlagen = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<GästeReg> GästeReg
    {
        get
        {
            return this._GästeReg;
        }
        set
        {
            this._GästeReg = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Geldtransferlisten> Geldtransferlisten
    {
        get
        {
            return this._Geldtransferlisten;
        }
        set
        {
            this._Geldtransferlisten = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<GeldtransferlistenProfile> GeldtransferlistenProfile
    {
        get
        {
            return this._GeldtransferlistenProfile;
        }
        set
        {
            this._GeldtransferlistenProfile = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Geräte> Geraete
    {
        get
        {
            return this._Geraete;
        }
        set
        {
            this._Geraete = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Kompetenzen> Kompetenzen
    {
        get
        {
            return this._Kompetenzen;
        }
        set
        {
            this._Kompetenzen = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Kontakte> Kontakte
    {
        get
        {
            return this._Kontakte;
        }
        set
        {
            this._Kontakte = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Kostenpauschalen> Kostenpauschalen
    {
        get
        {
            return this._Kostenpauschalen;
        }
        set
        {
            this._Kostenpauschalen = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Lehrmittel> Lehrmittel
    {
        get
        {
            return this._Lehrmittel;
        }
        set
        {
            this._Lehrmittel = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Lehrpläne> Lehrpläne
    {
        get
        {
            return this._Lehrpläne;
        }
        set
        {
            this._Lehrpläne = value;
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
    public virtual Collection<MandantAccess> MandantAccess
    {
        get
        {
            return this._MandantAccess;
        }
        set
        {
            this._MandantAccess = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<MandantenBgRegistration> BgMitglieder
    {
        get
        {
            return this._BgMitglieder;
        }
        set
        {
            this._BgMitglieder = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<MandantenBgRegistration> MitgliedInBg
    {
        get
        {
            return this._MitgliedInBg;
        }
        set
        {
            this._MitgliedInBg = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Mitarbeiter> Mitarbeiter
    {
        get
        {
            return this._Mitarbeiter;
        }
        set
        {
            this._Mitarbeiter = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Mitglieder> Mitglieder
    {
        get
        {
            return this._Mitglieder;
        }
        set
        {
            this._Mitglieder = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Positionen> Positionen
    {
        get
        {
            return this._Positionen;
        }
        set
        {
            this._Positionen = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Produktgruppen> Produktgruppens
    {
        get
        {
            return this._Produktgruppens;
        }
        set
        {
            this._Produktgruppens = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Rechnungen> Rechnungen
    {
        get
        {
            return this._Rechnungen;
        }
        set
        {
            this._Rechnungen = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Rechnungskonfig> Rechnungskonfig
    {
        get
        {
            return this._Rechnungskonfig;
        }
        set
        {
            this._Rechnungskonfig = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<RechnungsvorlageGruppen> RechnungsvorlageGruppen
    {
        get
        {
            return this._RechnungsvorlageGruppen;
        }
        set
        {
            this._RechnungsvorlageGruppen = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Referenznummerarten> Referenznummerarten
    {
        get
        {
            return this._Referenznummerarten;
        }
        set
        {
            this._Referenznummerarten = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Ressourcenarten> Ressourcenarten
    {
        get
        {
            return this._Ressourcenarten;
        }
        set
        {
            this._Ressourcenarten = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Sendeaufträge> Sendeaufträge
    {
        get
        {
            return this._Sendeaufträge;
        }
        set
        {
            this._Sendeaufträge = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Sozialanalyseprofile> Sozialanalyseprofile
    {
        get
        {
            return this._Sozialanalyseprofile;
        }
        set
        {
            this._Sozialanalyseprofile = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Steuerarten> Steuerarten
    {
        get
        {
            return this._Steuerarten;
        }
        set
        {
            this._Steuerarten = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Teams> Teams
    {
        get
        {
            return this._Teams;
        }
        set
        {
            this._Teams = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Teilnehmer> Teilnehmer
    {
        get
        {
            return this._Teilnehmer;
        }
        set
        {
            this._Teilnehmer = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<TeilnehmerFilterzuordnung> TeilnehmerFilterzuordnung
    {
        get
        {
            return this._TeilnehmerFilterzuordnung;
        }
        set
        {
            this._TeilnehmerFilterzuordnung = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Telefonjournal> TelefonjournalMandant
    {
        get
        {
            return this._TelefonjournalMandant;
        }
        set
        {
            this._TelefonjournalMandant = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<TnListenProfile> TnListenProfile
    {
        get
        {
            return this._TnListenProfile;
        }
        set
        {
            this._TnListenProfile = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<UnterrichteKategorien> UnterrichteKategorien
    {
        get
        {
            return this._UnterrichteKategorien;
        }
        set
        {
            this._UnterrichteKategorien = value;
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

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Vertragsarten> Vertragsarten
    {
        get
        {
            return this._Vertragsarten;
        }
        set
        {
            this._Vertragsarten = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<VitaCheckVorlagen> VitaCheckVorlagen
    {
        get
        {
            return this._VitaCheckVorlagen;
        }
        set
        {
            this._VitaCheckVorlagen = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<VorgängeKontaktarten> VorgängeKontaktarten
    {
        get
        {
            return this._VorgängeKontaktarten;
        }
        set
        {
            this._VorgängeKontaktarten = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<VorgängeStatus> VorgängeStatus
    {
        get
        {
            return this._VorgängeStatus;
        }
        set
        {
            this._VorgängeStatus = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Wirtschaftsjahre> Wirtschaftsjahre
    {
        get
        {
            return this._Wirtschaftsjahre;
        }
        set
        {
            this._Wirtschaftsjahre = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Zeiterfassungsarten> Zeiterfassungsarten
    {
        get
        {
            return this._Zeiterfassungsarten;
        }
        set
        {
            this._Zeiterfassungsarten = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Zustaendigkeiten> Zustaendigkeiten
    {
        get
        {
            return this._Zustaendigkeiten;
        }
        set
        {
            this._Zustaendigkeiten = value;
        }
    }
}
