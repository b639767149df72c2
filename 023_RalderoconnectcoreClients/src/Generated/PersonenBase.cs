using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for PersonenBase in the schema.
/// </summary>
[Key("ID")]
public partial class PersonenBase : BaseEntityType
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _ID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Abteilung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Ausweisnummer;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Bemerkungen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Eigenschaften;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<DateTimeOffset> _Geburtsdatum;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Geburtsname;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Geburtsort;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _Geschlecht;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private bool _IstStaatenlos;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _PositionID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _VorgesetzteAbteilungID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _VorgesetztePersonID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<AccessRights> _AccessRights = new Collection<AccessRights>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<AdressenTelefonIndex> _TelefonIndexPerson = new Collection<AdressenTelefonIndex>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Aktivierung> _Aktivierung = new Collection<Aktivierung>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Bankverbindungen> _Bankverbindungen = new Collection<Bankverbindungen>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Mitgliedsbeiträge> _Mitgliedsbeiträge = new Collection<Mitgliedsbeiträge>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Berufsdaten _Berufsdaten;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Beziehungen> _PersonenBeziehungen1 = new Collection<Beziehungen>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Beziehungen> _PersonenBeziehungen2 = new Collection<Beziehungen>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Buchungen> _Buchungen = new Collection<Buchungen>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<FahrkostenlistenTn> _FahrkostenlistenTn = new Collection<FahrkostenlistenTn>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Formulare> _Formulare = new Collection<Formulare>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Kontingente> _Kontingente = new Collection<Kontingente>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Leistungen> _Leistungen = new Collection<Leistungen>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private MedDat _MedizinischeDaten;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<MedDatZuständigkeiten> _MedDatZuständigkeiten = new Collection<MedDatZuständigkeiten>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<MietobjekteAufgaben> _MietobjekteAufgaben = new Collection<MietobjekteAufgaben>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Mitgliedschaften> _MitgliedschaftenKostenträgerPerson = new Collection<Mitgliedschaften>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Mitgliedschaften> _Mitgliedschaften = new Collection<Mitgliedschaften>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private NameType _Name;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<PersonenAdressen> _Adressen = new Collection<PersonenAdressen>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Positionen _Position;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private FirmenAbteilungen _VorgesetzteAbteilung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<PersonenFirmenadressenReg> _PersonenFirmenadressenReg = new Collection<PersonenFirmenadressenReg>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private PersonenInfos _Infos;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Rechnungen> _Rechnungen = new Collection<Rechnungen>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Referenznummern> _Referenznummern = new Collection<Referenznummern>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Reisende> _Reisende = new Collection<Reisende>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Ressourcen> _DebitorAnsprechpartnerRessourcen = new Collection<Ressourcen>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Ressourcen> _DebitorPersonRessourcen = new Collection<Ressourcen>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Ressourcen> _KreditorAnsprechpartnerRessourcen = new Collection<Ressourcen>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Ressourcen> _Ressourcen = new Collection<Ressourcen>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Schuldaten _Schuldaten;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Sprachkenntnisse> _Sprachkenntnisse = new Collection<Sprachkenntnisse>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Staatsangehörigkeiten> _Staatsangehörigkeiten = new Collection<Staatsangehörigkeiten>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<TeamZuordnung> _Teamzuordnung = new Collection<TeamZuordnung>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Teilnahmeverlauf> _Registrierungen = new Collection<Teilnahmeverlauf>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private TeilnehmerFotos _Foto;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Telefonjournal> _Telefonjournal = new Collection<Telefonjournal>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Transaktionen> _Transaktionen = new Collection<Transaktionen>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Unterrichte> _Unterrichte = new Collection<Unterrichte>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<UnterrichteKlassenbuch> _UnterrichteKlassenbuch = new Collection<UnterrichteKlassenbuch>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Unterrichtsdurchführung> _Unterrichtsdurchführung = new Collection<Unterrichtsdurchführung>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private User _User;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<VerträgeZuständigkeiten> _VerträgeZuständigkeiten = new Collection<VerträgeZuständigkeiten>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<VorgängeArbeitsschritte> _VorgängeArbeitsschritteFeedbackAP = new Collection<VorgängeArbeitsschritte>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Vorgänge> _Vorgänge = new Collection<Vorgänge>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Zeiterfassungskonten> _Zeiterfassungskonten = new Collection<Zeiterfassungskonten>();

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
    public virtual string Abteilung
    {
        get
        {
            return this._Abteilung;
        }
        set
        {
            this._Abteilung = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Ausweisnummer
    {
        get
        {
            return this._Ausweisnummer;
        }
        set
        {
            this._Ausweisnummer = value;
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
    public virtual Nullable<DateTimeOffset> Geburtsdatum
    {
        get
        {
            return this._Geburtsdatum;
        }
        set
        {
            this._Geburtsdatum = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Geburtsname
    {
        get
        {
            return this._Geburtsname;
        }
        set
        {
            this._Geburtsname = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Geburtsort
    {
        get
        {
            return this._Geburtsort;
        }
        set
        {
            this._Geburtsort = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> Geschlecht
    {
        get
        {
            return this._Geschlecht;
        }
        set
        {
            this._Geschlecht = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual bool IstStaatenlos
    {
        get
        {
            return this._IstStaatenlos;
        }
        set
        {
            this._IstStaatenlos = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> PositionID
    {
        get
        {
            return this._PositionID;
        }
        set
        {
            this._PositionID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> VorgesetzteAbteilungID
    {
        get
        {
            return this._VorgesetzteAbteilungID;
        }
        set
        {
            this._VorgesetzteAbteilungID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> VorgesetztePersonID
    {
        get
        {
            return this._VorgesetztePersonID;
        }
        set
        {
            this._VorgesetztePersonID = value;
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
    public virtual Collection<AdressenTelefonIndex> TelefonIndexPerson
    {
        get
        {
            return this._TelefonIndexPerson;
        }
        set
        {
            this._TelefonIndexPerson = value;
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
    public virtual Collection<Bankverbindungen> Bankverbindungen
    {
        get
        {
            return this._Bankverbindungen;
        }
        set
        {
            this._Bankverbindungen = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Mitgliedsbeiträge> Mitgliedsbeiträge
    {
        get
        {
            return this._Mitgliedsbeiträge;
        }
        set
        {
            this._Mitgliedsbeiträge = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Berufsdaten Berufsdaten
    {
        get
        {
            return this._Berufsdaten;
        }
        set
        {
            this._Berufsdaten = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Beziehungen> PersonenBeziehungen1
    {
        get
        {
            return this._PersonenBeziehungen1;
        }
        set
        {
            this._PersonenBeziehungen1 = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Beziehungen> PersonenBeziehungen2
    {
        get
        {
            return this._PersonenBeziehungen2;
        }
        set
        {
            this._PersonenBeziehungen2 = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Buchungen> Buchungen
    {
        get
        {
            return this._Buchungen;
        }
        set
        {
            this._Buchungen = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<FahrkostenlistenTn> FahrkostenlistenTn
    {
        get
        {
            return this._FahrkostenlistenTn;
        }
        set
        {
            this._FahrkostenlistenTn = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Formulare> Formulare
    {
        get
        {
            return this._Formulare;
        }
        set
        {
            this._Formulare = value;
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
    public virtual Collection<Leistungen> Leistungen
    {
        get
        {
            return this._Leistungen;
        }
        set
        {
            this._Leistungen = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual MedDat MedizinischeDaten
    {
        get
        {
            return this._MedizinischeDaten;
        }
        set
        {
            this._MedizinischeDaten = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<MedDatZuständigkeiten> MedDatZuständigkeiten
    {
        get
        {
            return this._MedDatZuständigkeiten;
        }
        set
        {
            this._MedDatZuständigkeiten = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<MietobjekteAufgaben> MietobjekteAufgaben
    {
        get
        {
            return this._MietobjekteAufgaben;
        }
        set
        {
            this._MietobjekteAufgaben = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Mitgliedschaften> MitgliedschaftenKostenträgerPerson
    {
        get
        {
            return this._MitgliedschaftenKostenträgerPerson;
        }
        set
        {
            this._MitgliedschaftenKostenträgerPerson = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Mitgliedschaften> Mitgliedschaften
    {
        get
        {
            return this._Mitgliedschaften;
        }
        set
        {
            this._Mitgliedschaften = value;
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
    public virtual Collection<PersonenAdressen> Adressen
    {
        get
        {
            return this._Adressen;
        }
        set
        {
            this._Adressen = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Positionen Position
    {
        get
        {
            return this._Position;
        }
        set
        {
            this._Position = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual FirmenAbteilungen VorgesetzteAbteilung
    {
        get
        {
            return this._VorgesetzteAbteilung;
        }
        set
        {
            this._VorgesetzteAbteilung = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<PersonenFirmenadressenReg> PersonenFirmenadressenReg
    {
        get
        {
            return this._PersonenFirmenadressenReg;
        }
        set
        {
            this._PersonenFirmenadressenReg = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual PersonenInfos Infos
    {
        get
        {
            return this._Infos;
        }
        set
        {
            this._Infos = value;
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
    public virtual Collection<Referenznummern> Referenznummern
    {
        get
        {
            return this._Referenznummern;
        }
        set
        {
            this._Referenznummern = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Reisende> Reisende
    {
        get
        {
            return this._Reisende;
        }
        set
        {
            this._Reisende = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Ressourcen> DebitorAnsprechpartnerRessourcen
    {
        get
        {
            return this._DebitorAnsprechpartnerRessourcen;
        }
        set
        {
            this._DebitorAnsprechpartnerRessourcen = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Ressourcen> DebitorPersonRessourcen
    {
        get
        {
            return this._DebitorPersonRessourcen;
        }
        set
        {
            this._DebitorPersonRessourcen = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Ressourcen> KreditorAnsprechpartnerRessourcen
    {
        get
        {
            return this._KreditorAnsprechpartnerRessourcen;
        }
        set
        {
            this._KreditorAnsprechpartnerRessourcen = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Ressourcen> Ressourcen
    {
        get
        {
            return this._Ressourcen;
        }
        set
        {
            this._Ressourcen = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Schuldaten Schuldaten
    {
        get
        {
            return this._Schuldaten;
        }
        set
        {
            this._Schuldaten = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Sprachkenntnisse> Sprachkenntnisse
    {
        get
        {
            return this._Sprachkenntnisse;
        }
        set
        {
            this._Sprachkenntnisse = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Staatsangehörigkeiten> Staatsangehörigkeiten
    {
        get
        {
            return this._Staatsangehörigkeiten;
        }
        set
        {
            this._Staatsangehörigkeiten = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<TeamZuordnung> Teamzuordnung
    {
        get
        {
            return this._Teamzuordnung;
        }
        set
        {
            this._Teamzuordnung = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Teilnahmeverlauf> Registrierungen
    {
        get
        {
            return this._Registrierungen;
        }
        set
        {
            this._Registrierungen = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual TeilnehmerFotos Foto
    {
        get
        {
            return this._Foto;
        }
        set
        {
            this._Foto = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Telefonjournal> Telefonjournal
    {
        get
        {
            return this._Telefonjournal;
        }
        set
        {
            this._Telefonjournal = value;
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
    public virtual Collection<Unterrichte> Unterrichte
    {
        get
        {
            return this._Unterrichte;
        }
        set
        {
            this._Unterrichte = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<UnterrichteKlassenbuch> UnterrichteKlassenbuch
    {
        get
        {
            return this._UnterrichteKlassenbuch;
        }
        set
        {
            this._UnterrichteKlassenbuch = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Unterrichtsdurchführung> Unterrichtsdurchführung
    {
        get
        {
            return this._Unterrichtsdurchführung;
        }
        set
        {
            this._Unterrichtsdurchführung = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual User User
    {
        get
        {
            return this._User;
        }
        set
        {
            this._User = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<VerträgeZuständigkeiten> VerträgeZuständigkeiten
    {
        get
        {
            return this._VerträgeZuständigkeiten;
        }
        set
        {
            this._VerträgeZuständigkeiten = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<VorgängeArbeitsschritte> VorgängeArbeitsschritteFeedbackAP
    {
        get
        {
            return this._VorgängeArbeitsschritteFeedbackAP;
        }
        set
        {
            this._VorgängeArbeitsschritteFeedbackAP = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Vorgänge> Vorgänge
    {
        get
        {
            return this._Vorgänge;
        }
        set
        {
            this._Vorgänge = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Zeiterfassungskonten> Zeiterfassungskonten
    {
        get
        {
            return this._Zeiterfassungskonten;
        }
        set
        {
            this._Zeiterfassungskonten = value;
        }
    }
}
