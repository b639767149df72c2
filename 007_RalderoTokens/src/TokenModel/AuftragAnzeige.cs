/*
 * Exposes one order record (Auftrag) and its related data as a root token whose members other
 * token code reads by name. LoadData must run first: it fetches the order with its non-deleted
 * responsibilities, execution locations, primary debtors and type through a short-lived data
 * context, then reads the order's reference numbers into Nr and three older number tokens. Scalar
 * members wrap fields of the loaded entity in a new token on every access. Navigation members
 * build a child token on first use, load it synchronously by blocking on Task.Run, and cache it in
 * a private field whose key is compared on later reads. All members share the Auftrag and
 * InGeDaten fields, and every getter returns null or an empty value while Auftrag is null.
 */
using System.ComponentModel;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.Extensions;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;

namespace Raldero.Tokens.TokenModel
{
    /// <summary>
    /// Root token for an order; its PrimaryKey is the order ID, which LoadData casts to int.
    /// </summary>
    [DataType("Auftrag (Maßnahme, Kurs, Projekt)", "Aufträge", "Auftrag")]
    [Description("Bietet Zugriff auf Auftrags-/Maßnahmestammdaten.", ["Maßnahme", "Kurs", "Projekt"])]
    public class AufträgeToken : TokenBase, ISupportsListToken
    {
        /// <summary>
        /// Keys handed to this token are order IDs; child tokens such as RessourceToken compare
        /// against this type to tell order-keyed loads from other ones.
        /// </summary>
        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Auftrag;

        /// <summary>
        /// Null until LoadData finds a matching row. Every getter below checks it first, so a
        /// missing order yields null members instead of exceptions.
        /// </summary>
        Auftraege Auftrag;
        /// <summary>
        /// Starts as the navigation value of the loaded order; Intk and DeuFöv overwrite it with a
        /// fresh query that includes Unterrichtszeiten when that collection was not loaded.
        /// </summary>
        AuftraegeInGeDaten InGeDaten;

        /// <summary>
        /// Leaves PrimaryKey unset; a caller supplies the key later through LoadData.
        /// </summary>
        public AufträgeToken(Tokenizer tokenizer) : base(tokenizer)
        {
        }

        /// <summary>
        /// Only stores the key; nothing is read from the database until LoadData runs.
        /// </summary>
        public AufträgeToken(Tokenizer tokenizer, int AuftragId) : base(tokenizer)
        {
            PrimaryKey = AuftragId;
        }

        /// <summary>
        /// Marks this as a root token that can load itself, registered under the primary name
        /// "Auftrag".
        /// </summary>
        [DontShowInReport] public override string PrimaryTokenname => "Auftrag";
        [DontShowInReport] public override bool SupportsLoadData => true;
        [DontShowInReport] public override bool IsRootToken => true;

