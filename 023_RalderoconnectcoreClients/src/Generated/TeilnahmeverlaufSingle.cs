using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for TeilnahmeverlaufSingle in the schema.
/// </summary>
public partial class TeilnahmeverlaufSingle : DataServiceQuerySingle<Teilnahmeverlauf>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Transaktionen> _Transaktionen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AghAbrechnungenTn> _AghAbrechnungen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AsaAbrechnungenTn> _AsaAbrechnungenTn;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<TeilnehmerEmawDaten> _EmawDaten;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private TeilnehmerprofilSingle _Teilnehmerprofil;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<FilterfelderTn> _FilterfelderTnEintraege;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<TeilnehmerfilterReg> _Teilnehmergruppen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Jobnetzwerk> _Jobnetzwerk;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Aktivierung> _Aktivierung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Arbeitszeiten> _Arbeitszeiten;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private AuftraegeSingle _Auftrag;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private FirmenBaseSingle _Firma;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private KontakteSingle _BetreuungKontakt;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private KontakteAnsprechpartnerSingle _BetreuungKontaktAnsprechpartner;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private KontakteAnsprechpartnerSingle _DebitorAnsprechpartner;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Kontingente> _Kontingente;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private MitarbeiterSingle _Betreuer;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private PersonenBaseSingle _Teilnehmer;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private TeilnahmeverlaufSingle _Aktuell;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Teilnahmeverlauf> _AktuellRev;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<TeilnahmeverlaufsStufen> _Qualifizierungsstufen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<TeilnehmerZustaendigkeiten> _Zustaendigkeiten;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Urlaub> _Urlaub;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Zeiterfassungskonten> _Zeiterfassungskonten;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private AuftraegeDebitorenSingle _Debitor;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<FahrkostenlistenTn> _FahrkostenlistenTn;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<GeldtransferlistenBuchungen> _GeldtransferlistenBuchungen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AnwesenheitAUB> _AuBescheinigungen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AnwesenheitTn> _Anwesenheit;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<BausteineTn> _Bausteine;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Berichte> _Berichte;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<BerufsdatenAusbildungen> _BerufsdatenAusbildungen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<EintraegeBase> _Eintraege;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Feinziele> _Feinziele;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Formulare> _Formulare;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Leistungen> _Leistungen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Massnahmeergebnisse> _Massnahmeergebnisse;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<MaßnahmeergebnisseWeitereEntwicklung> _MaßnahmeergebnisseWeitereEntwicklung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<MassnahmeplanungTn> _Massnahmeplanung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private MassnahmezieleSingle _Massnahmeziele;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Praktika> _Praktika;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<ProfilingTn> _Profiling;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Pruefungsergebnisse> _Pruefungsergebnisse;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<SozialanalyseTnProfile> _Sozialanalyse;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private TeilnehmerMaßnahmedatenSingle _Maßnahmedaten;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Testergebnisse> _Testergebnisse;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<UnterrichteTnReg> _UnterrichteTnReg;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Unterrichtsdurchführung> _Unterrichtsdurchfuehrung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Unterrichtsplanung> _Unterrichtsplanung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<VitaCheckTn> _VitaCheck;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Zeugnisse> _Zeugnisse;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Zielvereinbarungen> _Zielvereinbarungen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Berichtshefte> _Berichtshefte;

    public TeilnahmeverlaufSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public TeilnahmeverlaufSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public TeilnahmeverlaufSingle(DataServiceQuerySingle<Teilnahmeverlauf> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Transaktionen> Transaktionen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Transaktionen == null))
            {
                this._Transaktionen = Context.CreateQuery<Transaktionen>(GetPath("Transaktionen"));
            }
            return this._Transaktionen;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<AghAbrechnungenTn> AghAbrechnungen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._AghAbrechnungen == null))
            {
                this._AghAbrechnungen = Context.CreateQuery<AghAbrechnungenTn>(GetPath("AghAbrechnungen"));
            }
            return this._AghAbrechnungen;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<AsaAbrechnungenTn> AsaAbrechnungenTn
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._AsaAbrechnungenTn == null))
            {
                this._AsaAbrechnungenTn = Context.CreateQuery<AsaAbrechnungenTn>(GetPath("AsaAbrechnungenTn"));
            }
            return this._AsaAbrechnungenTn;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<TeilnehmerEmawDaten> EmawDaten
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._EmawDaten == null))
            {
                this._EmawDaten = Context.CreateQuery<TeilnehmerEmawDaten>(GetPath("EmawDaten"));
            }
            return this._EmawDaten;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual TeilnehmerprofilSingle Teilnehmerprofil
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Teilnehmerprofil == null))
            {
                this._Teilnehmerprofil = new TeilnehmerprofilSingle(Context, GetPath("Teilnehmerprofil"));
            }
            return this._Teilnehmerprofil;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<FilterfelderTn> FilterfelderTnEintraege
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._FilterfelderTnEintraege == null))
            {
                this._FilterfelderTnEintraege = Context.CreateQuery<FilterfelderTn>(GetPath("FilterfelderTnEintraege"));
            }
            return this._FilterfelderTnEintraege;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<TeilnehmerfilterReg> Teilnehmergruppen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Teilnehmergruppen == null))
            {
                this._Teilnehmergruppen = Context.CreateQuery<TeilnehmerfilterReg>(GetPath("Teilnehmergruppen"));
            }
            return this._Teilnehmergruppen;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Jobnetzwerk> Jobnetzwerk
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Jobnetzwerk == null))
            {
                this._Jobnetzwerk = Context.CreateQuery<Jobnetzwerk>(GetPath("Jobnetzwerk"));
            }
            return this._Jobnetzwerk;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Aktivierung> Aktivierung
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Aktivierung == null))
            {
                this._Aktivierung = Context.CreateQuery<Aktivierung>(GetPath("Aktivierung"));
            }
            return this._Aktivierung;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Arbeitszeiten> Arbeitszeiten
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Arbeitszeiten == null))
            {
                this._Arbeitszeiten = Context.CreateQuery<Arbeitszeiten>(GetPath("Arbeitszeiten"));
            }
            return this._Arbeitszeiten;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual AuftraegeSingle Auftrag
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Auftrag == null))
            {
                this._Auftrag = new AuftraegeSingle(Context, GetPath("Auftrag"));
            }
            return this._Auftrag;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual FirmenBaseSingle Firma
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Firma == null))
            {
                this._Firma = new FirmenBaseSingle(Context, GetPath("Firma"));
            }
            return this._Firma;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual KontakteSingle BetreuungKontakt
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._BetreuungKontakt == null))
            {
                this._BetreuungKontakt = new KontakteSingle(Context, GetPath("BetreuungKontakt"));
            }
            return this._BetreuungKontakt;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual KontakteAnsprechpartnerSingle BetreuungKontaktAnsprechpartner
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._BetreuungKontaktAnsprechpartner == null))
            {
                this._BetreuungKontaktAnsprechpartner = new KontakteAnsprechpartnerSingle(Context, GetPath("BetreuungKontaktAnsprechpartner"));
            }
            return this._BetreuungKontaktAnsprechpartner;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual KontakteAnsprechpartnerSingle DebitorAnsprechpartner
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._DebitorAnsprechpartner == null))
            {
                this._DebitorAnsprechpartner = new KontakteAnsprechpartnerSingle(Context, GetPath("DebitorAnsprechpartner"));
            }
            return this._DebitorAnsprechpartner;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Kontingente> Kontingente
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Kontingente == null))
            {
                this._Kontingente = Context.CreateQuery<Kontingente>(GetPath("Kontingente"));
            }
            return this._Kontingente;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual MitarbeiterSingle Betreuer
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Betreuer == null))
            {
                this._Betreuer = new MitarbeiterSingle(Context, GetPath("Betreuer"));
            }
            return this._Betreuer;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual PersonenBaseSingle Teilnehmer
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Teilnehmer == null))
            {
                this._Teilnehmer = new PersonenBaseSingle(Context, GetPath("Teilnehmer"));
            }
            return this._Teilnehmer;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual TeilnahmeverlaufSingle Aktuell
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Aktuell == null))
            {
                this._Aktuell = new TeilnahmeverlaufSingle(Context, GetPath("Aktuell"));
            }
            return this._Aktuell;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Teilnahmeverlauf> AktuellRev
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._AktuellRev == null))
            {
                this._AktuellRev = Context.CreateQuery<Teilnahmeverlauf>(GetPath("AktuellRev"));
            }
            return this._AktuellRev;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<TeilnahmeverlaufsStufen> Qualifizierungsstufen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Qualifizierungsstufen == null))
            {
                this._Qualifizierungsstufen = Context.CreateQuery<TeilnahmeverlaufsStufen>(GetPath("Qualifizierungsstufen"));
            }
            return this._Qualifizierungsstufen;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<TeilnehmerZustaendigkeiten> Zustaendigkeiten
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Zustaendigkeiten == null))
            {
                this._Zustaendigkeiten = Context.CreateQuery<TeilnehmerZustaendigkeiten>(GetPath("Zustaendigkeiten"));
            }
            return this._Zustaendigkeiten;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Urlaub> Urlaub
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Urlaub == null))
            {
                this._Urlaub = Context.CreateQuery<Urlaub>(GetPath("Urlaub"));
            }
            return this._Urlaub;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Zeiterfassungskonten> Zeiterfassungskonten
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Zeiterfassungskonten == null))
            {
                this._Zeiterfassungskonten = Context.CreateQuery<Zeiterfassungskonten>(GetPath("Zeiterfassungskonten"));
            }
            return this._Zeiterfassungskonten;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual AuftraegeDebitorenSingle Debitor
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Debitor == null))
            {
                this._Debitor = new AuftraegeDebitorenSingle(Context, GetPath("Debitor"));
            }
            return this._Debitor;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<FahrkostenlistenTn> FahrkostenlistenTn
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._FahrkostenlistenTn == null))
            {
                this._FahrkostenlistenTn = Context.CreateQuery<FahrkostenlistenTn>(GetPath("FahrkostenlistenTn"));
            }
            return this._FahrkostenlistenTn;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<GeldtransferlistenBuchungen> GeldtransferlistenBuchungen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._GeldtransferlistenBuchungen == null))
            {
                this._GeldtransferlistenBuchungen = Context.CreateQuery<GeldtransferlistenBuchungen>(GetPath("GeldtransferlistenBuchungen"));
            }
            return this._GeldtransferlistenBuchungen;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<AnwesenheitAUB> AuBescheinigungen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._AuBescheinigungen == null))
            {
                this._AuBescheinigungen = Context.CreateQuery<AnwesenheitAUB>(GetPath("AuBescheinigungen"));
            }
            return this._AuBescheinigungen;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<AnwesenheitTn> Anwesenheit
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Anwesenheit == null))
            {
                this._Anwesenheit = Context.CreateQuery<AnwesenheitTn>(GetPath("Anwesenheit"));
            }
            return this._Anwesenheit;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<BausteineTn> Bausteine
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Bausteine == null))
            {
                this._Bausteine = Context.CreateQuery<BausteineTn>(GetPath("Bausteine"));
            }
            return this._Bausteine;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Berichte> Berichte
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Berichte == null))
            {
                this._Berichte = Context.CreateQuery<Berichte>(GetPath("Berichte"));
            }
            return this._Berichte;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<BerufsdatenAusbildungen> BerufsdatenAusbildungen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._BerufsdatenAusbildungen == null))
            {
                this._BerufsdatenAusbildungen = Context.CreateQuery<BerufsdatenAusbildungen>(GetPath("BerufsdatenAusbildungen"));
            }
            return this._BerufsdatenAusbildungen;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<EintraegeBase> Eintraege
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Eintraege == null))
            {
                this._Eintraege = Context.CreateQuery<EintraegeBase>(GetPath("Eintraege"));
            }
            return this._Eintraege;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Feinziele> Feinziele
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Feinziele == null))
            {
                this._Feinziele = Context.CreateQuery<Feinziele>(GetPath("Feinziele"));
            }
            return this._Feinziele;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Formulare> Formulare
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Formulare == null))
            {
                this._Formulare = Context.CreateQuery<Formulare>(GetPath("Formulare"));
            }
            return this._Formulare;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Leistungen> Leistungen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Leistungen == null))
            {
                this._Leistungen = Context.CreateQuery<Leistungen>(GetPath("Leistungen"));
            }
            return this._Leistungen;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Massnahmeergebnisse> Massnahmeergebnisse
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Massnahmeergebnisse == null))
            {
                this._Massnahmeergebnisse = Context.CreateQuery<Massnahmeergebnisse>(GetPath("Massnahmeergebnisse"));
            }
            return this._Massnahmeergebnisse;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<MaßnahmeergebnisseWeitereEntwicklung> MaßnahmeergebnisseWeitereEntwicklung
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._MaßnahmeergebnisseWeitereEntwicklung == null))
            {
                this._MaßnahmeergebnisseWeitereEntwicklung = Context.CreateQuery<MaßnahmeergebnisseWeitereEntwicklung>(GetPath("MaßnahmeergebnisseWeitereEntwicklung"));
            }
            return this._MaßnahmeergebnisseWeitereEntwicklung;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<MassnahmeplanungTn> Massnahmeplanung
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Massnahmeplanung == null))
            {
                this._Massnahmeplanung = Context.CreateQuery<MassnahmeplanungTn>(GetPath("Massnahmeplanung"));
            }
            return this._Massnahmeplanung;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual MassnahmezieleSingle Massnahmeziele
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Massnahmeziele == null))
            {
                this._Massnahmeziele = new MassnahmezieleSingle(Context, GetPath("Massnahmeziele"));
            }
            return this._Massnahmeziele;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Praktika> Praktika
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Praktika == null))
            {
                this._Praktika = Context.CreateQuery<Praktika>(GetPath("Praktika"));
            }
            return this._Praktika;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<ProfilingTn> Profiling
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Profiling == null))
            {
                this._Profiling = Context.CreateQuery<ProfilingTn>(GetPath("Profiling"));
            }
            return this._Profiling;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Pruefungsergebnisse> Pruefungsergebnisse
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Pruefungsergebnisse == null))
            {
                this._Pruefungsergebnisse = Context.CreateQuery<Pruefungsergebnisse>(GetPath("Pruefungsergebnisse"));
            }
            return this._Pruefungsergebnisse;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<SozialanalyseTnProfile> Sozialanalyse
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Sozialanalyse == null))
            {
                this._Sozialanalyse = Context.CreateQuery<SozialanalyseTnProfile>(GetPath("Sozialanalyse"));
            }
            return this._Sozialanalyse;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual TeilnehmerMaßnahmedatenSingle Maßnahmedaten
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Maßnahmedaten == null))
            {
                this._Maßnahmedaten = new TeilnehmerMaßnahmedatenSingle(Context, GetPath("Maßnahmedaten"));
            }
            return this._Maßnahmedaten;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Testergebnisse> Testergebnisse
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Testergebnisse == null))
            {
                this._Testergebnisse = Context.CreateQuery<Testergebnisse>(GetPath("Testergebnisse"));
            }
            return this._Testergebnisse;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<UnterrichteTnReg> UnterrichteTnReg
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._UnterrichteTnReg == null))
            {
                this._UnterrichteTnReg = Context.CreateQuery<UnterrichteTnReg>(GetPath("UnterrichteTnReg"));
            }
            return this._UnterrichteTnReg;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Unterrichtsdurchführung> Unterrichtsdurchfuehrung
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Unterrichtsdurchfuehrung == null))
            {
                this._Unterrichtsdurchfuehrung = Context.CreateQuery<Unterrichtsdurchführung>(GetPath("Unterrichtsdurchfuehrung"));
            }
            return this._Unterrichtsdurchfuehrung;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Unterrichtsplanung> Unterrichtsplanung
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Unterrichtsplanung == null))
            {
                this._Unterrichtsplanung = Context.CreateQuery<Unterrichtsplanung>(GetPath("Unterrichtsplanung"));
            }
            return this._Unterrichtsplanung;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<VitaCheckTn> VitaCheck
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._VitaCheck == null))
            {
                this._VitaCheck = Context.CreateQuery<VitaCheckTn>(GetPath("VitaCheck"));
            }
            return this._VitaCheck;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Zeugnisse> Zeugnisse
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Zeugnisse == null))
            {
                this._Zeugnisse = Context.CreateQuery<Zeugnisse>(GetPath("Zeugnisse"));
            }
            return this._Zeugnisse;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Zielvereinbarungen> Zielvereinbarungen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Zielvereinbarungen == null))
            {
                this._Zielvereinbarungen = Context.CreateQuery<Zielvereinbarungen>(GetPath("Zielvereinbarungen"));
            }
            return this._Zielvereinbarungen;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Berichtshefte> Berichtshefte
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Berichtshefte == null))
            {
                this._Berichtshefte = Context.CreateQuery<Berichtshefte>(GetPath("Berichtshefte"));
            }
            return this._Berichtshefte;
        }
    }
}
