using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for AuftraegeSingle in the schema.
/// </summary>
public partial class AuftraegeSingle : DataServiceQuerySingle<Auftraege>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Transaktionen> _Transaktionen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AghAbrechnungen> _AghAbrechnungen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AghBerichte> _AghBerichte;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AsaAbrechnungen> _AsaAbrechnungen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AuftraegeEmawAwAutomatikLog> _AwAutomatikLog;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private AuftraegeEmawDatenSingle _EmawDaten;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AuftraegeEmawNummern> _EmawNummern;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Beendigungsgruende> _Beendigungsgründe;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Verbleibsgruende> _Verbleibsgründe;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<FilterfelderAufträge> _Filterfelder;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<TeilnehmerFilterzuordnung> _TeilnehmerFilterzuordnung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Akquise> _Akquise;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private AngeboteSingle _Angebot;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Arbeitszeiten> _Arbeitszeiten;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AuftraegeDurchführungsorte> _Durchführungsorte;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private AuftraegeInGeDatenSingle _InGeDaten;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private AuftraegeKonfigSingle _Konfig;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AuftraegeKursNet> _KursNetAngebot;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AuftraegeLehrmittel> _Lehrmittel;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AuftraegeStufen> _Stufen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private AuftraegeTypenSingle _Typ;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AuftraegeUnterbrechungen> _Unterbrechungen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AuftraegeZustaendigkeiten> _Zustaendigkeiten;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Auftragschecklisten> _Checklisten;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private FirmenAdressenSingle _Standort;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Kontingente> _Kontingente;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private MandantenSingle _Mandant;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private ProdukteSingle _AghProduktFk;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private ProdukteSingle _AghProduktMae;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private ProdukteSingle _AghProduktMkp;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private ProdukteSingle _AghProduktVz;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private ProdukteSingle _Produkt;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Referenznummern> _Referenznummern;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Teilnahmeverlauf> _Teilnahmeverlauf;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AuftraegeDebitoren> _Debitoren;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AufträgeLeistungen> _AufträgeLeistungen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AufträgeLeistungsfaktoren> _AufträgeLeistungsfaktoren;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Buchungslisten> _Buchungslisten;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Fahrkostenlisten> _Fahrkostenlisten;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Geldtransferlisten> _Geldtransferlisten;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private RechnungenSingle _AghReVorlage;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private RechnungenSingle _AghReVorlageTn;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AnwesenheitsschluesselMassnahmen> _Anwesenheitsschluessel;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<AufträgeKompetenzen> _Kompetenzen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Formulare> _Formulare;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Leistungen> _Leistungen;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Massnahmeplanung> _Massnahmeplanung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<Unterrichte> _Unterrichte;

    public AuftraegeSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public AuftraegeSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public AuftraegeSingle(DataServiceQuerySingle<Auftraege> query)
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
    public virtual DataServiceQuery<AghAbrechnungen> AghAbrechnungen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._AghAbrechnungen == null))
            {
                this._AghAbrechnungen = Context.CreateQuery<AghAbrechnungen>(GetPath("AghAbrechnungen"));
            }
            return this._AghAbrechnungen;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<AghBerichte> AghBerichte
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._AghBerichte == null))
            {
                this._AghBerichte = Context.CreateQuery<AghBerichte>(GetPath("AghBerichte"));
            }
            return this._AghBerichte;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<AsaAbrechnungen> AsaAbrechnungen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._AsaAbrechnungen == null))
            {
                this._AsaAbrechnungen = Context.CreateQuery<AsaAbrechnungen>(GetPath("AsaAbrechnungen"));
            }
            return this._AsaAbrechnungen;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<AuftraegeEmawAwAutomatikLog> AwAutomatikLog
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._AwAutomatikLog == null))
            {
                this._AwAutomatikLog = Context.CreateQuery<AuftraegeEmawAwAutomatikLog>(GetPath("AwAutomatikLog"));
            }
            return this._AwAutomatikLog;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual AuftraegeEmawDatenSingle EmawDaten
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._EmawDaten == null))
            {
                this._EmawDaten = new AuftraegeEmawDatenSingle(Context, GetPath("EmawDaten"));
            }
            return this._EmawDaten;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<AuftraegeEmawNummern> EmawNummern
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._EmawNummern == null))
            {
                this._EmawNummern = Context.CreateQuery<AuftraegeEmawNummern>(GetPath("EmawNummern"));
            }
            return this._EmawNummern;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Beendigungsgruende> Beendigungsgründe
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Beendigungsgründe == null))
            {
                this._Beendigungsgründe = Context.CreateQuery<Beendigungsgruende>(GetPath("Beendigungsgründe"));
            }
            return this._Beendigungsgründe;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Verbleibsgruende> Verbleibsgründe
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Verbleibsgründe == null))
            {
                this._Verbleibsgründe = Context.CreateQuery<Verbleibsgruende>(GetPath("Verbleibsgründe"));
            }
            return this._Verbleibsgründe;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<FilterfelderAufträge> Filterfelder
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Filterfelder == null))
            {
                this._Filterfelder = Context.CreateQuery<FilterfelderAufträge>(GetPath("Filterfelder"));
            }
            return this._Filterfelder;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<TeilnehmerFilterzuordnung> TeilnehmerFilterzuordnung
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._TeilnehmerFilterzuordnung == null))
            {
                this._TeilnehmerFilterzuordnung = Context.CreateQuery<TeilnehmerFilterzuordnung>(GetPath("TeilnehmerFilterzuordnung"));
            }
            return this._TeilnehmerFilterzuordnung;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Akquise> Akquise
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Akquise == null))
            {
                this._Akquise = Context.CreateQuery<Akquise>(GetPath("Akquise"));
            }
            return this._Akquise;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual AngeboteSingle Angebot
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Angebot == null))
            {
                this._Angebot = new AngeboteSingle(Context, GetPath("Angebot"));
            }
            return this._Angebot;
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
    public virtual DataServiceQuery<AuftraegeDurchführungsorte> Durchführungsorte
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Durchführungsorte == null))
            {
                this._Durchführungsorte = Context.CreateQuery<AuftraegeDurchführungsorte>(GetPath("Durchführungsorte"));
            }
            return this._Durchführungsorte;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual AuftraegeInGeDatenSingle InGeDaten
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._InGeDaten == null))
            {
                this._InGeDaten = new AuftraegeInGeDatenSingle(Context, GetPath("InGeDaten"));
            }
            return this._InGeDaten;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual AuftraegeKonfigSingle Konfig
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Konfig == null))
            {
                this._Konfig = new AuftraegeKonfigSingle(Context, GetPath("Konfig"));
            }
            return this._Konfig;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<AuftraegeKursNet> KursNetAngebot
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._KursNetAngebot == null))
            {
                this._KursNetAngebot = Context.CreateQuery<AuftraegeKursNet>(GetPath("KursNetAngebot"));
            }
            return this._KursNetAngebot;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<AuftraegeLehrmittel> Lehrmittel
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Lehrmittel == null))
            {
                this._Lehrmittel = Context.CreateQuery<AuftraegeLehrmittel>(GetPath("Lehrmittel"));
            }
            return this._Lehrmittel;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<AuftraegeStufen> Stufen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Stufen == null))
            {
                this._Stufen = Context.CreateQuery<AuftraegeStufen>(GetPath("Stufen"));
            }
            return this._Stufen;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual AuftraegeTypenSingle Typ
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Typ == null))
            {
                this._Typ = new AuftraegeTypenSingle(Context, GetPath("Typ"));
            }
            return this._Typ;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<AuftraegeUnterbrechungen> Unterbrechungen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Unterbrechungen == null))
            {
                this._Unterbrechungen = Context.CreateQuery<AuftraegeUnterbrechungen>(GetPath("Unterbrechungen"));
            }
            return this._Unterbrechungen;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<AuftraegeZustaendigkeiten> Zustaendigkeiten
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Zustaendigkeiten == null))
            {
                this._Zustaendigkeiten = Context.CreateQuery<AuftraegeZustaendigkeiten>(GetPath("Zustaendigkeiten"));
            }
            return this._Zustaendigkeiten;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Auftragschecklisten> Checklisten
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Checklisten == null))
            {
                this._Checklisten = Context.CreateQuery<Auftragschecklisten>(GetPath("Checklisten"));
            }
            return this._Checklisten;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual FirmenAdressenSingle Standort
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Standort == null))
            {
                this._Standort = new FirmenAdressenSingle(Context, GetPath("Standort"));
            }
            return this._Standort;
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
    public virtual MandantenSingle Mandant
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Mandant == null))
            {
                this._Mandant = new MandantenSingle(Context, GetPath("Mandant"));
            }
            return this._Mandant;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual ProdukteSingle AghProduktFk
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._AghProduktFk == null))
            {
                this._AghProduktFk = new ProdukteSingle(Context, GetPath("AghProduktFk"));
            }
            return this._AghProduktFk;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual ProdukteSingle AghProduktMae
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._AghProduktMae == null))
            {
                this._AghProduktMae = new ProdukteSingle(Context, GetPath("AghProduktMae"));
            }
            return this._AghProduktMae;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual ProdukteSingle AghProduktMkp
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._AghProduktMkp == null))
            {
                this._AghProduktMkp = new ProdukteSingle(Context, GetPath("AghProduktMkp"));
            }
            return this._AghProduktMkp;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual ProdukteSingle AghProduktVz
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._AghProduktVz == null))
            {
                this._AghProduktVz = new ProdukteSingle(Context, GetPath("AghProduktVz"));
            }
            return this._AghProduktVz;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual ProdukteSingle Produkt
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Produkt == null))
            {
                this._Produkt = new ProdukteSingle(Context, GetPath("Produkt"));
            }
            return this._Produkt;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Referenznummern> Referenznummern
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Referenznummern == null))
            {
                this._Referenznummern = Context.CreateQuery<Referenznummern>(GetPath("Referenznummern"));
            }
            return this._Referenznummern;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Teilnahmeverlauf> Teilnahmeverlauf
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Teilnahmeverlauf == null))
            {
                this._Teilnahmeverlauf = Context.CreateQuery<Teilnahmeverlauf>(GetPath("Teilnahmeverlauf"));
            }
            return this._Teilnahmeverlauf;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<AuftraegeDebitoren> Debitoren
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Debitoren == null))
            {
                this._Debitoren = Context.CreateQuery<AuftraegeDebitoren>(GetPath("Debitoren"));
            }
            return this._Debitoren;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<AufträgeLeistungen> AufträgeLeistungen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._AufträgeLeistungen == null))
            {
                this._AufträgeLeistungen = Context.CreateQuery<AufträgeLeistungen>(GetPath("AufträgeLeistungen"));
            }
            return this._AufträgeLeistungen;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<AufträgeLeistungsfaktoren> AufträgeLeistungsfaktoren
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._AufträgeLeistungsfaktoren == null))
            {
                this._AufträgeLeistungsfaktoren = Context.CreateQuery<AufträgeLeistungsfaktoren>(GetPath("AufträgeLeistungsfaktoren"));
            }
            return this._AufträgeLeistungsfaktoren;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Buchungslisten> Buchungslisten
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Buchungslisten == null))
            {
                this._Buchungslisten = Context.CreateQuery<Buchungslisten>(GetPath("Buchungslisten"));
            }
            return this._Buchungslisten;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Fahrkostenlisten> Fahrkostenlisten
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Fahrkostenlisten == null))
            {
                this._Fahrkostenlisten = Context.CreateQuery<Fahrkostenlisten>(GetPath("Fahrkostenlisten"));
            }
            return this._Fahrkostenlisten;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Geldtransferlisten> Geldtransferlisten
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Geldtransferlisten == null))
            {
                this._Geldtransferlisten = Context.CreateQuery<Geldtransferlisten>(GetPath("Geldtransferlisten"));
            }
            return this._Geldtransferlisten;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual RechnungenSingle AghReVorlage
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._AghReVorlage == null))
            {
                this._AghReVorlage = new RechnungenSingle(Context, GetPath("AghReVorlage"));
            }
            return this._AghReVorlage;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual RechnungenSingle AghReVorlageTn
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._AghReVorlageTn == null))
            {
                this._AghReVorlageTn = new RechnungenSingle(Context, GetPath("AghReVorlageTn"));
            }
            return this._AghReVorlageTn;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<AnwesenheitsschluesselMassnahmen> Anwesenheitsschluessel
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Anwesenheitsschluessel == null))
            {
                this._Anwesenheitsschluessel = Context.CreateQuery<AnwesenheitsschluesselMassnahmen>(GetPath("Anwesenheitsschluessel"));
            }
            return this._Anwesenheitsschluessel;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<AufträgeKompetenzen> Kompetenzen
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Kompetenzen == null))
            {
                this._Kompetenzen = Context.CreateQuery<AufträgeKompetenzen>(GetPath("Kompetenzen"));
            }
            return this._Kompetenzen;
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
    public virtual DataServiceQuery<Massnahmeplanung> Massnahmeplanung
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Massnahmeplanung == null))
            {
                this._Massnahmeplanung = Context.CreateQuery<Massnahmeplanung>(GetPath("Massnahmeplanung"));
            }
            return this._Massnahmeplanung;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<Unterrichte> Unterrichte
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Unterrichte == null))
            {
                this._Unterrichte = Context.CreateQuery<Unterrichte>(GetPath("Unterrichte"));
            }
            return this._Unterrichte;
        }
    }
}