        /// <summary>
        /// Overwrites PrimaryKey with the passed value, so the key given here wins over one set in
        /// the constructor; a key that is not a boxed int fails at the cast in the query.
        /// </summary>
        public override async Task LoadData(object PrimaryKey)
        {
            this.PrimaryKey = PrimaryKey;
            // Each load opens its own context and disposes it in finally, so the context is
            // released even when a query throws.
            var db = Tokenizer.NewDataContext();
            try
            {
                // No tracking because the data is only read. Split query keeps the several
                // collection includes from multiplying rows. The same filter is repeated on each
                // Zustaendigkeiten include, as EF Core requires for filtered includes of one
                // navigation. Debitoren keeps only non-deleted primary entries, which Kostenträger
                // and KostenträgerAp rely on. SingleOrDefaultAsync throws if more than one order
                // shares the ID.
                Auftrag = await db.Auftraege
                .AsNoTracking()
                .AsSplitQuery()
                .Include(x => x.Zustaendigkeiten.Where(o => !o.TechDaten.Geloescht))
                .ThenInclude(x => x.Mitarbeiter)
                .Include(x => x.Zustaendigkeiten.Where(o => !o.TechDaten.Geloescht))
                .ThenInclude(x => x.Kontakt)
                .Include(x => x.Zustaendigkeiten.Where(o => !o.TechDaten.Geloescht))
                .ThenInclude(x => x.Zustaendigkeit)
                .Include(x => x.Durchführungsorte.Where(o => !o.TechDaten.Geloescht))
                .Include(x => x.Debitoren.Where(d => d.TechDaten.Geloescht == false && d.IstPrimaer))
                .Include(x => x.Typ)
                .SingleOrDefaultAsync(a => a.ID == (int)PrimaryKey);

                // When no order matches, Nr, LosNr, LfdLosNr and VergabeNr stay null.
                if (Auftrag is not null)
                {
                    InGeDaten = Auftrag.InGeDaten;
                    var RefId = (int)RefNrArten.LosNr;
                    // Reference numbers are read in a second query by PrimaryKeyInt, the key just
                    // stored; Art is included because the lookups below match on Art.EnumID.
                    var refsn = await db.Referenznummern
                        .AsNoTracking()
                        .Include(x => x.Art)
                        .Where(x => x.AuftragID.HasValue && x.AuftragID.Value == PrimaryKeyInt && x.TechDaten.Geloescht == false)
                        .ToArrayAsync();
                    // Nr receives every non-deleted reference number of the order; selecting a
                    // specific kind is left to ReferenznummernToken.
                    Nr = new ReferenznummernToken<AufträgeToken>(Tokenizer, refsn);
                    RefId = (int)RefNrArten.LosNr;
                    // Takes the value of the first number whose kind matches; if none matches, the
                    // TextToken wraps null.
                    LosNr = new TextToken(refsn.FirstOrDefault(x => x.Art.EnumID == RefId)?.Wert);
                    RefId = (int)RefNrArten.LfdLosNr;
                    LfdLosNr = new TextToken(refsn.FirstOrDefault(x => x.Art.EnumID == RefId)?.Wert);
                    RefId = (int)RefNrArten.VergabeNr;
                    VergabeNr = new TextToken(refsn.FirstOrDefault(x => x.Art.EnumID == RefId)?.Wert);
                }
            }
            finally
            {
                if (db is not null) await db.DisposeAsync();
            }
        }

        /// <summary>
        /// Scalar members like this create a new token on each read from the cached entity; with
        /// Auftrag null the token is built around a null value rather than being null itself.
        /// </summary>
        [Description("Der softwareinterne Anzeigename des Auftrags.")]
        public AuftragTypToken Typ => new AuftragTypToken(Tokenizer, Auftrag?.Typ);
        [Description("Der softwareinterne Anzeigename des Auftrags.")]
        public TextToken Anzeigename => new TextToken(Auftrag?.Anzeigename);
        [Description("Der offizielle Name des Auftrags.")]
        public TextToken Leistungstitel => new TextToken(Auftrag?.Leistungstitel);
        [Description("Die gesetzliche Grundlage zur Auftragsdurchführung.")]
        public TextToken GesetzlicheGrundlage => new TextToken(Auftrag?.GesetzlicheGrundlage);
        [Description("Das Auftragsdatum.")]
        public DatumToken Auftragsdatum => new DatumToken(Tokenizer, Auftrag?.Auftragsdatum);
        [Description("Die Leistungsbeschreibung zum Auftrag.")]
        public TextToken Leistungsbeschreibung => new TextToken(Auftrag?.Leistungsbeschreibung);
        [Description("Die maximale Anzahl an Tn.")]
        public ZahlToken<double> AnzahlTnMax => new ZahlToken<double>(Auftrag?.AnzahlTnMax);
        [Description("Die minimale Anzahl an Tn.")]
        public ZahlToken<double> AnzahlTnMin => new ZahlToken<double>(Auftrag?.AnzahlTnMin);
        [Description("Gibt an, ob der Auftrag in Abschnitte/Stufen unterteilt ist.")]
        public BoolToken VerwendetAbschnitte => new BoolToken(Auftrag?.VerwendetStufen);
        [Description("Der Durchführungszeitraum des Auftrags.")]
        public ZeitraumToken Zeitraum => new ZeitraumToken(Tokenizer, Auftrag?.Zeitraum);

        /// <summary>
        /// Set only inside LoadData, so these stay null when no order was found.
        /// </summary>
        [Description("Verwenden Sie stattdessen […].Nr.LosNr."), Obsolete("Dieser Platzhalter ist veraltet und sollte nicht mehr verwendet werden.")]
        public TextToken LosNr { get; private set; }
        [Description("Verwenden Sie stattdessen […].Nr.LfdLosNr."), Obsolete("Dieser Platzhalter ist veraltet und sollte nicht mehr verwendet werden.")]
        public TextToken LfdLosNr { get; private set; }
        [Description("Verwenden Sie stattdessen […].Nr.VergabeNr."), Obsolete("Dieser Platzhalter ist veraltet und sollte nicht mehr verwendet werden.")]
        public TextToken VergabeNr { get; private set; }

