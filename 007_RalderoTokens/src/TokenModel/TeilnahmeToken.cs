/*
 * Exposes one participation record (Teilnahmeverlauf) as a root placeholder token. LoadData reads
 * the record, with its goals and EMAW data, in a fresh data context and then passes the
 * participant id to the two-argument LoadData overload on the same context. Simple placeholders
 * wrap a field of the loaded record in a new value token on each access. Lazy placeholders build a
 * child token, load it synchronously by blocking on Task.Run(...).Wait(), and cache it in a
 * private field that is reused while its key still matches. Tn must be set by LoadData or by the
 * constructor taking a Teilnahmeverlauf; until then most placeholders return null or tokens over
 * null values.
 */
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.Additions.BA.exchange;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.EnumClasses;
using Priletra.life.data.Extensions;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Types.ModelExtensions;
using Priletra.life.Types.ViewModel.Base;
using Priletra.Resources;
using Raldero.Tokens.TokenModel;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace Raldero.Tokens.TokenModel
    {
    /// <summary>
    /// Root token keyed by a Teilnahme id: the loaded record lives in Tn, and each lazy child token
    /// is cached in one of the private z-fields declared further down.
    /// </summary>
    [DataType("Teilnahmedaten", "Tn", "Tn")]
    [Category("Teilnahmedaten")]
    [Description("Abruf der Teilnahmedaten und der Teilnehmerstammdaten.")]
    public class TeilnahmeToken : PersonenTokenBase
        {
        /// <summary>
        /// Key of the latest LoadData call; object.Equals on boxed values means a boxed int 5
        /// matches another boxed int 5 but not a boxed long 5, so the key type must stay consistent
        /// for the early return to work.
        /// </summary>
        private object? LastLoadedKey;

        /// <summary>
        /// Der PrimaryToken der Platzhalter
        /// </summary>
        [DontShowInReport]
        public override string PrimaryTokenname => "Tn";

        /// <summary>
        /// Mögliche alternative Bezeichner
        /// </summary>
        [DontShowInReport]
        public override string[] AliasTokennames => ["Teilnahme", "Teilnehmer", "Fall"];

        [DontShowInReport]
        public override bool IsRootToken => true;

        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Teilnahme;

        [DontShowInReport]
        public object? PrimaryKey { get; internal set; }

        /// <summary>
        /// Unboxing succeeds only when PrimaryKey holds a boxed int; a boxed long throws
        /// InvalidCastException, and a null key gives 0.
        /// </summary>
        [DontShowInReport]
        public int PrimaryKeyInt => PrimaryKey != null ? (int)PrimaryKey : 0;

        /// <summary>
        /// Same rule for long: only a boxed long unboxes here, a boxed int throws, and null gives
        /// 0.
        /// </summary>
        [DontShowInReport]
        public long PrimaryKeyLong => PrimaryKey != null ? (long)PrimaryKey : 0;

        /// <summary>
        /// Initialisiert eine neue Instanz der TeilnahmeToken-Klasse.
        /// </summary>
        /// <param name="tokenizer">Das Tokenizer-Objekt, das bei der Verarbeitung verwendet wird.</param>
        public TeilnahmeToken(Tokenizer tokenizer)
            : base(tokenizer)
            { }

        /// <summary>
        /// Initialisiert eine neue Instanz der TeilnahmeToken-Klasse.
        /// </summary>
        /// <param name="tokenizer">Das Tokenizer-Objekt, das bei der Verarbeitung verwendet wird.</param>
        /// <param name="TeilnahmeId">Die Id der Teilnahme für den Token.</param>
        public TeilnahmeToken(Tokenizer tokenizer, int TeilnahmeId)
            : base(tokenizer)
            {
            // Only the key is stored; Tn stays null until LoadData runs, and LastLoadedKey is not
            // set, so LoadData with this same id still queries the database.
            this.PrimaryKey = TeilnahmeId;
            }

        /// <summary>
        /// Initialisiert eine neue Instanz der TeilnahmeToken-Klasse.
        /// </summary>
        /// <param name="tokenizer">Das Tokenizer-Objekt, das bei der Verarbeitung verwendet wird.</param>
        /// <param name="tn">Die Teilnahme für den Token.</param>
        public TeilnahmeToken(Tokenizer tokenizer, Teilnahmeverlauf tn)
            : base(tokenizer, tn.Teilnehmer)
            {
            // The record is taken as given, with no query; because LastLoadedKey stays unset, a
            // later LoadData(tn.ID) reloads it from the database anyway.
            PrimaryKey = tn.ID;
            Tn = tn;
            }

        /// <summary>
        /// The loaded participation; null before loading or when no row matched the key, and almost
        /// every placeholder checks it first.
        /// </summary>
        private Teilnahmeverlauf? Tn { get; set; }

        /// <summary>
        /// Responsibility rows cached by Zust; they are reused only while the first row's
        /// TeilnahmeverlaufID equals the current key.
        /// </summary>
        private List<TeilnehmerZustaendigkeiten>? TnZust { get; set; }

        /// <summary>
        /// Lädt die Daten.
        /// </summary>
        public async override Task LoadData(object PrimaryKey)
            {
            // Static Equals handles null on either side, so LoadData(null) after a fresh
            // construction also returns here.
            if (Equals(PrimaryKey, LastLoadedKey))
                {
                return;
                }

            // The key is recorded before the query, so even if no row is found, a second call with
            // the same key returns early instead of querying again.
            LastLoadedKey = PrimaryKey;

            this.PrimaryKey = PrimaryKey;
            // The context is disposed when the method ends, after the overload below has used it.
            await using QlDataContext db = Tokenizer.NewDataContext();

            // No tracking, since the entity is only read; the Includes fill Massnahmeziele and
            // EmawDaten, which Qualifizierungsziel, Förderbedarf and the EMAW placeholders read.
            // SingleOrDefaultAsync gives null when nothing matches and throws if several rows
            // match.
            Tn = await db.Teilnahmeverlauf.AsNoTracking()
                .Include(tn => tn.Massnahmeziele)
                .Include(tn => tn.EmawDaten)
                .SingleOrDefaultAsync(x => x.ID == PrimaryKeyInt);

            // Only a found record leads on to the participant data; a null TeilnehmerID becomes 0.
            // If nothing was found, Tn is now null and the earlier record is gone.
            if (Tn != null)
                await LoadData(db, Tn.TeilnehmerID.GetValueOrDefault());
            }

        #region Platzhalter

        /// <summary>
        /// Gibt den aktuellen Teilnahmestatus zurück. (Wartet, Aktiv etc.)
        /// </summary>
        [Description("Der Teilnahmestatus (wartet, aktiv, abgebrochen, beendet oder inaktiv).")]
        public EnumToken<Teilnahmestatus> Status => new(Tn?.Status);

        /// <summary>
        /// Each access creates a new token; a null Tn yields a token over a null date.
        /// </summary>
        [Description("Das Datum des letzten Statuswechsels.")]
        public DatumToken StatusSeit => new(Tn?.StatusSeit);

        /// <summary>
        /// Der Zeitraum der Teilnahme.
        /// </summary>
        [Description("Der Teilnahmezeitraum.")]
        public ZeitraumToken? Zeitraum => new(Tokenizer, Tn?.Zeitraum);

        /// <summary>
        /// Der geplante Teilnahmezeitraum ergibt sich aus den geplanten Tn-Zeiträumen der einzelnen Abschnitte.
        /// </summary>
        [Description("Der geplante Teilnahmezeitraum ergibt sich aus den geplanten Tn-Zeiträumen der einzelnen Abschnitte.")]
        public ZeitraumToken? ZeitraumPlan
            {
            // Derives the plan from the Abschnitt token, which loads the sections on first use.
            get
                {
                if (Abschnitt == null)
                    return null;

                // Reading Abschnitt a second time returns the cached instance, because its key
                // already equals Tn.ID.
                var Abschnitte = Abschnitt.Data
                    .Where(x => x.Status == (int)Teilnahmestatus.Geplant)
                    .ToArray();

                // Only sections with status Geplant count. Example: planned sections 01.02–30.06
                // and 01.07–31.12 give Von 01.02 and Bis 31.12; sections without a start or end
                // date are skipped for that bound only.
                var Von = Abschnitte
                    .Where(x => x.GeplanterZeitraum.Von != null)
                    .Min(x => x.GeplanterZeitraum.Von);

                var Bis = Abschnitte
                    .Where(x => x.GeplanterZeitraum.Bis != null)
                    .Max(x => x.GeplanterZeitraum.Bis);

                return new ZeitraumToken(Tokenizer, new ZeitraumType(Von, Bis));
                }
            }

        /// <summary>
        /// Der Förderzeitraum der Teilnahme.
        /// </summary>
        [Description("Der Förderzeitraum.")]
        public ZeitraumToken? Förderzeitraum => new ZeitraumToken(Tokenizer, Tn?.FoerderZeitraum);

        /// <summary>
        /// Returns null when the participation has no order; otherwise it loads the order token
        /// once and reuses it.
        /// </summary>
        [Description("Der Auftrag zur Teilnahme.")]
        [LazyLoading]
        [DirectoryVisibility(false, false, typeof(AufträgeToken))]
        public AufträgeToken? Auftrag
            {
            get
                {
                if (Tn?.AuftragID == null)
                    return null;

                // The cache is keyed by the order id, not by the participation id, so switching to
                // another participation with the same order reuses the token.
                if (ze != null)
                    if (ze.PrimaryKeyInt == (int)Tn.AuftragID!)
                        return ze;

                ze = new AufträgeToken(Tokenizer!);
                // Blocking on Task.Run makes the getter synchronous; an exception thrown in
                // LoadData surfaces here wrapped in an AggregateException.
                Task.Run(async () => await ze.LoadData(Tn.AuftragID!.Value)).Wait();

                return ze;
                }
            }

        /// <summary>
        /// Returns the same cached instance as Auftrag.
        /// </summary>
        [Description("VERALTET: Verwenden Sie stattdessen #Tn.Auftrag.")]
        [LazyLoading]
        [DirectoryVisibility(false, false, typeof(AufträgeToken))]
        [Obsolete("Dieser Platzhalter ist veraltet und sollte nicht mehr verwendet werden.")]
        public AufträgeToken? Maßnahme => Auftrag;

        AufträgeToken? ze = null;

        /// <summary>
        /// Loads the sections of the current participation once and reuses them while the cached
        /// token's key equals Tn.ID.
        /// </summary>
        [Description("Ein Abschnitt der Teilnahme. Wenn kein Abschnittskürzel als Parameter angeben wurde, handelt es sich um den, dem Zeitraum nach, aktiven Abschnitt", "Stufe")]
        [LazyLoading]
        public TnAbschnittToken? Abschnitt
            {
            get
                {
                if (Tn == null)
                    return null;

                if (zf != null && zf.PrimaryKeyInt == Tn.ID)
                    return zf;

                zf = new TnAbschnittToken(Tokenizer!);
                Task.Run(async () => await zf.LoadData(Tn.ID)).Wait();

                return zf;
                }
            }

        /// <summary>
        /// Builds one section token per entry of Abschnitt.Data, each given the full section list.
        /// </summary>
        [Description("Ein Abschnitt der Teilnahme. Wenn kein Abschnittskürzel als Parameter angeben wurde, handelt es sich um den, dem Zeitraum nach, aktiven Abschnitt", "Stufe")]
        [LazyLoading]
        public ListToken<TnAbschnittToken>? Abschnitte
            {
            get
                {
                if (Abschnitt == null)
                    return null;

                // Tn is non-null here, because Abschnitt returns null whenever Tn is null.
                if (zg != null && zg.PrimaryKeyInt == Tn!.ID)
                    return zg;

                Task.Run(() =>
                {
                    // Setting PrimaryKey to Tn.ID in the initializer is what lets the check above
                    // match on later calls.
                    this.zg = new ListToken<TnAbschnittToken>(Tokenizer!, Abschnitt?.Data.Select(x => new TnAbschnittToken(Tokenizer!, x , Abschnitt.Data)).ToArray()) { PrimaryKey = Tn!.ID };
                    return Task.CompletedTask;
                }).Wait();

                return zg;
                }
            }

        TnAbschnittToken? zf = null;
        ListToken<TnAbschnittToken>? zg = null;

        /// <summary>
        /// Cache fields for the remaining lazy placeholders; each getter compares the cached
        /// token's key with the current key before reusing it.
        /// </summary>
        DokuToken? zh;
        ZuständigkeitToken<TeilnehmerZustaendigkeiten>? zi;
        MerkmalToken<TeilnahmeToken>? zj;
        PraktikumToken? zk;
        TnAbhToken? zl = null;
        TnAghToken? zm = null;
        TnBaeToken? zn = null;
        TnDtzToken? zo = null;
        BamfIntKToken? zp = null;
        AuftragDebitorToken? zq = null;
        AnsprechpartnerToken? zr = null;
        KontaktToken? zs = null;
        AnsprechpartnerToken? zt = null;
        ErgebnisToken? zu;
        PrüfungToken? zv;
        PrüfungenToken? zw;
        IExternalAnwToken? zx = null;
        IExternalLeistungToken? zy = null;
        UrlaubToken? zz = null;
        ArbeitszeitToken<Teilnahmeverlauf>? aaa = null;

        [Description("Angabe, ob die elektronische Maßnahmeabwicklung genutzt wird.")]
        public BoolToken EmawAktiv => new BoolToken(Tn?.EmawAktiv);

        [Description("Angabe, ob ein Jobportal genutzt wird.")]
        public BoolToken JnwAktiv => new BoolToken(Tn?.JnwAktiv);

        /// <summary>
        /// Massnahmeziele comes from the Include in LoadData; without a goals row the token wraps
        /// null.
        /// </summary>
        [Description("Das Ziel der Maßnahme (i.d.R. bei EMAW).")]
        public TextToken Qualifizierungsziel => new TextToken(Tn?.Massnahmeziele?.Ziel);

        [Description("Bestimmt, ob das Erreichen des Hauptschulabschlusses Ziel der Maßnahme ist (i.d.R. bei EMAW).")]
        public BoolToken HsaAlsZiel => new BoolToken(Tn?.Massnahmeziele?.HSAvorgesehen);

        [Description("Der Förderbedarf (i.d.R. bei EMAW).")]
        public TextToken Förderbedarf => new TextToken(Tn?.Massnahmeziele?.Foerderbedarf);

        [Description("Bestimmt, ob komplexer Förderbedarf vorliegt (i.d.R. bei EMAW).")]
        public BoolToken KomplexerFörderbedarf => new BoolToken(Tn?.Massnahmeziele?.KomplexerFoerderbedarf);

        /// <summary>
        /// Reused while its key equals this token's key; the new DokuToken receives Tn directly
        /// along with its id.
        /// </summary>
        [Description("Ermöglicht Zugriff auf die Teilnahmedokumentation aus QUALIFIZIERUNG.")]
        [DirectoryVisibility(true, true, typeof(TeilnahmeToken))]
        public DokuToken? Doku => Tn == null ? null : (zh != null && zh.PrimaryKeyInt == PrimaryKeyInt ? zh : (zh = new DokuToken(Tokenizer!,Tn.ID,Tn)));

        [Description("Ruft eine Zuständigkeit ab. Verwenden Sie als Parameter die Zuständigkeitsbezeichnung wie z.B. Primärer Betreuer.")]
        [DontShowInReport]
        [DirectoryVisibility(true, true, typeof(TeilnahmeToken))]
        public ZuständigkeitToken<TeilnehmerZustaendigkeiten>? Zust
            {
            get
                {
                // When zi is null the lifted comparison is false, so a first access always builds
                // the token.
                if (zi?.PrimaryKeyInt == PrimaryKeyInt)
                    return zi;

                // Queries again when nothing is cached or the cached rows belong to another
                // participation; an empty result list has no first row, so in that case the query
                // repeats on every rebuild.
                if (TnZust == null || TnZust.FirstOrDefault()?.TeilnahmeverlaufID != PrimaryKeyInt)
                    {
                    using QlDataContext db = Tokenizer.NewDataContext();

                    // AsSplitQuery runs the three Includes as separate SQL queries, and the read
                    // is synchronous within this getter.
                    TnZust = db.TeilnehmerZustaendigkeiten
                        .AsNoTracking()
                        .AsSplitQuery()
                        .Include(x => x.Zustaendigkeit)
                        .Include(x => x.Mitarbeiter)
                        .Include(x => x.Kontakt)
                        .WhereNotDeleted()
                        .Where(x => x.TeilnahmeverlaufID == PrimaryKeyInt)
                        .ToList();
                    }

                // Filters the cached rows on each rebuild: not deleted, Status 0, and Zeitraum
                // containing Tokenizer.ReferenceDate. Example: a responsibility valid 01.01–31.03
                // is dropped when the reference date is 15.04. Copying PrimaryKey makes the reuse
                // check above match next time.
                return zi = 
                    new ZuständigkeitToken<TeilnehmerZustaendigkeiten>(Tokenizer!, TnZust.Where(x => !x.TechDaten.Geloescht && x.Zeitraum.Contains(Tokenizer.ReferenceDate) && x.Status == 0).ToArray()) { PrimaryKey = PrimaryKey };
                }
            }

        /// <summary>
        /// Goes through Zust, so it shares the cached rows and the reference-date filter.
        /// </summary>
        [Description("Der primäre Betreuer der Tn.")]
        [DirectoryVisibility(true, true, typeof(TeilnahmeToken))]
        public PersonenTokenBase? Betreuer => Zust.GetValueAsToken("Primärer Betreuer");

        /// <summary>
        /// Takes the last item of the EmawDaten collection loaded with Tn; it is null when Tn is
        /// null or the collection is empty, and all EMAW placeholders below read from it.
        /// </summary>
        [DirectoryVisibility(true, true, typeof(TeilnahmeToken))]
        TeilnehmerEmawDaten? EmawDaten => Tn?.EmawDaten?.LastOrDefault();

        [Category("Teilnahmedaten - EMAW")]
        [Description("Der Ansprechpartner bei der BA im Rahmen der elektronischen Maßnahmeabwicklung.")]
        [DirectoryVisibility(true, true, typeof(TeilnahmeToken))]
        public TnApBaToken AnsprechpartnerBA => new TnApBaToken(Tokenizer!, EmawDaten) { Tokenizer = this.Tokenizer };

        [Category("Teilnahmedaten - EMAW")]
        [Description("Die Bemerkungen aus coSach im Rahmen der elektronischen Maßnahmeabwicklung.")]
        [DirectoryVisibility(true, true, typeof(TeilnahmeToken))]
        public TextToken BemerkungCoSach => new (EmawDaten?.BemerkungCoSach);

        [Category("Teilnahmedaten - EMAW")]
        [Description("Weitere Bemerkungen im Rahmen der elektronischen Maßnahmeabwicklung.")]
        [DirectoryVisibility(true, true, typeof(TeilnahmeToken))]
        public TextToken EmawBemerkungen => new (EmawDaten?.Bemerkungen);

        /// <summary>
        /// The id is converted with ToString, so a missing Traeger or CoSachID yields a token over
        /// null.
        /// </summary>
        [Category("Teilnahmedaten - EMAW")]
        [Description("Die BA-interne Träger-Id im Rahmen der elektronischen Maßnahmeabwicklung.")]
        [DirectoryVisibility(true, true, typeof(TeilnahmeToken))]
        public TextToken TrägerCoSachID => new (EmawDaten?.Traeger?.CoSachID?.ToString());

        [Category("Teilnahmedaten - EMAW")]
        [Description("Die BA-interne Maßnahme-Id im Rahmen der elektronischen Maßnahmeabwicklung.")]
        [DirectoryVisibility(true, true, typeof(TeilnahmeToken))]
        public TextToken MaßnahmeCoSachID => new (EmawDaten?.Massnahme?.CoSachID?.ToString());

        [Category("Teilnahmedaten - EMAW")]
        [Description("Die BA-interne Teilnehmer-Id im Rahmen der elektronischen Maßnahmeabwicklung.")]
        [DirectoryVisibility(true, true, typeof(TeilnahmeToken))]
        public TextToken KundeCoSachID => new (EmawDaten?.Kundendaten?.CoSachID?.ToString());

        /// <summary>
        /// Loaded with the participation id and ReferenceType.Teilnahme, and reused while its key
        /// equals Tn.ID.
        /// </summary>
        [Description("Der Inhalt eines definierten Merkmals. Geben Sie den Namen des Merkmals als Parameter ein.")]
        [DirectoryVisibility(true, true, typeof(TeilnahmeToken))]
        [DontShowInReport]
        [LazyLoading]
        public MerkmalToken<TeilnahmeToken>? Merkmal
            {
            get
                {
                if (Tn == null)
                    return null;

                if (zj != null && zj.PrimaryKeyInt == Tn!.ID)
                    return zj;

                zj = new MerkmalToken<TeilnahmeToken>(Tokenizer!, ReferenceType.Teilnahme);
                Task.Run(async () => await zj.LoadData(Tn.ID)).Wait();

                return zj;
                }
            }

        [Description("Hiermit können Daten zu praktische Tätigkeiten abgerufen werden. Es wird der nach Zeitraum aktuelle oder das nächste in der Zukunft liegende Eintrag genutzt.")]
        [LazyLoading]
        [DontShowInReport]
        [DirectoryVisibility(true, true, typeof(TeilnahmeToken))]
        public PraktikumToken? Praktikum
            {
            get
                {
                // The cast needs the context value to be null or a boxed long; another boxed type
                // throws InvalidCastException.
                long? PraktikumId = (long?)Tokenizer!.ContextIds[ReferenceType.Praktikum];

                // Reuse covers two cases: a token loaded by participation while no Praktikum id is
                // in context and the participation is unchanged, or a token loaded by a Praktikum
                // id that equals the current context id. Example: if a participation-mode token is
                // cached and id 42 appears in context, the token is rebuilt.
                if (zk != null &&
                    ((zk.PrimaryKeyType == ReferenceType.Teilnahme && PraktikumId == null && zk.PrimaryKeyInt == PrimaryKeyInt) ||
                     (zk.PrimaryKeyType == ReferenceType.Praktikum && zk.PrimaryKeyLong == PraktikumId)))
                    return zk;

                // The key type follows the context: a Praktikum id selects that entry, otherwise
                // the current participation is used.
                zk = new PraktikumToken(Tokenizer!, PraktikumId.HasValue ? ReferenceType.Praktikum : ReferenceType.Teilnahme);

                Task.Run(async () => await zk.LoadData(PraktikumId == null ? PrimaryKey! : (object)PraktikumId)).Wait();

                return zk;
                }
            }

        [Description("Zusatzangaben bei ausbildungsbegleitenden Hilfen (abH).")]
        [LazyLoading]
        [DirectoryVisibility(true, true, typeof(TeilnahmeToken))]
        public TnAbhToken? abH
            {
            get
                {
                // This and the next three getters share one pattern: the cache is keyed by this
                // token's PrimaryKey and loaded with that key instead of Tn.ID, so they also work
                // before Tn is loaded, provided the key is set.
                if (zl != null && zl.PrimaryKeyInt == PrimaryKeyInt)
                    return zl;

                zl = new TnAbhToken(Tokenizer!);
                Task.Run(async () => await zl.LoadData(PrimaryKey!)).Wait();

                return zl;
                }
            }

        [Description("Zusatzangaben bei Arbeitsgelegenheiten (AGH).")]
        [LazyLoading]
        [DirectoryVisibility(true, true, typeof(TeilnahmeToken))]
        public TnAghToken? AGH
            {
            get
                {
                if (zm != null && zm.PrimaryKeyInt == PrimaryKeyInt)
                    return zm;

                zm = new TnAghToken(Tokenizer!);
                Task.Run(async () => await zm.LoadData(PrimaryKey!)).Wait();

                return zm;
                }
            }

        [Description("Zusatzangaben bei Aus- und Weiterbildung (BaE bzw. Reha AuW).", "AuW")]
        [LazyLoading]
        [DirectoryVisibility(true, true, typeof(TeilnahmeToken))]
        public TnBaeToken? BaE
            {
            get
                {
                if (zn != null && zn.PrimaryKeyInt == PrimaryKeyInt)
                    return zn;

                zn = new TnBaeToken(Tokenizer!);
                Task.Run(async () => await zn.LoadData(PrimaryKey!)).Wait();

                return zn;
                }
            }

        [Description("Zusatzangaben beim Deutschtest für Zuwanderer (DTZ - BAMF)")]
        [LazyLoading]
        [DirectoryVisibility(true, true, typeof(TeilnahmeToken))]
        public TnDtzToken? DTZ
            {
            get
                {
                if (zo != null && zo.PrimaryKeyInt == PrimaryKeyInt)
                    return zo;

                zo = new TnDtzToken(Tokenizer!);
                Task.Run(async () => await zo.LoadData(PrimaryKey!)).Wait();

                return zo;
                }
            }

        [Description("Zusatzangaben bei Integrationskursen (IntK - BAMF)")]
        [LazyLoading]
        [DirectoryVisibility(true, true, typeof(TeilnahmeToken))]
        public BamfIntKToken? IntK
            {
            get
                {
                // This compares against this class's PrimaryKey, which hides the base class key.
                // The two can differ, because the constructors and LoadData set only this class's
                // key.
                if (zp != null && zp.PrimaryKeyInt == PrimaryKeyInt)
                    return zp;

                // Loaded with this token's own key object, as for abH, AGH, BaE and DTZ.
                zp = new BamfIntKToken(Tokenizer!);
                Task.Run(async () => await zp.LoadData(PrimaryKey!)).Wait();

                return zp;
                }
            }


        /// <summary>
        /// True exactly when Kostenträger below would return a token.
        /// </summary>
        [Description("Gibt an, ob ein Bedarfsträger vorhanden ist, der i.d.R. die Kosten übernimmt.")]
        [LazyLoading]
        [DirectoryVisibility(true, true, typeof(TeilnahmeToken))]
        public BoolToken HatKostenträger => new BoolToken(Tn?.DebitorID != null);


        [Description("Der Bedarfsträger, der i.d.R. die Kosten übernimmt.")]
        [LazyLoading]
        [DirectoryVisibility(true, true, typeof(TeilnahmeToken))]
        public AuftragDebitorToken? Kostenträger
            {
            get
                {
                if (Tn?.DebitorID == null)
                    return null;

                // Keyed by the debitor id, so the same debitor reached from another participation
                // reuses the token.
                if (zq != null)
                    if (zq.PrimaryKeyInt == (int)Tn.DebitorID!)
                        return zq;

                zq = new AuftragDebitorToken(Tokenizer!);
                Task.Run(async () => await zq.LoadData(Tn.DebitorID!.Value)).Wait();

                return zq;
                }
            }

        /// <summary>
        /// Gibt die Ansprechpartner aus.
        /// </summary>
        [Description("Der Ansprechpartner beim Kostenträger.")]
        [LazyLoading]
        [DirectoryVisibility(true, true, typeof(TeilnahmeToken))]
        public AnsprechpartnerToken? KostenträgerAp
            {
            get
                {
                // Depends only on DebitorAnsprechpartnerID, independent of whether DebitorID is
                // set.
                if (Tn?.DebitorAnsprechpartnerID == null)
                    return null;

                if (zr != null)
                    if (zr.PrimaryKeyInt == (int)Tn.DebitorAnsprechpartnerID!)
                        return zr;

                zr = new AnsprechpartnerToken(Tokenizer!);
                Task.Run(async () => await zr.LoadData(Tn.DebitorAnsprechpartnerID!.Value)).Wait();

                return zr;
                }
            }


        [Description("Gibt den Kontakt im Rahmen der Maßnahmebetreuung aus.", "Maßnahmebetreuung")]
        [IgnoreProperties]
        [LazyLoading]
        [DirectoryVisibility(true, true, typeof(TeilnahmeToken))]
        public KontaktToken? MnBetreuung
            {
            get
                {
                if (Tn?.BetreuungKontaktID == null)
                    return null;

                // Keyed by the contact id rather than the participation.
                if (zs != null)
                    if (zs.PrimaryKeyInt == (int)Tn.BetreuungKontaktID!)
                        return zs;

                zs = new KontaktToken(Tokenizer!);
                Task.Run(async () => await zs.LoadData(Tn.BetreuungKontaktID!.Value)).Wait();

                return zs;
                }
            }

        [Description("Gibt den Ansprechpartner beim Kontakt im Rahmen der Maßnahmebetreuung aus.", "MaßnahmebetreuungAp", "Maßnahmebetreuung.Ap")]
        [LazyLoading]
        [DirectoryVisibility(true, true, typeof(TeilnahmeToken))]
        public AnsprechpartnerToken? MnBetreuungAp
            {
            get
                {
                if (Tn?.BetreuungKontaktAnsprechpartnerID == null)
                    return null;

                // Keyed by the contact person id; it is checked independently of
                // BetreuungKontaktID.
                if (zt != null)
                    if (zt.PrimaryKeyInt == (int)Tn.BetreuungKontaktAnsprechpartnerID!)
                        return zt;

                zt = new AnsprechpartnerToken(Tokenizer!);
                Task.Run(async () => await zt.LoadData(Tn.BetreuungKontaktAnsprechpartnerID!.Value)).Wait();

                return zt;
                }
            }

        [Description("Ruft das Qualifizierungsergebnis ab. " +
            "\r\nStandardmäßig wird das zum Stichtag gültig Ergebnis ausgegeben. " +
            "\r\nBei Verwendung von Abschnitten kann das Ergebnis eines bestimmten " +
            "\r\nAbschnitts ausgegeben werden, indem das Kürzel des Abschnitts als " +
            "\r\nParameter angegeben wird.")]
        [LazyLoading]
        [DirectoryVisibility(true, true, typeof(TeilnahmeToken))]
        public ErgebnisToken? Ergebnis
            {
            get
                {
                if (Tn == null)
                    return null;

                // Reused while its key equals Tn.ID; otherwise it is loaded for the current
                // participation.
                if (zu != null && zu.PrimaryKeyInt == Tn!.ID)
                    return zu;

                zu = new ErgebnisToken(Tokenizer!);
                Task.Run(async () => await zu.LoadData(Tn.ID)).Wait();

                return zu;
                }
            }

        [Description("Ermittelt eine Prüfung. Die Prüfungsart wird als Parameter übergeben. Sie finden eine Liste in der Eigenschaft 'Art'.")]
        [LazyLoading]
        [DirectoryVisibility(true, true, typeof(TeilnahmeToken))]
        [DontShowInReport]
        public PrüfungToken? Prüfung
            {
            get
                {
                if (Tn == null)
                    return null;

                // Reused while its key equals Tn.ID; the four shortcuts below all read through
                // this cached token.
                if (zv != null && zv.PrimaryKeyInt == Tn!.ID)
                    return zv;

                zv = new PrüfungToken(Tokenizer!);
                Task.Run(async () => await zv.LoadData(Tn.ID)).Wait();

                return zv;
                }
            }

        [Description("Gibt eine Liste der Prüfungen aus.")]
        [LazyLoading]
        [DirectoryVisibility(true, true, typeof(TeilnahmeToken))]
        public PrüfungenToken? Prüfungen
            {
            get
                {
                if (Tn == null)
                    return null;

                // Keyed by Tn.ID like Prüfung, but cached separately from it.
                if (zw != null && zw.PrimaryKeyInt == Tn!.ID)
                    return zw;

                zw = new PrüfungenToken(Tokenizer!);
                Task.Run(async () => await zw.LoadData(Tn.ID)).Wait();

                return zw;
                }
            }

        /// <summary>
        /// Because it routes through the cached Prüfung, the test data is loaded at most once per
        /// participation for HSA, ZP, AP and GP together.
        /// </summary>
        [Obsolete("Verwenden Sie stattdessen #Tn.Prüfung(HSA)...")]
        [Description("Verwenden Sie stattdessen #Tn.Prüfung(HSA)...")]
        [DontShowInReport]
        [DirectoryVisibility(true, true, typeof(TeilnahmeToken))]
        public PrüfungToken? HsaPrüfung => Prüfung.GetValue("HSA");

        [Obsolete("Verwenden Sie stattdessen #Tn.Prüfung(ZP)...")]
        [Description("Verwenden Sie stattdessen #Tn.Prüfung(ZP)...")]
        [DontShowInReport]
        [DirectoryVisibility(true, true, typeof(TeilnahmeToken))]
        public PrüfungToken? Zwischenprüfung => Prüfung.GetValue("ZP");

        [Obsolete("Verwenden Sie stattdessen #Tn.Prüfung(AP)...")]
        [Description("Verwenden Sie stattdessen #Tn.Prüfung(AP)...")]
        [DontShowInReport]
        [DirectoryVisibility(true, true, typeof(TeilnahmeToken))]
        public PrüfungToken? Abschlussprüfung => Prüfung.GetValue("AP");

        [Obsolete("Verwenden Sie stattdessen #Tn.Prüfung(GP)...")]
        [Description("Verwenden Sie stattdessen #Tn.Prüfung(GP)...")]
        [DontShowInReport]
        [DirectoryVisibility(true, true, typeof(TeilnahmeToken))]
        public PrüfungToken? Gesellenprüfung => Prüfung.GetValue("GP");

        [Description("Hiermit können Sie Angaben zum Aw abrufen.")]
        [LazyLoading]
        [DirectoryVisibility(true, true, typeof(TeilnahmeToken))]
        [DontShowInReport]
        public IExternalAnwToken? Aw
            {
            get
                {
                if (Tn == null)
                    return null;

                // Equals on boxed objects matches only if the external token stores its key as a
                // boxed int equal to Tn.ID.
                if (zx != null && Equals(zx.PrimaryKey, Tn.ID))
                    return zx;

                zx = Tokenizer!.ResolveExternalToken<IExternalAnwToken>();

                // When the tokenizer resolves no implementation, zx stays null and resolution is
                // tried again on the next access.
                if (zx != null)
                    Task.Run(async () => await zx.LoadData(Tn.ID)).Wait();

                return zx;
                }
            }

        [Description("Hiermit können Sie Angaben zu erfassten Leistungen abrufen.")]
        [LazyLoading]
        [DirectoryVisibility(true, true, typeof(TeilnahmeToken))]
        [DontShowInReport]
        public IExternalLeistungToken? Lst
            {
            get
                {
                if (Tn == null)
                    return null;

                if (zy != null && Equals(zy.PrimaryKey, Tn.ID))
                    return zy;

                zy = Tokenizer!.ResolveExternalToken<IExternalLeistungToken>();

                if (zy != null)
                    {
                    // Key type and page mode are set before LoadData so that the load uses them.
                    zy.PrimaryKeyType = ReferenceType.Teilnahme;
                    zy.LeistungPageMode = LeistungenPageMode.Manuell;

                    Task.Run(async () => await zy.LoadData(Tn.ID)).Wait();
                    }

                return zy;
                }
            }

        [Description("Hiermit können Sie Angaben zum Urlaub abrufen.")]
        [LazyLoading]
        [DirectoryVisibility(true, true, typeof(TeilnahmeToken))]
        [DontShowInReport]
        public UrlaubToken? Urlaub
            {
            get
                {
                if (Tn == null)
                    return null;

                // Reused while its key equals Tn.ID; the Tokenizer is passed both to the
                // constructor and in the initializer.
                if (zz != null && zz.PrimaryKeyInt == Tn!.ID)
                    return zz;

                zz = new UrlaubToken(Tokenizer!) { Tokenizer = this.Tokenizer} ;
                Task.Run(async () => await zz.LoadData(Tn.ID)).Wait();

                return zz;
                }
            }

        [Description("Hiermit können Sie die aktuell gültigen Arbeitszeiten abrufen.")]
        [LazyLoading]
        [DirectoryVisibility(true, true, typeof(TeilnahmeToken))]
        public ArbeitszeitToken<Teilnahmeverlauf>? Arbeitszeiten
            {
            get
                {
                if (Tn == null)
                    return null;

                // Keyed by Tn.ID like the other participation-level children.
                if (aaa != null && aaa.PrimaryKeyInt == Tn!.ID)
                    return aaa;

                aaa = new ArbeitszeitToken<Teilnahmeverlauf>(Tokenizer!);
                Task.Run(async () => await aaa.LoadData(Tn.ID)).Wait();

                return aaa;
                }
            }

        /// <summary>
        /// Gibt die Gruppenmitgliedschaften aus.
        /// </summary>
        [Description("Die Gruppen, denen die Teilnahme zugeordnet ist. Als Parameter können Sie das Trennzeichen angeben.")]
        [DirectoryVisibility(true, true, typeof(TeilnahmeToken))]
        public ListToken<TextToken>? Gruppen
            {
            get
                {
                // This checks Person from the participant data instead of Tn, and the group names
                // come from the tokenizer's external data under the key "Tn.Gruppen" rather than
                // from the loaded record.
                if (Person == null)
                    return null;

                IEnumerable<string> gruppen = Tokenizer!.RequestExternTokenData("Tn.Gruppen") as IEnumerable<string>;

                return new ListToken<TextToken>(Tokenizer!, [.. gruppen.Select(x => new TextToken(x))]);
                }
            }

        /// <summary>
        /// Gibt den Standard-Abrechnungsmodus bei diesem Auftrag an.
        /// </summary>
        [Description("Gibt den Standard-Abrechnungsmodus bei diesem Auftrag an.")]
        public EnumToken<Raldero.Types.Enums.TnAbrechnungModus> StdAbrechnung => new (Tn?.EnhancedProps.Abrechnungsmodus);

        /// <summary>
        /// Gibt die AVGS-Gutscheine aus.
        /// </summary>
        [Description("Gibt Infos zu Aktivierungs- und Vermittlungsgutscheinen (AVGS) an.")]
        public TnAbrItemToken<TnAvgsItemToken> AVGS
            {
            get
                {
                // Built new on every access, with no cache; a null Tn or null AvgsItems gives the
                // token a null item list.
                TnAbrItemToken<TnAvgsItemToken> token = new TnAbrItemToken<TnAvgsItemToken>(Tokenizer!, Tn?.EnhancedProps.AvgsItems?.Select(x => new TnAvgsItemToken(Tokenizer!, x)).ToArray());

                // Only a Leistung id in the tokenizer context triggers a load; the cast needs a
                // boxed int there, unlike the Praktikum id, which must be a long.
                if (Tokenizer!.ContextIds[ReferenceType.Leistung] != null)
                    Task.Run(async () => await token.LoadData(((int?)Tokenizer!.ContextIds[ReferenceType.Leistung])!.Value)).Wait();

                return token;
                }
            }

        /// <summary>
        /// Gibt die BGS-Gutscheine aus.
        /// </summary>
        [Description("Gibt Infos zu Bildungsgutscheinen (BGS) an.")]
        public TnAbrItemToken<TnBgsItemToken> BGS
            {
            get
                {
                // Same flow as AVGS, using the BgsItems of the enhanced properties.
                TnAbrItemToken<TnBgsItemToken> token = new TnAbrItemToken<TnBgsItemToken>(Tokenizer!, Tn?.EnhancedProps.BgsItems?.Select(x => new TnBgsItemToken(Tokenizer!, x)).ToArray());

                if (Tokenizer!.ContextIds[ReferenceType.Leistung] != null)
                    Task.Run(async () => await token.LoadData(((int?)Tokenizer!.ContextIds[ReferenceType.Leistung])!.Value)).Wait();

                return token;
                }
            }

        /// <summary>
        /// Reads Tn.ID, so it is empty until a record is loaded, even if PrimaryKey is set.
        /// </summary>
        [Description("Die interne Identifikationsnummer der Teilnahme.")]
        public ZahlToken<int> TnId => new (Tn?.ID);

        /// <summary>
        /// Wraps the record's technical data; it is null when Tn is not loaded.
        /// </summary>
        [Description("Stellt allgemeine Angaben zum Datensatz zur Verfügung.")]
        [DirectoryVisibility(false, false)]
        public TechDatenToken TnDsInfo => new (Tokenizer!, Tn?.TechDaten);

        #endregion Platzhalter
        }
    }
