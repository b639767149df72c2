using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for Teilnahmeverlauf in the schema.
/// </summary>
[Key("ID")]
public partial class Teilnahmeverlauf : BaseEntityType
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Eigenschaften;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _ID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _TeilnehmerID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _Status;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DateTimeOffset _StatusSeit;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private ZeitraumType _Zeitraum;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private ZeitraumType _FoerderZeitraum;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Bemerkungen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private TechDatenType _TechDaten;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _AuftragID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _BetreuerID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _FolgeVonID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _AktuellID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private bool _EmawAktiv;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private bool _JnwAktiv;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private bool _BamfAktiv;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _DebitorID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _DebitorAnsprechpartnerID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _FirmaID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _BetreuungKontaktID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _BetreuungKontaktAnsprechpartnerID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _DokuID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Transaktionen> _Transaktionen = new Collection<Transaktionen>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<AghAbrechnungenTn> _AghAbrechnungen = new Collection<AghAbrechnungenTn>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<AsaAbrechnungenTn> _AsaAbrechnungenTn = new Collection<AsaAbrechnungenTn>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<TeilnehmerEmawDaten> _EmawDaten = new Collection<TeilnehmerEmawDaten>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Teilnehmerprofil _Teilnehmerprofil;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<FilterfelderTn> _FilterfelderTnEintraege = new Collection<FilterfelderTn>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<TeilnehmerfilterReg> _Teilnehmergruppen = new Collection<TeilnehmerfilterReg>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Jobnetzwerk> _Jobnetzwerk = new Collection<Jobnetzwerk>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Aktivierung> _Aktivierung = new Collection<Aktivierung>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Arbeitszeiten> _Arbeitszeiten = new Collection<Arbeitszeiten>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Auftraege _Auftrag;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private FirmenBase _Firma;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Kontakte _BetreuungKontakt;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private KontakteAnsprechpartner _BetreuungKontaktAnsprechpartner;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private KontakteAnsprechpartner _DebitorAnsprechpartner;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Kontingente> _Kontingente = new Collection<Kontingente>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Mitarbeiter _Betreuer;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private PersonenBase _Teilnehmer;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Teilnahmeverlauf _Aktuell;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Teilnahmeverlauf> _AktuellRev = new Collection<Teilnahmeverlauf>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<TeilnahmeverlaufsStufen> _Qualifizierungsstufen = new Collection<TeilnahmeverlaufsStufen>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<TeilnehmerZustaendigkeiten> _Zustaendigkeiten = new Collection<TeilnehmerZustaendigkeiten>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Urlaub> _Urlaub = new Collection<Urlaub>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Zeiterfassungskonten> _Zeiterfassungskonten = new Collection<Zeiterfassungskonten>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private AuftraegeDebitoren _Debitor;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<FahrkostenlistenTn> _FahrkostenlistenTn = new Collection<FahrkostenlistenTn>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<GeldtransferlistenBuchungen> _GeldtransferlistenBuchungen = new Collection<GeldtransferlistenBuchungen>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<AnwesenheitAUB> _AuBescheinigungen = new Collection<AnwesenheitAUB>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<AnwesenheitTn> _Anwesenheit = new Collection<AnwesenheitTn>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<BausteineTn> _Bausteine = new Collection<BausteineTn>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Berichte> _Berichte = new Collection<Berichte>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<BerufsdatenAusbildungen> _BerufsdatenAusbildungen = new Collection<BerufsdatenAusbildungen>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<EintraegeBase> _Eintraege = new Collection<EintraegeBase>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Feinziele> _Feinziele = new Collection<Feinziele>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Formulare> _Formulare = new Collection<Formulare>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Leistungen> _Leistungen = new Collection<Leistungen>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Massnahmeergebnisse> _Massnahmeergebnisse = new Collection<Massnahmeergebnisse>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<MaßnahmeergebnisseWeitereEntwicklung> _MaßnahmeergebnisseWeitereEntwicklung = new Collection<MaßnahmeergebnisseWeitereEntwicklung>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<MassnahmeplanungTn> _Massnahmeplanung = new Collection<MassnahmeplanungTn>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Massnahmeziele _Massnahmeziele;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Praktika> _Praktika = new Collection<Praktika>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<ProfilingTn> _Profiling = new Collection<ProfilingTn>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Pruefungsergebnisse> _Pruefungsergebnisse = new Collection<Pruefungsergebnisse>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<SozialanalyseTnProfile> _Sozialanalyse = new Collection<SozialanalyseTnProfile>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private TeilnehmerMaßnahmedaten _Maßnahmedaten;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Testergebnisse> _Testergebnisse = new Collection<Testergebnisse>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<UnterrichteTnReg> _UnterrichteTnReg = new Collection<UnterrichteTnReg>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Unterrichtsdurchführung> _Unterrichtsdurchfuehrung = new Collection<Unterrichtsdurchführung>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Unterrichtsplanung> _Unterrichtsplanung = new Collection<Unterrichtsplanung>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<VitaCheckTn> _VitaCheck = new Collection<VitaCheckTn>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Zeugnisse> _Zeugnisse = new Collection<Zeugnisse>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Zielvereinbarungen> _Zielvereinbarungen = new Collection<Zielvereinbarungen>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Berichtshefte> _Berichtshefte = new Collection<Berichtshefte>();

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
    public virtual Nullable<int> TeilnehmerID
    {
        get
        {
            return this._TeilnehmerID;
        }
        set
        {
            this._TeilnehmerID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int Status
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
    public virtual DateTimeOffset StatusSeit
    {
        get
        {
            return this._StatusSeit;
        }
        set
        {
            this._StatusSeit = value;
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
    public virtual ZeitraumType FoerderZeitraum
    {
        get
        {
            return this._FoerderZeitraum;
        }
        set
        {
            this._FoerderZeitraum = value;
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
    public virtual Nullable<int> AuftragID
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
    public virtual Nullable<int> BetreuerID
    {
        get
        {
            return this._BetreuerID;
        }
        set
        {
            this._BetreuerID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> FolgeVonID
    {
        get
        {
            return this._FolgeVonID;
        }
        set
        {
            this._FolgeVonID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> AktuellID
    {
        get
        {
            return this._AktuellID;
        }
        set
        {
            this._AktuellID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual bool EmawAktiv
    {
        get
        {
            return this._EmawAktiv;
        }
        set
        {
            this._EmawAktiv = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual bool JnwAktiv
    {
        get
        {
            return this._JnwAktiv;
        }
        set
        {
            this._JnwAktiv = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual bool BamfAktiv
    {
        get
        {
            return this._BamfAktiv;
        }
        set
        {
            this._BamfAktiv = value;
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
    public virtual Nullable<int> DebitorAnsprechpartnerID
    {
        get
        {
            return this._DebitorAnsprechpartnerID;
        }
        set
        {
            this._DebitorAnsprechpartnerID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> FirmaID
    {
        get
        {
            return this._FirmaID;
        }
        set
        {
            this._FirmaID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> BetreuungKontaktID
    {
        get
        {
            return this._BetreuungKontaktID;
        }
        set
        {
            this._BetreuungKontaktID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> BetreuungKontaktAnsprechpartnerID
    {
        get
        {
            return this._BetreuungKontaktAnsprechpartnerID;
        }
        set
        {
            this._BetreuungKontaktAnsprechpartnerID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> DokuID
    {
        get
        {
            return this._DokuID;
        }
        set
        {
            this._DokuID = value;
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
    public virtual Collection<AghAbrechnungenTn> AghAbrechnungen
    {
        get
        {
            return this._AghAbrechnungen;
        }
        set
        {
            this._AghAbrechnungen = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<AsaAbrechnungenTn> AsaAbrechnungenTn
    {
        get
        {
            return this._AsaAbrechnungenTn;
        }
        set
        {
            this._AsaAbrechnungenTn = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<TeilnehmerEmawDaten> EmawDaten
    {
        get
        {
            return this._EmawDaten;
        }
        set
        {
            this._EmawDaten = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Teilnehmerprofil Teilnehmerprofil
    {
        get
        {
            return this._Teilnehmerprofil;
        }
        set
        {
            this._Teilnehmerprofil = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<FilterfelderTn> FilterfelderTnEintraege
    {
        get
        {
            return this._FilterfelderTnEintraege;
        }
        set
        {
            this._FilterfelderTnEintraege = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<TeilnehmerfilterReg> Teilnehmergruppen
    {
        get
        {
            return this._Teilnehmergruppen;
        }
        set
        {
            this._Teilnehmergruppen = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Jobnetzwerk> Jobnetzwerk
    {
        get
        {
            return this._Jobnetzwerk;
        }
        set
        {
            this._Jobnetzwerk = value;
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
    public virtual Collection<Arbeitszeiten> Arbeitszeiten
    {
        get
        {
            return this._Arbeitszeiten;
        }
        set
        {
            this._Arbeitszeiten = value;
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
    public virtual FirmenBase Firma
    {
        get
        {
            return this._Firma;
        }
        set
        {
            this._Firma = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Kontakte BetreuungKontakt
    {
        get
        {
            return this._BetreuungKontakt;
        }
        set
        {
            this._BetreuungKontakt = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual KontakteAnsprechpartner BetreuungKontaktAnsprechpartner
    {
        get
        {
            return this._BetreuungKontaktAnsprechpartner;
        }
        set
        {
            this._BetreuungKontaktAnsprechpartner = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual KontakteAnsprechpartner DebitorAnsprechpartner
    {
        get
        {
            return this._DebitorAnsprechpartner;
        }
        set
        {
            this._DebitorAnsprechpartner = value;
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
    public virtual Mitarbeiter Betreuer
    {
        get
        {
            return this._Betreuer;
        }
        set
        {
            this._Betreuer = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual PersonenBase Teilnehmer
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
    public virtual Teilnahmeverlauf Aktuell
    {
        get
        {
            return this._Aktuell;
        }
        set
        {
            this._Aktuell = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Teilnahmeverlauf> AktuellRev
    {
        get
        {
            return this._AktuellRev;
        }
        set
        {
            this._AktuellRev = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<TeilnahmeverlaufsStufen> Qualifizierungsstufen
    {
        get
        {
            return this._Qualifizierungsstufen;
        }
        set
        {
            this._Qualifizierungsstufen = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<TeilnehmerZustaendigkeiten> Zustaendigkeiten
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

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Urlaub> Urlaub
    {
        get
        {
            return this._Urlaub;
        }
        set
        {
            this._Urlaub = value;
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

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual AuftraegeDebitoren Debitor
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
    public virtual Collection<GeldtransferlistenBuchungen> GeldtransferlistenBuchungen
    {
        get
        {
            return this._GeldtransferlistenBuchungen;
        }
        set
        {
            this._GeldtransferlistenBuchungen = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<AnwesenheitAUB> AuBescheinigungen
    {
        get
        {
            return this._AuBescheinigungen;
        }
        set
        {
            this._AuBescheinigungen = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<AnwesenheitTn> Anwesenheit
    {
        get
        {
            return this._Anwesenheit;
        }
        set
        {
            this._Anwesenheit = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<BausteineTn> Bausteine
    {
        get
        {
            return this._Bausteine;
        }
        set
        {
            this._Bausteine = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Berichte> Berichte
    {
        get
        {
            return this._Berichte;
        }
        set
        {
            this._Berichte = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<BerufsdatenAusbildungen> BerufsdatenAusbildungen
    {
        get
        {
            return this._BerufsdatenAusbildungen;
        }
        set
        {
            this._BerufsdatenAusbildungen = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<EintraegeBase> Eintraege
    {
        get
        {
            return this._Eintraege;
        }
        set
        {
            this._Eintraege = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Feinziele> Feinziele
    {
        get
        {
            return this._Feinziele;
        }
        set
        {
            this._Feinziele = value;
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
    public virtual Collection<Massnahmeergebnisse> Massnahmeergebnisse
    {
        get
        {
            return this._Massnahmeergebnisse;
        }
        set
        {
            this._Massnahmeergebnisse = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<MaßnahmeergebnisseWeitereEntwicklung> MaßnahmeergebnisseWeitereEntwicklung
    {
        get
        {
            return this._MaßnahmeergebnisseWeitereEntwicklung;
        }
        set
        {
            this._MaßnahmeergebnisseWeitereEntwicklung = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<MassnahmeplanungTn> Massnahmeplanung
    {
        get
        {
            return this._Massnahmeplanung;
        }
        set
        {
            this._Massnahmeplanung = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Massnahmeziele Massnahmeziele
    {
        get
        {
            return this._Massnahmeziele;
        }
        set
        {
            this._Massnahmeziele = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Praktika> Praktika
    {
        get
        {
            return this._Praktika;
        }
        set
        {
            this._Praktika = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<ProfilingTn> Profiling
    {
        get
        {
            return this._Profiling;
        }
        set
        {
            this._Profiling = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Pruefungsergebnisse> Pruefungsergebnisse
    {
        get
        {
            return this._Pruefungsergebnisse;
        }
        set
        {
            this._Pruefungsergebnisse = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<SozialanalyseTnProfile> Sozialanalyse
    {
        get
        {
            return this._Sozialanalyse;
        }
        set
        {
            this._Sozialanalyse = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual TeilnehmerMaßnahmedaten Maßnahmedaten
    {
        get
        {
            return this._Maßnahmedaten;
        }
        set
        {
            this._Maßnahmedaten = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Testergebnisse> Testergebnisse
    {
        get
        {
            return this._Testergebnisse;
        }
        set
        {
            this._Testergebnisse = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<UnterrichteTnReg> UnterrichteTnReg
    {
        get
        {
            return this._UnterrichteTnReg;
        }
        set
        {
            this._UnterrichteTnReg = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Unterrichtsdurchführung> Unterrichtsdurchfuehrung
    {
        get
        {
            return this._Unterrichtsdurchfuehrung;
        }
        set
        {
            this._Unterrichtsdurchfuehrung = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Unterrichtsplanung> Unterrichtsplanung
    {
        get
        {
            return this._Unterrichtsplanung;
        }
        set
        {
            this._Unterrichtsplanung = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<VitaCheckTn> VitaCheck
    {
        get
        {
            return this._VitaCheck;
        }
        set
        {
            this._VitaCheck = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Zeugnisse> Zeugnisse
    {
        get
        {
            return this._Zeugnisse;
        }
        set
        {
            this._Zeugnisse = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Zielvereinbarungen> Zielvereinbarungen
    {
        get
        {
            return this._Zielvereinbarungen;
        }
        set
        {
            this._Zielvereinbarungen = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Berichtshefte> Berichtshefte
    {
        get
        {
            return this._Berichtshefte;
        }
        set
        {
            this._Berichtshefte = value;
        }
    }
}