        /// <summary>
        /// Cache for Abschnitt, reused while its PrimaryKeyInt equals the current order ID.
        /// </summary>
        AbschnittToken sh;
        [Description("Ermittelt den Abschnitt nach Kontext oder nach dem Referenzdatum. Wenn ein andere Abschnitt ausgegeben werden soll, kann als Parameter das Kürzel des Abschnitts übergeben werden.")]
        [LazyLoading]
        public AbschnittToken Abschnitt
        {
            // Returns null unless VerwendetStufen is true; a null flag counts as false. The load
            // runs on the thread pool and Wait blocks the getter until it ends; a failure surfaces
            // wrapped in an AggregateException.
            get
            {
                if (Auftrag?.VerwendetStufen != true) return null;
                if (sh?.PrimaryKeyInt == Auftrag?.ID) return sh;

                Task.Run(async () =>
                {
                    sh = new AbschnittToken(Tokenizer);
                    await sh.LoadData(Auftrag.ID);
                }).Wait();
                return sh;
            }
        }
        /// <summary>
        /// Cache for Emaw, matched against the order ID.
        /// </summary>
        EmawAuftragToken si;
        [Description("Bietet Zugriff auf die EMAW-Daten zu diesem Auftrag, wie z.B. die Maßnahmereferenznummer.")]
        [LazyLoading]
        public EmawAuftragToken Emaw
        {
            // The token is built with the loaded entity and then loaded by ID, so it gets both the
            // in-memory order and its own query results.
            get
            {
                if (Auftrag is not null)
                {
                    if (si?.PrimaryKeyInt == Auftrag.ID) return si;

                    si = new EmawAuftragToken(Tokenizer, Auftrag);
                    Task.Run(async () =>
                    {
                        await si.LoadData(Auftrag.ID);
                    }).Wait();

                    return si;
                }
                return null;
            }
        }
        /// <summary>
        /// Cache for Produkt, keyed by the product ID, not the order ID.
        /// </summary>
        ProduktToken sj;

        [Description("Das dem Auftrag zugewiesene Produkt.")]
        [LazyLoading]
        public ProduktToken Produkt
        {
            // Returns null when the order has no product. A cached token is reused only while its
            // key equals ProdukteID; otherwise sj is replaced before LoadProdukt runs, because
            // LoadProdukt reads sj.
            get
            {
                if (Auftrag?.ProdukteID != null)
                {
                    if (sj != null)
                    {
                        if (sj.PrimaryKeyInt == Auftrag.ProdukteID.Value) return sj;
                    }
                    sj = new ProduktToken(Tokenizer);
                    Task.Run(() => LoadProdukt()).Wait();

                    return sj;
                }
                return null;
            }
        }

        /// <summary>
        /// Expects sj to be freshly assigned and ProdukteID to have a value; it is only called from
        /// the Produkt getter after both checks.
        /// </summary>
        async Task LoadProdukt()
        {
            await sj.LoadData(Auftrag.ProdukteID.Value);
        }

        [Description("Ruft eine Zuständigkeit ab. Verwenden Sie als Parameter die Zuständigkeitsbezeichnung wie z.B. Koordinator. Als zweiten Parameter können Sie die Kursform angeben (nur Intk und DeuFöV).")]
        [DontShowInReport]
        public ZuständigkeitToken<AuftraegeZustaendigkeiten> Zust => new ZuständigkeitToken<AuftraegeZustaendigkeiten>(Tokenizer, Auftrag?.Zustaendigkeiten?.Where(x => x.TechDaten.Geloescht == false && x.Zeitraum.Contains(Tokenizer.ReferenceDate) && x.Status == 0).ToArray());

        /// <summary>
        /// Cache for DFS, keyed by the address ID, so a change of reference date that selects
        /// another site causes a reload.
        /// </summary>
        AdresseToken sk;
        [Description("Der Durchführungsstandort des Auftrags. Dieser wird basierend auf dem aktuellem Datum bzw. dem Referenzdatum ermittelt.")]
        [LazyLoading]
        public AdresseToken DFS
        {
            // Takes the first execution location valid on the reference date and falls back to the
            // order's own StandortID when none is. Example: locations for the first half of a year
            // at site 5 and the second half at site 7, with a reference date in August, give site
            // 7; with no valid location, Auftrag.StandortID is used.
            get
            {
                int? adrId = Auftrag?.Durchführungsorte?
                    .FirstOrDefault(x => x.Gültigkeitszeitraum.Contains(Tokenizer.ReferenceDate))?.StandortID ?? Auftrag?.StandortID;
                if (adrId is null) return null;

                if (sk?.PrimaryKeyInt == adrId.Value) return sk;

                sk = new AdresseToken(Tokenizer);
                Task.Run(async () =>
                {
                    await sk.LoadData(adrId.Value);
                }).Wait();
                return sk;
            }
        }

        MerkmalToken<AufträgeToken> sl;
        [Description("Der Inhalt eines definierten Merkmals. Geben Sie den Namen des Merkmals als Parameter ein.")]
        [DontShowInReport]
        [LazyLoading, DirectoryVisibility(false, false, typeof(TeilnahmeToken), typeof(BerufAusbildungToken))]
        public new MerkmalToken<AufträgeToken> Merkmal
        {
            // Loads features of type Auftrag for the current order and caches them against its ID.
            get
            {

                if (Auftrag is null) return null;
                if (sl?.PrimaryKeyInt == Auftrag.ID) return sl;

                sl = new MerkmalToken<AufträgeToken>(Tokenizer, ReferenceType.Auftrag);
                Task.Run(async () =>
                {
                    await sl.LoadData(Auftrag.ID);
                }).Wait();
                return sl;
            }
        }

        /// <summary>
        /// Cache for Ressource; it may hold a token keyed either by order or by resource, see the
        /// getter.
        /// </summary>
        RessourceToken sm;

        [Description("Die Ressource, die dem Auftrag zugeordnet ist. Geben Sie die Art der Ressource als Parameter ein.")]
        [LazyLoading]
        [DontShowInReport]
        public RessourceToken Ressource
        {
            // A resource ID found in the tokenizer's context takes precedence; without one,
            // resources are loaded for the order. Example: context resource 12 gives a
            // Ressource-type token loaded with 12, and no context gives an Auftrag-type token
            // loaded with Auftrag.ID. The cache is accepted when either key type and ID matches.
            get
            {
                if (Auftrag is null) return null;
                int? RessourceId = (int?)Tokenizer.ContextIds[ReferenceType.Ressource];
                if (sm is not null)
                {
                    if (sm.PrimaryKeyType == ReferenceType.Auftrag && sm.PrimaryKeyInt == Auftrag.ID) return sm;
                    if (sm.PrimaryKeyType == ReferenceType.Ressource && sm.PrimaryKeyInt == RessourceId) return sm;
                }

                if (RessourceId is null) sm = new RessourceToken(Tokenizer, ReferenceType.Auftrag);
                else sm = new RessourceToken(Tokenizer, ReferenceType.Ressource);

                Task.Run(async () =>
                {
                    await sm.LoadData(RessourceId ?? Auftrag.ID);
                }).Wait();
                return sm;
            }
        }

        /// <summary>
        /// Assigned in LoadData from all of the order's non-deleted reference numbers.
        /// </summary>
        [Description("Gibt die gewünschte Referenznummer aus. (optional: Die Art der Nummer geben Sie in Klammern hinter dem Platzhalter an.)", "Referenznummer")]
        public ReferenznummernToken<AufträgeToken> Nr { get; private set; }

        /// <summary>
        /// Cache for Kostenträger, keyed by the debtor row ID.
        /// </summary>
        AuftragDebitorToken sn;

        [Description("Gibt den primären Debitor aus.")]
        [LazyLoading]
        public AuftragDebitorToken Kostenträger
        {
            // Debitoren already holds only non-deleted primary debtors, so the first entry is the
            // primary debtor; with none, the result is null.
            get
            {
                AuftraegeDebitoren Debitor = Auftrag?.Debitoren?.FirstOrDefault();
                if (Debitor is null) return null;
                if (sn?.PrimaryKeyInt == Debitor.ID) return sn;
                sn = new AuftragDebitorToken(Tokenizer);

                Task.Run(async () =>
                {
                    await sn.LoadData(Debitor.ID);
                }).Wait();
                return sn;
            }
        }

        /// <summary>
        /// Cache for KostenträgerAp, keyed by the contact person ID.
        /// </summary>
        AnsprechpartnerToken so;

        [Description("Der Ansprechpartner beim primären Debitor.")]
        [LazyLoading]
        public AnsprechpartnerToken KostenträgerAp
        {
            // Returns null when there is no primary debtor or that debtor has no contact person.
            // The token is loaded by the contact person ID, not by the debtor ID.
            get
            {
                AuftraegeDebitoren Debitor = Auftrag?.Debitoren?.FirstOrDefault();
                if (Debitor?.DebitorAnsprechpartnerID is null) return null;
                if (so is not null)
                {
                    if (so.PrimaryKeyInt == Debitor.DebitorAnsprechpartnerID.Value) return so;
                }

                so = new AnsprechpartnerToken(Tokenizer);

                Task.Run(async () =>
                {
                    await so.LoadData(Debitor.DebitorAnsprechpartnerID.Value);
                }).Wait();
                return so;
            }
        }

        /// <summary>
        /// Cache for Arbeitszeiten, keyed by the order ID.
        /// </summary>
        ArbeitszeitToken<Auftraege> sp;
        [Description("Hiermit können Sie die aktuell gültigen Arbeitszeiten abrufen.")]
        [LazyLoading]
        public ArbeitszeitToken<Auftraege> Arbeitszeiten
        {
            get
            {
                if (Auftrag == null) return null;
                if (sp?.PrimaryKeyInt == Auftrag.ID) return sp;

                sp = new ArbeitszeitToken<Auftraege>(Tokenizer);

                Task.Run(async () =>
                {
                    await sp.LoadData(Auftrag.ID);
                }).Wait();
                return sp;
            }
        }
        /// <summary>
        /// Cache for Intk; PrimaryKey is set at construction so the ID check below can match on the
        /// next read.
        /// </summary>
        IntegrationskursToken sq;

        [Description("Hiermit können Sie Zusatzdaten für Integrationskurse des BAMF abrufen.")]
        public IntegrationskursToken Intk
        {
            // If the order's own InGeDaten or its Unterrichtszeiten were not loaded, the row is
            // fetched again with Unterrichtszeiten and stored in the shared InGeDaten field;
            // otherwise the field from LoadData is used. SingleOrDefaultAsync throws if more than
            // one row refers to the order. The token gets both the order and that data.
            get
            {
                if (Auftrag == null) return null;
                if (sq?.PrimaryKeyInt == Auftrag.ID) return sq;

                if (Auftrag.InGeDaten?.Unterrichtszeiten is null)
                {
                    InGeDaten = Task.Run(async () =>
                   {
                       var db = Tokenizer.NewDataContext();
                       try
                       {
                           return await db.AuftraegeInGeDaten
                               .OfType<AuftraegeInGeDaten>()
                               .Include(nameof(AuftraegeInGeDaten.Unterrichtszeiten))
                               .Where(x => x.AuftragID == Auftrag.ID).SingleOrDefaultAsync();
                       }
                       finally
                       {
                           if (db is not null) await db.DisposeAsync();
                       }
                   }).Result;
                }

                sq = new IntegrationskursToken(Tokenizer, Auftrag, InGeDaten) { PrimaryKey = Auftrag.ID, Tokenizer = Tokenizer };
                return sq;
            }
        }

        /// <summary>
        /// Cache for DeuFöv, same pattern as Intk.
        /// </summary>
        DeuFövKursToken sr;

        [Description("Hiermit können Sie Zusatzdaten für Deutschförderkurse des BAMF abrufen.")]
        public DeuFövKursToken DeuFöv
        {
            // Same reload rule as Intk, but the token gets only InGeDaten. Ereignisse reads this
            // member, so a first access to Ereignisse can also trigger this query.
            get
            {
                if (Auftrag == null) return null;
                if (sr?.PrimaryKeyInt == Auftrag.ID) return sr;

                if (Auftrag.InGeDaten?.Unterrichtszeiten == null)
                {
                    InGeDaten = Task.Run(async () =>
                    {
                        var db = Tokenizer.NewDataContext();
                        try
                        {
                            return await db.AuftraegeInGeDaten
                            .OfType<AuftraegeInGeDaten>()
                            .Include(x => x.Unterrichtszeiten)
                            .Where(x => x.AuftragID == Auftrag.ID).SingleOrDefaultAsync();
                        }
                        finally
                        {
                            if (db is not null) await db.DisposeAsync();
                        }

                    }).Result;
                }

                sr = new DeuFövKursToken(Tokenizer, InGeDaten) { PrimaryKey = Auftrag.ID };
                return sr;
            }
        }

        /// <summary>
        /// Cache for Ereignisse, keyed by the order ID.
        /// </summary>
        AuftragEreignisListToken ss;

        [Description("Hiermit können Sie Ereignisse, Termine, Unterbrechungen und Exkursionen abrufen. Die Ereignisart geben Sie als Parameter an.")]
        [DontShowInReport]
        public AuftragEreignisListToken Ereignisse
        {
            // Loads the order's non-deleted interruption rows; GetAwaiter().GetResult() rethrows
            // the original exception rather than an AggregateException. Every event token and the
            // list share the IngeDaten taken from DeuFöv.
            get
            {
                if (Auftrag is null) return null;
                if (ss?.PrimaryKeyInt == Auftrag.ID) return ss;

                var a = Task.Run<AuftraegeUnterbrechungen[]>(async () =>
                {
                    var db = Tokenizer.NewDataContext();
                    try
                    {
                        return await db.AuftraegeUnterbrechungen
                            .AsNoTracking()
                            .WhereNotDeleted()
                            .Where(x => x.AuftragID == Auftrag.ID)
                            .ToArrayAsync();
                    }
                    finally
                    {
                        if (db is not null) await db.DisposeAsync();
                    }
                }).GetAwaiter().GetResult();


                return ss = new AuftragEreignisListToken(Tokenizer, a.Select(x => new AuftragEreignisToken(Tokenizer, x, DeuFöv.IngeDaten)).ToArray(), DeuFöv.IngeDaten)
                {
                    PrimaryKey = Auftrag.ID
                };

            }
        }

        /// <summary>
        /// Cache for Tn, keyed by the order ID.
        /// </summary>
        ListToken<TeilnahmeToken> st;
        /// <summary>
        /// Participation rows shared by Tn and LstTn, so both read one query result.
        /// </summary>
        Teilnahmeverlauf[] tnList;
        /// <summary>
        /// Order ID the tnList rows belong to; GetTnLst compares it to decide whether tnList can be
        /// reused.
        /// </summary>
        int tnListAuftragId;

        [Description("Hiermit können Sie die Teilnahmen abrufen, die in diesen Auftrag eingebucht sind oder waren.")]
        [DontShowInReport]
        [LazyLoading, DirectoryVisibility(false, false, typeof(TeilnahmeToken))]
        public ListToken<TeilnahmeToken> Tn
        {
            // Wraps each participation row from GetTnLst in its own TeilnahmeToken.
            get
            {
                if (Auftrag is null) return null;
                if (st?.PrimaryKeyInt == Auftrag.ID) return st;

                var a = Task.Run(async () =>
                {
                    return await GetTnLst();
                }).GetAwaiter().GetResult();

                return st = new ListToken<TeilnahmeToken>(Tokenizer, a.Select(x => new TeilnahmeToken(Tokenizer, x)).ToArray())
                {
                    PrimaryKey = Auftrag.ID
                };
            }
        }

        /// <summary>
        /// Returns an empty array without an order. The ID is recorded before the query runs; the
        /// query keeps non-deleted rows whose participant is also not deleted, with participant,
        /// goals, EMAW data and responsibilities included.
        /// </summary>
        private async Task<Teilnahmeverlauf[]> GetTnLst()
        {
            if (Auftrag is null) return [];
            if (tnList != null && tnListAuftragId == Auftrag.ID) return tnList;

            tnListAuftragId = Auftrag.ID;
            var db = Tokenizer.NewDataContext();
            try
            {
                return tnList = await db.Teilnahmeverlauf
                   .AsNoTracking()
                   .Include(x => x.Teilnehmer)
                   .Include(x => x.Massnahmeziele)
                   .Include(x => x.EmawDaten)
                   .Include(x => x.Zustaendigkeiten)
                   .WhereNotDeleted()
                   .Where(x => x.AuftragID == Auftrag.ID && x.Teilnehmer.TechDaten.Geloescht == false)
                   .ToArrayAsync();
            }
            finally
            {
                if (db is not null) await db.DisposeAsync();
            }

        }

        /// <summary>
        /// Cache for AghAbr, keyed by the order ID.
        /// </summary>
        KeyListToken<AghAbrechnungToken> aghAbr;
        /// <summary>
        /// Cache for AghAbrE; suAuftragId holds the order it belongs to.
        /// </summary>
        AghAbrechnungToken su;
        int suAuftragId;
        [Description("Bei AGH-Maßnahmen wird hiermit Zugriff auf Monatsabrechnungen ermöglicht. Als Parameter ist die Id der gewünschten Abrechnung erforderlich. Dieser Platzhalter wird i.d.R. nur softwareintern verwendet.")]
        [DirectoryVisibility(false, false)]
        [DontShowInReport]
        public KeyListToken<AghAbrechnungToken> AghAbr
        {
            // Loads all non-deleted billing rows of the order; each item token is keyed by its
            // billing ID and the list by the order ID.
            get
            {
                if (Auftrag is null) return null;
                if (aghAbr?.PrimaryKeyInt == Auftrag.ID) return aghAbr;


                var a = Task.Run(async () =>
                {
                    var db = Tokenizer.NewDataContext();
                    try
                    {
                        return await db.AghAbrechnungen.OfType<AghAbrechnungen>()
                            .Where(x => x.AuftragID == Auftrag.ID && !x.TechDaten.Geloescht)
                            .ToArrayAsync();
                    }
                    finally
                    {
                        if (db is not null) await db.DisposeAsync();
                    }
                }).Result;


                return aghAbr = new KeyListToken<AghAbrechnungToken>(Tokenizer, a.Select(x => new AghAbrechnungToken(Tokenizer, x)
                {
                    PrimaryKey = x.ID
                }).ToArray())
                {
                    PrimaryKey = Auftrag.ID
                };

            }
        }

        [Description("Bei AGH-Maßnahmen wird hiermit Zugriff auf eine einzelne Monatsabrechnung ermöglicht. Als Parameter sind das gewünschte Abrechnungsprofil (Kurzname) und ein Referenztag erforderlich.")]
        [DirectoryVisibility(true, false)]
        [DontShowInReport]
        public AghAbrechnungToken AghAbrE
        {
            // Picks the billing whose Jahr and Monat equal those of the reference date; a
            // reference date in March of year Y selects Jahr Y and Monat 3. The cache is checked
            // only against the order ID, so once a billing is found it is returned for that order
            // even if the reference date changes.
            get
            {
                if (Auftrag is null) return null;
                if (su is not null && suAuftragId == Auftrag.ID) return su;


                var a = Task.Run(async () =>
                {
                    var db = Tokenizer.NewDataContext();
                    try
                    {
                        return await db.AghAbrechnungen.OfType<AghAbrechnungen>()
                        .Where(x => x.AuftragID == Auftrag.ID && !x.TechDaten.Geloescht && x.Jahr == Tokenizer.ReferenceDate.Year && x.Monat == Tokenizer.ReferenceDate.Month)
                        .FirstOrDefaultAsync();
                    }
                    finally
                    {
                        if (db is not null) await db.DisposeAsync();
                    }
                }).Result;

                // With no billing for that month, this throws unless exceptions are suppressed, in
                // which case null is returned and nothing is cached.
                if (a is null && !Tokenizer.SuppressExceptions)
                    throw new ArgumentNullException("Profil, Stichtag", $"Keine Abrechnung für den Monat {Tokenizer.ReferenceDate.Month}/{Tokenizer.ReferenceDate.Year} vorhanden.");
                if (a is null) return null;

                su = new AghAbrechnungToken(Tokenizer, a)
                {
                    PrimaryKey = a.ID
                };
                suAuftragId = Auftrag.ID;

                return su;
            }
        }

        [Description("Gibt an, ob die Auftragsdurchführung in den allgemeinen Schulferien unterbrochen wird.")]
        public BoolToken UnterbrechungSchulferien => new BoolToken(Auftrag?.Schulferien);

        /// <summary>
        /// Cache for Lehrmittel, keyed by the order ID.
        /// </summary>
        AuftragLehrmittelListToken sv;
        [Description("Hiermit können Sie eingesetzte Lehrmittel bzw. Lehrwerke abrufen. Die Lehrmittelart geben Sie als Parameter an.\n(Nur verfügbar bei Integrations- oder DeuFöV-Kursen)")]
        public AuftragLehrmittelListToken Lehrmittel
        {
            // Loads the non-deleted teaching materials of the order and wraps each row in its own
            // token.
            get
            {
                if (Auftrag is null) return null;
                if (sv?.PrimaryKeyInt == Auftrag.ID) return sv;

                var a = Task.Run(async () =>
                {
                    var db = Tokenizer.NewDataContext();
                    try
                    {
                        return await db.AuftraegeLehrmittel
                            .AsNoTracking()
                            .WhereNotDeleted()
                            .Where(x => x.AuftragID == Auftrag.ID).ToArrayAsync();
                    }
                    finally
                    {
                        if (db is not null) await db.DisposeAsync();
                    }

                }).Result;

                return sv = new AuftragLehrmittelListToken(Tokenizer, a.Select(x => new AuftragLehrmittelToken(Tokenizer, x)).ToArray())
                {
                    PrimaryKey = Auftrag.ID
                };
            }
        }

        [Description("Gibt den Standard-Abrechnungsmodus bei diesem Auftrag an.")]
        public EnumToken<TnAbrechnungModus> StdAbrechnung => new EnumToken<TnAbrechnungModus>(Auftrag?.EnhancedProps.StandardAbrechnungsmodus);

        /// <summary>
        /// Cache for Lst; kept separate from sx so the two page modes do not overwrite each other.
        /// </summary>
        IExternalLeistungToken sw;
        [Description("Hiermit können Sie Angaben der zum Auftrag erfassten Leistungen abrufen.")]
        [DirectoryVisibility(false, true, typeof(TeilnahmeToken))]
        [LazyLoading, DontShowInReport]
        public IExternalLeistungToken Lst
        {
            // The implementation comes from the tokenizer's resolver; if none is available, the
            // result is null. Key type and page mode are set before LoadData. The cache test uses
            // Equals on the boxed PrimaryKey, so an int key equal to Auftrag.ID matches.
            get
            {
                if (Auftrag == null) return null;
                if (sw != null && Equals(sw.PrimaryKey, Auftrag.ID)) return sw;

                sw = Tokenizer.ResolveExternalToken<IExternalLeistungToken>();
                if (sw is null) return null;
                sw.PrimaryKeyType = ReferenceType.Auftrag;
                sw.LeistungPageMode = LeistungenPageMode.Auftrag;

                if (sw is not null)
                    Task.Run(async () =>
                    {
                        await sw.LoadData(Auftrag.ID);
                    }).GetAwaiter().GetResult();

                return sw;
            }
        }

        IExternalLeistungToken sx;
        [Description("Hiermit können Sie Angaben der zu Teilnahmen erfassten Leistungen abrufen.")]
        [DirectoryVisibility(false, true, typeof(TeilnahmeToken))]
        [LazyLoading, DontShowInReport]
        public IExternalLeistungToken LstTn
        {
            // Same as Lst but in participation mode. TnList is filled from GetTnLst before
            // loading, so it shares the rows cached for Tn.
            get
            {
                if (Auftrag == null) return null;
                if (sx != null && Equals(sx.PrimaryKey, Auftrag.ID)) return sx;

                sx = Tokenizer.ResolveExternalToken<IExternalLeistungToken>();
                if (sx is null) return null;
                sx.LeistungPageMode = LeistungenPageMode.Tn;
                sx.PrimaryKeyType = ReferenceType.Auftrag;
                sx.TnList = Task.Run(async () => await GetTnLst()).GetAwaiter().GetResult();
                if (sx is not null)
                    Task.Run(async () =>
                    {
                        await sx.LoadData(Auftrag.ID);
                    }).GetAwaiter().GetResult();

                return sx;
            }
        }

        /// <summary>
        /// The order ID as a number token; null when no order is loaded.
        /// </summary>
        [Description("Die interne Identifikationsnummer des Auftrags.")]
        public ZahlToken<int> Id => new ZahlToken<int>(Auftrag?.ID);

        [Description("Stellt allgemeine Angaben zum Datensatz zur Verfügung.")]
        [DirectoryVisibility(false, false)]
        public TechDatenToken DsInfo => new TechDatenToken(Tokenizer, Auftrag?.TechDaten);

        /// <summary>
        /// The bare token has no text of its own. It returns null only when exceptions are
        /// suppressed; a null Tokenizer counts as not suppressed, so it throws.
        /// </summary>
        public override string ToString()
        {
            if (Tokenizer?.SuppressExceptions ?? false) return null;

            throw new ArgumentException("Der Auftrag-Platzhalter muss erweitert werden (z.B. mit .Anzeigename).");
        }

        /// <summary>
        /// Text used when the token appears as a list item; falls back to "unbekannt" when no order
        /// or no display name is present.
        /// </summary>
        public string GetListItemDisplayText()
        {
            return Auftrag?.Anzeigename ?? "unbekannt";
        }

    }
}
