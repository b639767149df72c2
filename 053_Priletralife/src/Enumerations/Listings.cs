/*
 * Serves application-wide reference lists through static members that share one lazily created
 * MemoryCache. These include countries, languages, reasons, statuses, finance accounts, users and
 * icons. Most list getters first ask FromCache for their key. On a miss they open a data context,
 * load the rows, build the result while the context is still open, and store it with ToCache. The
 * cache and its sliding-expiration policy are created on the first store, and only when
 * CommonCacheTime is non-zero. ClearCache drops chosen entries or trims the whole cache, and the
 * icon dictionary lives in its own field outside the cache.
 */
using DevExpress.Xpf.SpellChecker;
using Microsoft.EntityFrameworkCore;
using NLog;
using Priletra.emaw.Core;
using Priletra.emaw.Core.emaw218;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.Extensions;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.data;
using Priletra.life.Identity;
using Priletra.life.Managers.Auftrag;
using Priletra.life.Options;
using Priletra.Resources;
using Priletra.Resources.WKZ2008;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.Caching;
using System.Security;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;

namespace Priletra.life.Enumerations;

/// <summary>
/// Holds only static members, so every list, the cache and the icon dictionary are shared by the
/// whole process.
/// </summary>
public class Listings
{
    /// <summary>
    /// Guards ReferenzNrArten alone; no other getter here takes a lock.
    /// </summary>
    private static readonly Lock _RefArtenSync = new();

    #region CacheManager
    /// <summary>
    /// Stays null until ToCache first stores something, so a null value means "nothing cached yet",
    /// not "caching off".
    /// </summary>
    static private MemoryCache Cache;
    /// <summary>
    /// Built once in InitializeCache and reused for every Set, so every entry gets the same sliding
    /// expiration and removal callback.
    /// </summary>
    static private CacheItemPolicy CachePolicy;

    /// <summary>
    /// Looks up CacheKey and, on a miss, optionally fills the entry from DefaultValueCallback.
    /// While the cache has not been created, Data is default unless DefaultValueCallback is given, so
    /// callers without a callback must be able to load data themselves when null comes back. A callback result of null
    /// is returned but not stored.
    /// </summary>
    static private void FromCache<T>(out T Data, string CacheKey, Func<T> DefaultValueCallback = null)
    {
        // With no cache, a getter without a callback gets null and must load itself; its own
        // ToCache call then creates the cache for later reads.
        if (Cache == null)
        {
            Data = DefaultValueCallback != null ? DefaultValueCallback() : default;
            if (Data != null) ToCache(CacheKey, Data);
            return;
        }

        // MemoryCache.Get yields null for an unknown or expired key, and the cast of null to the
        // reference types used here also yields null, which counts as a miss.
        Data = (T)Cache.Get(CacheKey);
        if (Data == null && DefaultValueCallback != null)
        {
            Data = DefaultValueCallback();
            if (Data != null) ToCache(CacheKey, Data);
        }
    }

    /// <summary>
    /// Stores Data under CacheKey, creating the cache on first use; a second store under the same
    /// key replaces the first entry.
    /// </summary>
    static private void ToCache<T>(string CacheKey, T Data)
    {
        // A CommonCacheTime of 0 turns caching off entirely: nothing is stored, the cache is never
        // created, and every getter reloads from its source on each access.
        if (App.Settings.CommonCacheTime == 0)
            return;
        if (Cache == null)
            InitializeCache();
        var Item = new CacheItem(CacheKey, Data);
        Cache.Set(Item, CachePolicy);
    }

    /// <summary>
    /// Removal callback from the shared policy; it logs the key and the reason, such as expiry or
    /// an explicit Remove.
    /// </summary>
    static void CacheItemRemoved(CacheEntryRemovedArguments arguments)
    {
        Log.Debug($"CACHE-removed: {arguments.CacheItem.Key}, because: {arguments.RemovedReason}");
    }

    /// <summary>
    /// Runs only from ToCache, so it reads CommonCacheTime at the first store; later changes to
    /// that setting do not alter the policy.
    /// </summary>
    static private void InitializeCache()
    {
        // MemoryCache.Default is the one default instance of the process, so its entries live as
        // long as the process unless removed or expired.
        Cache = MemoryCache.Default;
        // CommonCacheTime is read as seconds: 300 gives a five-minute sliding window that restarts
        // each time the entry is read.
        CachePolicy = new CacheItemPolicy()
        {
            Priority = CacheItemPriority.Default,
            SlidingExpiration = new TimeSpan(0, 0, App.Settings.CommonCacheTime),
            RemovedCallback = CacheItemRemoved
        };
    }

    /// <summary>
    /// Empties the cached lists in one call; it leaves the separate Icons field untouched and does
    /// nothing before the cache exists.
    /// </summary>
    static public void ClearCache()
    {
        if (Cache == null) return;
        // Asks MemoryCache to trim 100 percent of its entries.
        Cache.Trim(100);
    }

    /// <summary>
    /// The strings removed here must match, character for character, the keys the getters use when
    /// storing. Feiertage maps to "DeutscheFeiertage" and RefNrArten maps to "ReferenzNrArten".
    /// Keys with no case here, such as "Staatsangehörigkeiten", "Sprachen" or "Aufträge", leave
    /// only by expiry or the Trim overload.
    /// </summary>
    static public void ClearCache(CachedListToClear List)
    {
        // Because of this early return, even the Icons case does nothing until some list has been
        // stored.
        if (Cache == null) return;
        switch (List)
        {
            case CachedListToClear.Filterfelder:
                Cache.Remove("Filterfelder");
                break;
            case CachedListToClear.Berufsfelder:
                Cache.Remove("Berufsfelder");
                break;
            case CachedListToClear.Schulabschlüsse:
                Cache.Remove("Schulabschlüsse");
                break;
            case CachedListToClear.RefNrArten:
                Cache.Remove("ReferenzNrArten");
                break;
            case CachedListToClear.VorgängeStatus:
                Cache.Remove("VorgängeStatus");
                break;
            case CachedListToClear.VorgängeStatusWechselGründe:
                Cache.Remove("VorgängeStatusWechselGründe");
                break;
            case CachedListToClear.VorgängeKontaktarten:
                Cache.Remove("VorgängeKontaktarten");
                break;
            case CachedListToClear.VorgängeArbeitsschritteStatus:
                Cache.Remove("VorgängeArbeitsschritteStatus");
                break;
            case CachedListToClear.VorgängeKategorien:
                Cache.Remove("VorgängeKategorien");
                break;
            case CachedListToClear.Icons:
                // Icons are kept in a field rather than in the cache, so they are reset by nulling
                // it; the next Icons read rebuilds them.
                _Icons = null;
                break;
            case CachedListToClear.Bankleitzahlen:
                Cache.Remove("Bankleitzahlen");
                break;
            case CachedListToClear.Postleitzahlen:
                Cache.Remove("Postleitzahlen");
                break;
            case CachedListToClear.Wirtschaftszweige:
                Cache.Remove("Wirtschaftszweige");
                break;
            case CachedListToClear.Beziehungsarten:
                Cache.Remove("Beziehungsarten");
                break;
            case CachedListToClear.Branchen:
                Cache.Remove("Branchen");
                break;
            case CachedListToClear.Beendigungsgründe:
                Cache.Remove("Beendigungsgründe");
                break;
            case CachedListToClear.Verbleibsgründe:
                Cache.Remove("Verbleibsgründe");
                break;
            case CachedListToClear.Auftragstypen:
                Cache.Remove("Auftragstypen");
                break;
            case CachedListToClear.FinanzKonten:
                // ToArray takes a snapshot of the matching entries first, so entries are removed
                // without changing the cache while it is being enumerated. Keys look like
                // "FinanzKonten[7]", one per Wirtschaftsjahr. "FinanzKostenstellen[7]" does not
                // start with "FinanzKonten", so the two cases never remove each other's entries.
                foreach (var item in Cache.Where(x => x.Key.StartsWith("FinanzKonten")).ToArray())
                    Cache.Remove(item.Key);
                break;
            case CachedListToClear.FinanzKostenstellen:
                foreach (var item in Cache.Where(x => x.Key.StartsWith("FinanzKostenstellen")).ToArray())
                    Cache.Remove(item.Key);
                break;
            case CachedListToClear.Länder:
                Cache.Remove("Länder");
                break;
            case CachedListToClear.AwSchlüsselSummen:
                Cache.Remove("AwSchlüsselSummen");
                break;
            case CachedListToClear.Fristenarten:
                Cache.Remove("Fristenarten");
                break;
            case CachedListToClear.Feiertage:
                Cache.Remove("DeutscheFeiertage");
                break;
            case CachedListToClear.Markierungen:
                Cache.Remove("Markierungen");
                break;
        }
    }
    #endregion

    #region Länder
    /// <summary>
    /// Row type for the countries table, filled by LoadClassBase.Load; it adds EU membership and
    /// short-name correction helpers on top of the columns.
    /// </summary>
    [FROM(Common.Laender)]
    public class Land : LoadClassBase
    {
        /// <summary>
        /// Holds 27 ISO alpha-3 codes; IsFromEU checks Code3 against this list.
        /// </summary>
        private static readonly string[] EuIso3Countries =
        [
            "BEL", "BGR", "DNK", "DEU", "EST", "FIN", "FRA", "GRC", "IRL", "ITA", "HRV",
            "LVA", "LTU", "LUX", "MLT", "NLD", "AUT", "POL", "PRT", "ROU", "SWE", "SVK", "SVN",
            "ESP", "CZE", "HUN", "CYP"
        ];

        /// <summary>
        /// Pairs a long Kurzname (Item1) with its display form (Item2); only an exact,
        /// case-sensitive match of Item1 is replaced.
        /// </summary>
        private static readonly IEnumerable<Tuple<string, string>> KurznameMappings =
        [
            new("Plurinationaler Staat Bolivien", "Bolivien"),
            new("Bosnien und Herzegowina", "Bosnien/Herzegowina"),
            new("Dominikanische Republik", "Dominikanische Rep."),
            new("Iran, Islamische Republik", "Iran"),
            new("Laos, Demokratische Volksrepublik", "Laos"),
            new("Libysch-Arabische Dschamahirija", "Lybien"),
            new("Syrien, Arabische Republik", "Syrien"),
            new("Tansania, Vereinigte Republik", "Tansania"),
            new("Tschechische Republik", "Tschechien"),
            new("Venezuela, Bolivarische Republik", "Venezuela"),
            new("Zentralafrikanische Republik", "Zentralafrika"),
            new("Kongo, Demokratische Republik", "Kongo"),
            new("Sudan (einschliesslich Südsudan)", "Sudan"),
            new("St. Vincent und die Grenadinen", "St. Vincent"),
            new("Palästinensische Gebiete", "Palästina"),
            new("Vereinigte Staaten", "USA"),
            new("Vereinigtes Königreich", "Großbritannien"),
        ];

        public int ID { get; set; }
        public string Kurzname { get; set; }
        /// <summary>
        /// Returns the mapped short form, for example "Vereinigte Staaten" becomes "USA"; any name
        /// not in the list, including null, comes back unchanged.
        /// </summary>
        public string KurznameKorrigiert() => KorrekturLänderkurznamen(Kurzname);
        /// <summary>
        /// Plain string equality is case-sensitive, so "deu" or a Code3 with trailing spaces gives
        /// false, and a null Code3 gives false as well.
        /// </summary>
        public bool IsFromEU() => IsEuLand(Code3);
        public string Name { get; set; }
        public string Adjektiv { get; set; }
        public string Code2 { get; set; }
        public string Code3 { get; set; }
        public int? InGeCode { get; set; }
        public bool HatBundesland { get; set; }
        public string NameBundesland { get; set; }

        /// <summary>
        /// Prefers Kurzname, then Name, and trims the result; Code2 is used only when both names
        /// are null. A Kurzname of "  " trims to an empty string rather than falling through to
        /// Code2.
        /// </summary>
        public override string ToString() => (Kurzname ?? Name)?.Trim() ?? Code2;

        /// <summary>
        /// Passes no parameter values, so the whole table as selected by the attributes is
        /// returned.
        /// </summary>
        public static IEnumerable<Land> Load(QlDataContext db) => LoadClassBase.Load<Land>(db, new object[0]);

        /// <summary>
        /// Runs Load through QlDataContext.ExecuteFunction with the given context.
        /// </summary>
        public static IEnumerable<Land> LoadSafe(QlDataContext db) =>
            QlDataContext.ExecuteFunction(db, x => Load(x));

        private bool IsEuLand(string IsoAplha3Code) => EuIso3Countries.Contains(IsoAplha3Code);

        /// <summary>
        /// Uses FirstOrDefault, so if Item1 ever appeared twice the earlier pair would win.
        /// </summary>
        internal static string KorrekturLänderkurznamen(string Kurzname) => KurznameMappings
            .FirstOrDefault(x => x.Item1 == Kurzname)?.Item2 ?? Kurzname;
    }

    /// <summary>
    /// Country list keyed "Länder"; Staatsangehörigkeiten and DeutscheFeiertage read this property,
    /// so a miss here may open a second context while theirs runs.
    /// </summary>
    static public IEnumerable<Land> Länder
    {
        get
        {
            // A miss loads through Land.LoadSafe and caches that result as returned, without
            // further ordering or filtering.
            FromCache(out IEnumerable<Land> Data, "Länder");
            if (Data == null)
                using (var db = ConnectionManager.NewDataContext("Länder"))
                {
                    Data = Land.LoadSafe(db);
                    ToCache("Länder", Data);
                }

            return Data;
        }
    }

    /// <summary>
    /// Derived from Länder rather than from the database directly. A cached copy stays until expiry
    /// or Trim even after Länder itself is cleared, because ClearCache has no case for this key.
    /// </summary>
    static public IEnumerable<Staatsangehörigkeit> Staatsangehörigkeiten
    {
        get
        {
            FromCache(out IEnumerable<Staatsangehörigkeit> Data, "Staatsangehörigkeiten");
            if (Data == null)
            {
                // Keeps only countries with a non-empty Adjektiv, sorts by it, and carries the
                // country ID over. InGeCode 997 sets IsStaatenlos, 999 sets IsUnbekannt, and any
                // other value, or null, leaves both false.
                Data = new List<Staatsangehörigkeit>();
                ((List<Staatsangehörigkeit>)Data).AddRange(Länder
                   .Where(l =>string.IsNullOrEmpty(l.Adjektiv) is false)
                   .OrderBy(l => l.Adjektiv)
                   .Select(l => new Staatsangehörigkeit
                   {
                       LandId = l.ID,
                       IsStaatenlos = l.InGeCode == 997,
                       IsUnbekannt = l.InGeCode == 999,
                       Name = l.Adjektiv,
                       IngeCode = l.InGeCode
                   })
                   .ToArray()
                   );
                ToCache("Staatsangehörigkeiten", Data);
            }

            return Data;
        }
    }

    /// <summary>
    /// Unlike most lists here, this one has no deleted-row filter; every row of Bundeslaender comes
    /// back, sorted by Name.
    /// </summary>
    public static IEnumerable<Bundeslaender> Bundesländer
    {
        get
        {
            FromCache(out IEnumerable<Bundeslaender> Data, "Bundesländer");
            if (Data == null)
                using (var db = ConnectionManager.NewDataContext("Bundesländer"))
                {
                    // ToArray runs the query inside the using block. A deferred query would
                    // otherwise execute after the context is disposed and fail.
                    Data = db.Bundeslaender.AsNoTracking().OrderBy(l => l.Name).ToArray();
                    ToCache("Bundesländer", Data);
                }

            return Data;
        }
    }
    #endregion

    #region Sprachen
    /// <summary>
    /// Row type for the languages table; the ORDER attribute on NameGerman marks the column the
    /// loaded list is ordered by.
    /// </summary>
    [FROM(Common.Sprachen)]
    public class Sprache : LoadClassBase
    {
        [ORDER] public string NameGerman { get; set; }

        public static IEnumerable<Sprache> Load(QlDataContext db) => LoadClassBase.Load<Sprache>(db, new object[0]);

        public static IEnumerable<Sprache> LoadSafe(QlDataContext db) =>
            QlDataContext.ExecuteFunction(db, x => Load(x));
    }

    /// <summary>
    /// Same miss-load-store pattern as Länder; the list is shared by all clients under one key.
    /// </summary>
    public static IEnumerable<Sprache> Sprachen
    {
        get
        {
            FromCache(out IEnumerable<Sprache> Data, "Sprachen");
            if (Data == null)
                using (var db = ConnectionManager.NewDataContext("Sprachen"))
                {
                    Data = Sprache.LoadSafe(db);
                    ToCache("Sprachen", Data);
                }

            return Data;
        }
    }
    #endregion

    #region Beziehungsarten
    /// <summary>
    /// Relationship kinds loaded through BeziehungenTyp.BezEdit.LoadSafe.
    /// </summary>
    public static IEnumerable<BeziehungenTyp.BezEdit> Beziehungsarten
    {
        get
        {
            FromCache(out IEnumerable<BeziehungenTyp.BezEdit> Data, "Beziehungsarten");
            if (Data == null)
                using (var db = ConnectionManager.NewDataContext("Beziehungsarten"))
                {
                    // SaveChanges is called on each item once, right after loading and before
                    // caching. A cache hit returns the items without that call.
                    Data = BeziehungenTyp.BezEdit.LoadSafe(db);
                    foreach (var item in Data)
                        item.SaveChanges();
                    ToCache("Beziehungsarten", Data);
                }

            return Data;
        }
    }
    #endregion

    #region Fachverbände
    /// <summary>
    /// Association list sorted by Bezeichnung, with no deleted-row or client filter.
    /// </summary>
    public static IEnumerable<Fachverbände> Fachverbände
    {
        get
        {
            FromCache(out IEnumerable<Fachverbände> Data, "Fachverbände");
            if (Data == null)
                using (var db = ConnectionManager.NewDataContext("Fachverbände"))
                {
                    Data = db.Fachverbände.OfType<Fachverbände>().AsNoTracking().OrderBy(l => l.Bezeichnung)
                        .ToArray();
                    ToCache("Fachverbände", Data);
                }

            return Data;
        }
    }
    #endregion

    #region AwSchlüsselssummen
    public static IEnumerable<AnwesenheitsschluesselSummen> AwSchlüsselSummen
    {
        get
        {
            // This is the only property that fills through the FromCache callback. Before the
            // cache exists the callback still runs, so the list is loaded.
            var Data = (AnwesenheitsschluesselSummen[]?)null;
            FromCache(out Data, "AwSchlüsselSummen", () =>
            {
                // The context is created inside the callback, so it is only opened on a miss, and
                // ToArray finishes the query before it is disposed.
                using ( var db = ConnectionManager.NewDataContext( "AwSchlüsselSummen"))
                {
                    return db.AnwesenheitsschluesselSummen.AsNoTracking().ToArray();
                }
            });
            return Data;
        }
    }
    #endregion

    #region Sportarten
    /// <summary>
    /// Sports list sorted by Bezeichnung; ClearCache has no case for this key, so it refreshes only
    /// by expiry or Trim.
    /// </summary>
    public static IEnumerable<Sportarten> Sportarten
    {
        get
        {
            FromCache(out IEnumerable<Sportarten> Data, "Sportarten");
            if (Data == null)
                using (var db = ConnectionManager.NewDataContext("Sportarten"))
                {
                    Data = db.Sportarten.AsNoTracking().OrderBy(l => l.Bezeichnung).ToArray();
                    ToCache("Sportarten", Data);
                }

            return Data;
        }
    }
    #endregion

    #region Filterfelder
    /// <summary>
    /// Filter field row plus its list entries; the shown getter fills the Filterfelder entity type
    /// instead, and this class only adds the Eintraege property.
    /// </summary>
    public class FilterFeld : LoadFilterFeld
    {
        public IEnumerable<FilterFeldEintrag> Eintraege { get; set; }
    }


    /// <summary>
    /// Row type for filter fields; Load supplies MandantID as the single parameter value and the
    /// ORDER attribute sorts by Bezeichnung.
    /// </summary>
    [FROM(FILTER.Filterfelder)]
    [WHERE(" NOT ", "MandantID IS NULL", " AND ", "MandantID = ", " @p0 ", " AND ", "TechDatenGeloescht = 0")]
    public class LoadFilterFeld : LoadClassBase
    {
        public int ID { get; set; }
        [ORDER] public string Bezeichnung { get; set; }
        public string Feldname { get; set; }
        public string Kurzname { get; set; }
        public string Gruppierung { get; set; }
        public string Nutzungshinweis { get; set; }
        public string StandardWert { get; set; }
        public int Typ { get; set; }
        public int Datentyp { get; set; }
        public bool? DatentypIsLink { get; set; }
        public bool FreieEingabe { get; set; }
        public bool InFilterSichtbar { get; set; }
        public bool InListenSichtbar { get; set; }
        public bool IstPersonenfilter { get; set; }
        public bool IstTeilnehmerfilter { get; set; }
        public bool IstMitarbeiterfilter { get; set; }
        public bool IstFallfilter { get; set; }
        public bool IstMitgliederfilter { get; set; }
        public bool IstAnsprechpartnerfilter { get; set; }
        public bool IstKontaktefilter { get; set; }
        public bool IstGruppenfilter { get; set; }
        public bool IstAuftragsfilter { get; set; }
        public bool IstUnterrichtsfilter { get; set; }
        public bool IstMitgliedschaftsfilter { get; set; }
        public bool IstRessourcenartFilter { get; set; }
        public bool IstVorgängefilter { get; set; }
        public bool IstVerträgefilter { get; set; }
        public bool IstVorgängeArbeitsschrittefilter { get; set; }
        public bool IstFirmenAdressFilter { get; set; }
        public bool IstPersonenAdressFilter { get; set; }
        public int Gruppensortierung { get; set; }
        public int Feldsortierung { get; set; }

        public static IEnumerable<LoadFilterFeld> Load(int MandantID, QlDataContext db) =>
            LoadClassBase.Load<LoadFilterFeld>(db, new object[] { MandantID });
    }

    /// <summary>
    /// Entries of filter fields, selected by a list of field IDs passed as one table-valued
    /// parameter.
    /// </summary>
    [FROM(FILTER.FilterfelderEintraege)]
    [WHERE("FilterFeldID IN", " (SELECT ID FROM @IDList1) ")]
    public class FilterFeldEintrag : LoadClassBase
    {
        public int ID { get; set; }
        public int FilterfeldID { get; set; }
        public string Eintrag { get; set; }

        /// <summary>
        /// An empty ID list returns an empty array at once without querying. A null list throws
        /// from Any, because Enumerable.Any rejects null.
        /// </summary>
        public static IEnumerable<FilterFeldEintrag> Load(IEnumerable<int> FilterFeldIDs, QlDataContext db)
        {
            if (FilterFeldIDs.Any() == false) return Array.Empty<FilterFeldEintrag>();
            return LoadClassBase.Load<FilterFeldEintrag>(db, new[] { FilterFeldIDs });
        }
    }


    /// <summary>
    /// Without an active client (MainModule.ActMandant null) nothing is loaded or cached and an
    /// empty array is returned, so the next read tries again.
    /// </summary>
    public static IEnumerable<Filterfelder> Filterfelder
    {
        get
        {
            FromCache(out IEnumerable<Filterfelder> Data, "Filterfelder");
            if (Data == null && MainModule.ActMandant != null)
                using (var db = ConnectionManager.NewDataContext("Filterfelder"))
                {
                    // Include loads each field's Eintraege in the same query. Only fields that are
                    // neither deleted nor archived and belong to the current client are kept. A
                    // null MandantID is excluded by the HasValue check, so global fields never
                    // appear here.
                    Data = db.Filterfelder.Include(f => f.Eintraege).AsNoTracking()
                        .Where(x => x.TechDaten.Geloescht == false && x.TechDaten.Archiviert == false &&
                                    (x.MandantID.HasValue && x.MandantID.Value == IdentityManager.ClientId)).ToArray();
                    ToCache("Filterfelder", Data);
                }

            // The null fallback covers only the no-client case; a loaded list is never null
            // because ToArray always returns an array.
            return Data ?? [];
        }
    }
    #endregion

    #region Berufsfelder
    /// <summary>
    /// Shape handed to callers: the flat TechDaten* columns of LoadBerufsfeld folded into one
    /// TechDatenType.
    /// </summary>
    public class Berufsfeld
    {
        public int ID { get; set; }
        public string Bezeichnung { get; set; }
        public TechDatenType TechDaten { get; set; }
    }


    /// <summary>
    /// Row type for occupational fields, filtered by client and deleted flag through its attributes
    /// and ordered by Bezeichnung.
    /// </summary>
    [FROM(ZALLELIO.Berufsfelder)]
    [WHERE("MandantID =", " @p0 ", " AND ", "TechDatenGeloescht = 0")]
    public class LoadBerufsfeld : LoadClassBase
    {
        public int ID { get; set; }
        [ORDER] public string Bezeichnung { get; set; }
        public DateTime TechDatenErstelltDatum { get; set; }
        public string TechDatenErstelltUser { get; set; }
        public DateTime? TechDatenGeaendertDatum { get; set; }
        public string TechDatenGeaendertUser { get; set; }
        public bool TechDatenGeloescht { get; set; }
        public DateTime? TechDatenGeloeschtDatum { get; set; }
        public string TechDatenGeloeschtUser { get; set; }
        public bool TechDatenArchiviert { get; set; }
        public DateTime? TechDatenArchiviertDatum { get; set; }
        public string TechDatenArchiviertUser { get; set; }
        public int? TechDatenV5ID { get; set; }
        public string TechDatenV5DbName { get; set; }

        public static IEnumerable<LoadBerufsfeld> Load(int MandantID, QlDataContext db) =>
            LoadClassBase.Load<LoadBerufsfeld>(db, new object[] { MandantID });

        /// <summary>
        /// Packs MandantID and the context into a Tuple, so ExecuteFunction receives a single
        /// argument and unpacks both in the lambda.
        /// </summary>
        public static IEnumerable<LoadBerufsfeld> LoadSafe(int MandantID, QlDataContext db) =>
            QlDataContext.ExecuteFunction(new Tuple<int, QlDataContext>(MandantID, db), x => Load(x.Item1, x.Item2));
    }

    /// <summary>
    /// Client-specific list stored under one key that carries no client ID, so it stays the list of
    /// the client that loaded it until cleared or expired.
    /// </summary>
    public static IEnumerable<Berufsfeld> Berufsfelder
    {
        get
        {
            FromCache(out IEnumerable<Berufsfeld> Data, "Berufsfelder");
            if (Data == null)
                using (var db = ConnectionManager.NewDataContext("Berufsfelder"))
                {
                    // Copies each column one to one; ToArray runs the mapping while the context is
                    // still open and caches the finished objects.
                    Data = LoadBerufsfeld.LoadSafe(IdentityManager.ClientId, db).Select(x => new Berufsfeld
                    {
                        ID = x.ID,
                        Bezeichnung = x.Bezeichnung,
                        TechDaten = new TechDatenType
                        {
                            Archiviert = x.TechDatenArchiviert,
                            ArchiviertDatum = x.TechDatenArchiviertDatum,
                            ArchiviertUser = x.TechDatenArchiviertUser,
                            ErstelltDatum = x.TechDatenErstelltDatum,
                            ErstelltUser = x.TechDatenErstelltUser,
                            GeaendertDatum = x.TechDatenGeaendertDatum,
                            GeaendertUser = x.TechDatenGeaendertUser,
                            Geloescht = x.TechDatenGeloescht,
                            GeloeschtDatum = x.TechDatenGeloeschtDatum,
                            GeloeschtUser = x.TechDatenGeloeschtUser,
                            V5DbName = x.TechDatenV5DbName,
                            V5ID = x.TechDatenV5ID
                        }
                    }).ToArray();
                    ToCache("Berufsfelder", Data);
                }

            return Data;
        }
    }
    #endregion

    #region Branchen
    /// <summary>
    /// Industry list sorted by Bezeichnung, with no deleted-row filter.
    /// </summary>
    public static IEnumerable<Branchen> Branchen
    {
        get
        {
            FromCache(out IEnumerable<Branchen> Data, "Branchen");
            if (Data == null)
                using (var db = ConnectionManager.NewDataContext("Branchen"))
                {
                    Data = db.Branchen.AsNoTracking().OrderBy(l => l.Bezeichnung).ToArray();
                    ToCache("Branchen", Data);
                }

            return Data;
        }
    }

    #endregion

    #region Bankleitzahlen
    /// <summary>
    /// Bank codes come from a new BLZ instance rather than from the database, so no context is
    /// opened here.
    /// </summary>
    public static IEnumerable<BlzModel> Bankleitzahlen
    {
        get
        {
            FromCache(out IEnumerable<BlzModel> Data, "Bankleitzahlen");
            if (Data == null)
            {
                Data = new BLZ().Bankleitzahlen;
                ToCache("Bankleitzahlen", Data);
            }

            return Data;
        }
    }
    #endregion

    #region Postleitzahlen
    /// <summary>
    /// Postal codes come from a new PLZ instance, with the same miss-load-store steps as
    /// Bankleitzahlen.
    /// </summary>
    public static IEnumerable<PlzModel> Postleitzahlen
    {
        get
        {
            FromCache(out IEnumerable<PlzModel> Data, "Postleitzahlen");
            if (Data == null)
            {
                Data = new PLZ().Postleitzahlen;
                ToCache("Postleitzahlen", Data);
            }

            return Data;
        }
    }
    #endregion

    #region Schulabschlüsse
    /// <summary>
    /// School qualification rows, filtered by deleted flag and client; the ORDER attribute on
    /// Reihenfolge sets the list order, not Bezeichnung.
    /// </summary>
    [FROM(QBASE.Schulabschluesse)]
    [WHERE("TechDatenGeloescht = 0", " AND ", "MandantID =", " @p0 ")]
    public class Schulabschluss : LoadClassBase
    {
        public int ID { get; set; }
        public string Bezeichnung { get; set; }
        public string EmawBildungsabschluss { get; set; }
        public bool IstIntern { get; set; }
        [ORDER] public int Reihenfolge { get; set; }

        public static IEnumerable<Schulabschluss> Load(int MandantID, QlDataContext db) =>
            LoadClassBase.Load<Schulabschluss>(db, new object[] { MandantID });

        public static IEnumerable<Schulabschluss> LoadSafe(int MandantID, QlDataContext db) =>
            QlDataContext.ExecuteFunction(new Tuple<int, QlDataContext>(MandantID, db), x => Load(x.Item1, x.Item2));
    }

    /// <summary>
    /// Like Berufsfelder, the key "Schulabschlüsse" does not include the client ID, so a client
    /// switch needs ClearCache to see the new client's rows.
    /// </summary>
    public static IEnumerable<Schulabschluss> Schulabschlüsse
    {
        get
        {
            FromCache(out IEnumerable<Schulabschluss> Data, "Schulabschlüsse");
            if (Data == null)
                using (var db = ConnectionManager.NewDataContext("Schulabschlüsse"))
                {
                    Data = Schulabschluss.LoadSafe(IdentityManager.ClientId, db);
                    ToCache("Schulabschlüsse", Data);
                }

            return Data;
        }
    }
    #endregion

    #region Referenznummerarten
    /// <summary>
    /// Generic value-and-label pair whose constructor sets both properties.
    /// </summary>
    public class WertBezeichnung<T>
    {
        public T Wert { get; set; }
        public string Bezeichnung { get; set; }

        public WertBezeichnung(T Wert, string Bezeichnung)
        {
            this.Wert = Wert;
            this.Bezeichnung = Bezeichnung;
        }
    }

    /// <summary>
    /// The lock covers the check, the cache read and the database load. Concurrent readers
    /// therefore wait, and only one of them loads on a miss.
    /// </summary>
    static public IEnumerable<Referenznummerarten> ReferenzNrArten
    {
        get
        {
            lock (_RefArtenSync)
            {
                // With no active client an empty array is returned and nothing is cached, so the
                // next call after a client is set loads normally.
                if (MainModule.ActMandant == null)
                    return Array.Empty<Referenznummerarten>();
                FromCache(out IEnumerable<Referenznummerarten> Data, "ReferenzNrArten");
                if (Data == null)
                    using (var db = ConnectionManager.NewDataContext("ReferenzNrArten"))
                    {
                        // Keeps rows that are not deleted and are either global (MandantID null)
                        // or owned by the current client, sorted by Bezeichnung.
                        Data = db.Referenznummerarten.AsNoTracking()
                            .Where(l => l.TechDaten.Geloescht == false &&
                                        (l.MandantID.HasValue == false || l.MandantID == IdentityManager.ClientId))
                            .OrderBy(l => l.Bezeichnung).ToArray();
                        ToCache("ReferenzNrArten", Data);
                    }

                return Data;
            }
        }
    }
    #endregion

    #region Emaw Verbleibsgründe

    /// <summary>
    /// Raw reason entities, stored under "EmawVerbleibsgründe" rather than "Verbleibsgründe". The
    /// Verbleibsgründe case of ClearCache therefore does not remove this list.
    /// </summary>
    static public IEnumerable<Verbleibsgruende> EmawVerbleibsgründe
    {
        get
        {
            FromCache(out IEnumerable<Verbleibsgruende> Data, "EmawVerbleibsgründe");
            if (Data == null)
                using (var db = ConnectionManager.NewDataContext("EmawVerbleibsgründe"))
                {
                    // Sorted by Reihenfolge, with Bezeichnung breaking ties; the view-model list
                    // Verbleibsgründe breaks ties by ID instead.
                    Data = db.Verbleibsgruende.AsNoTracking().Where(x => x.TechDaten.Geloescht == false)
                        .OrderBy(x => x.Reihenfolge).ThenBy(x => x.Bezeichnung).ToArray();
                    ToCache("EmawVerbleibsgründe", Data);
                }

            return Data;
        }
    }

    #endregion

    #region Emaw Beendigungsgründe
    /// <summary>
    /// Raw entities under their own key "EmawBeendigungsgründe", separate from the view-model list
    /// Beendigungsgründe below.
    /// </summary>
    static public IEnumerable<Beendigungsgruende> EmawBeendigungsgründe
    {
        get
        {
            FromCache(out IEnumerable<Beendigungsgruende> Data, "EmawBeendigungsgründe");
            if (Data == null)
                using (var db = ConnectionManager.NewDataContext("EmawBeendigungsgründe"))
                {
                    Data = db.Beendigungsgruende.AsNoTracking().Where(x => x.TechDaten.Geloescht == false)
                        .OrderBy(x => x.Reihenfolge).ThenBy(x => x.ID).ToArray();
                    ToCache("EmawBeendigungsgründe", Data);
                }

            return Data;
        }
    }
    #endregion

    #region Beendigungsgründe
    /// <summary>
    /// Pairs each termination reason with its matching entry from Helper.GetBeendigungsgründe,
    /// wrapped in display view models.
    /// </summary>
    static public IEnumerable<BeendigungsgrundDisplayViewModel> Beendigungsgründe
    {
        get
        {
            FromCache(out IEnumerable<BeendigungsgrundDisplayViewModel> Data, "Beendigungsgründe");
            if (Data == null)
                using (var db = ConnectionManager.NewDataContext("Beendigungsgründe"))
                {
                    var Liste = db.Beendigungsgruende.AsNoTracking().Where(x => x.TechDaten.Geloescht == false)
                        .OrderBy(x => x.Reihenfolge).ThenBy(x => x.ID).ToArray();
                    var EmawGründe = Helper.GetBeendigungsgründe();
                    // The match compares TypeText with the row's TypEmaw. SingleOrDefault gives
                    // null when no entry matches and throws InvalidOperationException when two
                    // entries share that text.
                    Data = Liste.Select(x => new BeendigungsgrundDisplayViewModel(new BeendigungsgrundViewModel(x),
                            EmawGründe.SingleOrDefault(d => d.TypeText == x.TypEmaw))).ToArray()
                        ;

                    ToCache("Beendigungsgründe", Data);
                }

            return Data;
        }
    }
    #endregion

    #region Verbleibsgründe
    /// <summary>
    /// Builds the same kind of pairing as Beendigungsgründe, for leave reasons.
    /// </summary>
    public static IEnumerable<VerbleibsgrundDisplayViewModel> Verbleibsgründe
    {
        get
        {
            FromCache(out IEnumerable<VerbleibsgrundDisplayViewModel> Data, "Verbleibsgründe");
            if (Data == null)
                using (var db = ConnectionManager.NewDataContext("Verbleibsgründe"))
                {
                    var Liste = db.Verbleibsgruende.AsNoTracking().Where(x => x.TechDaten.Geloescht == false)
                        .OrderBy(x => x.Reihenfolge).ThenBy(x => x.ID).ToArray();
                    var EmawGründe = Helper.GetVerbleibsgründe();
                    // A row whose TypEmaw matches no entry gets null as its second constructor
                    // argument; two matching entries make SingleOrDefault throw.
                    Data = Liste.Select(x => new VerbleibsgrundDisplayViewModel(new VerbleibsgrundViewModel(x),
                            EmawGründe.SingleOrDefault(d => d.TypeText == x.TypEmaw))).ToArray();

                    ToCache("Verbleibsgründe", Data);
                }

            return Data;
        }
    }
    #endregion

    #region Fristenarten
    /// <summary>
    /// Deadline types, not deleted, sorted by Bezeichnung.
    /// </summary>
    static public IEnumerable<FristenartViewModel> Fristenarten
    {
        get
        {
            FromCache(out IEnumerable<FristenartViewModel> Data, "Fristenarten");
            if (Data == null)
                using (var db = ConnectionManager.NewDataContext("Fristenarten"))
                {
                    // The first ToArray loads plain entities from the database. The view models
                    // are then built in memory, so their constructor never enters the SQL query.
                    Data = db.Fristenarten.AsNoTracking().Where(x => x.TechDaten.Geloescht == false)
                        .OrderBy(x => x.Bezeichnung).ToArray()
                        .Select(x => new FristenartViewModel(x)).ToArray();
                    ToCache("Fristenarten", Data);
                }

            return Data;
        }
    }
    #endregion

    #region Feiertage
    /// <summary>
    /// Holidays keyed by date. Entries come from the country with Code2 "DE" and are global or
    /// owned by the current client.
    /// </summary>
    static public IDictionary<DateTime, Feiertage> DeutscheFeiertage
    {
        get
        {
            FromCache(out IDictionary<DateTime, Feiertage> Data, "DeutscheFeiertage");
            if (Data == null)
                using (var db = ConnectionManager.NewDataContext("DeutscheFeiertage"))
                {
                    // First throws InvalidOperationException when Länder has no entry with Code2
                    // "DE", so no holiday dictionary is built in that case.
                    var DeID = Länder.First(x => x.Code2 == "DE").ID;
                    // ToDictionary throws ArgumentException if two rows share a Tag, for example a
                    // global and a client entry on the same day. The OrderBy does not fix the
                    // order of the resulting dictionary.
                    Data = db.Feiertage.AsNoTracking().WhereNotDeleted().WhereClientOrGlobal(IdentityManager.ClientId)
                        .Where(x => x.LandID == DeID).OrderBy(x => x.Tag).ToDictionary(x => x.Tag, x => x);
                    ToCache("DeutscheFeiertage", Data);
                }

            return Data;
        }
    }
    #endregion

    #region Markierungen
    /// <summary>
    /// Category markers that are not deleted and are global or client-owned, wrapped in display
    /// view models and sorted by Bezeichnung.
    /// </summary>
    static public IEnumerable<CategoryDisplayViewModel> Markierungen
    {
        get
        {
            FromCache(out IEnumerable<CategoryDisplayViewModel> Data, "Markierungen");
            if (Data == null)
                using (var db = ConnectionManager.NewDataContext("Markierungen"))
                {
                    Data = db.EntryCategories.AsNoTracking()
                        .WhereNotDeleted().WhereClientOrGlobal(IdentityManager.ClientId)
                        .OrderBy(x => x.Bezeichnung).Select(x => new CategoryDisplayViewModel(x)).ToArray();
                    ToCache("Markierungen", Data);
                }

            return Data;
        }
    }
    #endregion

    #region Auftragstypen
    /// <summary>
    /// Order types, sorted by Bezeichnung, with no deleted-row filter. They are built into view
    /// models in memory after the first ToArray.
    /// </summary>
    public static IEnumerable<AuftragstypViewModel> Auftragstypen
    {
        get
        {
            FromCache(out IEnumerable<AuftragstypViewModel> Data, "Auftragstypen");
            if (Data == null)
                using (var db = ConnectionManager.NewDataContext("Auftragstypen"))
                {
                    Data = db.AuftraegeTypen.AsNoTracking().OrderBy(l => l.Bezeichnung).ToArray().Select(x =>
                        new AuftragstypViewModel(x)).ToArray();
                    ToCache("Auftragstypen", Data);
                }

            return Data;
        }
    }

    /// <summary> The orders with their order type, for lookups by ID. </summary>
    public static IEnumerable<(int ID, int? AuftragstypID)> Aufträge
    {
        get
        {
            FromCache(out IEnumerable<(int ID, int? AuftragstypID)> Data, "Aufträge");
            if (Data == null)
                using (var db = ConnectionManager.NewDataContext("Aufträge"))
                {
                    // Only ID and TypID are selected in SQL. AsEnumerable then switches to memory,
                    // because a tuple literal cannot appear in the expression tree EF translates.
                    // TypID may be null, which becomes a null AuftragstypID.
                    Data = db.Auftraege.AsNoTracking().Select(x => new { x.ID, x.TypID }).AsEnumerable().Select(x => (x.ID, x.TypID)).ToArray();
                    ToCache("Aufträge", Data);
                }

            return Data;
        }
    }

    /// <summary> The sections (stages) of the orders with the type of their order. </summary>
    public static IEnumerable<(int ID, int? AuftragstypID)> Abschnitte
    {
        get
        {
            FromCache(out IEnumerable<(int ID, int? AuftragstypID)> Data, "Abschnitte");
            if (Data == null)
                using (var db = ConnectionManager.NewDataContext("Abschnitte"))
                {
                    // Reads the type through the Auftrag navigation, so EF joins the order table
                    // in the query. The same AsEnumerable step builds the tuples in memory.
                    Data = db.AuftraegeStufen.AsNoTracking().Select(x => new { x.ID, x.Auftrag.TypID }).AsEnumerable().Select(x => (x.ID, x.TypID)).ToArray();
                    ToCache("Abschnitte", Data);
                }

            return Data;
        }
    }


    #endregion

    #region Kostenstellen
    /// <summary>
    /// One cache entry per financial year. Id 7 is stored as "FinanzKonten[7]", and the
    /// FinanzKonten case of ClearCache removes every year at once.
    /// </summary>
    public static IEnumerable<Konten> GetFinanzKonten( int WirtschaftsjahrId)
    {
        var CacheKey = $"FinanzKonten[{WirtschaftsjahrId}]";
        FromCache(out IEnumerable<Konten> Data, CacheKey);
        if (Data == null)
            using (var db = ConnectionManager.NewDataContext("GetFinanzKonten"))
            {
                // Accounts of that year that are not deleted, sorted by Konto.
                Data = db.Konten.AsNoTracking()
                    .Where(l => l.WirtschaftsjahrID == WirtschaftsjahrId && l.TechDaten.Geloescht == false)
                    .OrderBy(l => l.Konto).ToArray();
                ToCache(CacheKey, Data);
            }

        return Data;
    }
    /// <summary>
    /// Same per-year keying as GetFinanzKonten, for example "FinanzKostenstellen[7]", but the rows
    /// are returned in database order.
    /// </summary>
    public static IEnumerable<Kostenstellen> GetFinanzKostenstellen( int WirtschaftsjahrId)
    {
        var CacheKey = $"FinanzKostenstellen[{WirtschaftsjahrId}]";
        FromCache(out IEnumerable<Kostenstellen> Data, CacheKey);
        if (Data == null)
            using (var db = ConnectionManager.NewDataContext("GetFinanzKostenstellen"))
            {
                Data = db.Kostenstellen.AsNoTracking()
                    .Where(l => l.WirtschaftsjahrID == WirtschaftsjahrId && l.TechDaten.Geloescht == false).ToArray();
                ToCache(CacheKey, Data);
            }

        return Data;
    }
    #endregion

    #region Vorgänge
    /// <summary>
    /// Process statuses that are not deleted, sorted by ID. The next three lists follow the same
    /// pattern with their own keys.
    /// </summary>
    static public IEnumerable<VorgängeStatus> VorgängeStatus
    {
        get
        {
            FromCache(out IEnumerable<VorgängeStatus> Data, "VorgängeStatus");
            if (Data == null)
                using (var db = ConnectionManager.NewDataContext("VorgängeStatus"))
                {
                    Data = db.VorgängeStatus.AsNoTracking().Where(l => l.TechDaten.Geloescht == false)
                        .OrderBy(l => l.ID).ToArray();
                    ToCache("VorgängeStatus", Data);
                }

            return Data;
        }
    }

    static public IEnumerable<VorgängeStatuswechselGründe> VorgängeStatusWechselGründe
    {
        get
        {
            FromCache(out IEnumerable<VorgängeStatuswechselGründe> Data, "VorgängeStatusWechselGründe");
            if (Data == null)
                using (var db = ConnectionManager.NewDataContext("VorgängeStatusWechselGründe"))
                {
                    Data = db.VorgängeStatuswechselGründe.AsNoTracking().Where(l => l.TechDaten.Geloescht == false)
                        .OrderBy(l => l.ID).ToArray();
                    ToCache("VorgängeStatusWechselGründe", Data);
                }

            return Data;
        }
    }

    static public IEnumerable<VorgängeKontaktarten> VorgängeKontaktarten
    {
        get
        {
            FromCache(out IEnumerable<VorgängeKontaktarten> Data, "VorgängeKontaktarten");
            if (Data == null)
                using (var db = ConnectionManager.NewDataContext("VorgängeKontaktarten"))
                {
                    Data = db.VorgängeKontaktarten.AsNoTracking().Where(l => l.TechDaten.Geloescht == false)
                        .OrderBy(l => l.ID).ToArray();
                    ToCache("VorgängeKontaktarten", Data);
                }

            return Data;
        }
    }

    /// <summary>
    /// Unlike the other process lists, this one keeps deleted rows; only the ID sort is applied.
    /// </summary>
    static public IEnumerable<VorgängeArbeitsschritteStatus> VorgängeArbeitsschritteStatus
    {
        get
        {
            FromCache(out IEnumerable<VorgängeArbeitsschritteStatus> Data, "VorgängeArbeitsschritteStatus");
            if (Data == null)
                using (var db = ConnectionManager.NewDataContext("VorgängeArbeitsschritteStatus"))
                {
                    Data = db.VorgängeArbeitsschritteStatus.AsNoTracking().OrderBy(l => l.ID).ToArray();
                    ToCache("VorgängeArbeitsschritteStatus", Data);
                }

            return Data;
        }
    }

    /// <summary>
    /// Returns the cached array at once on a hit. Otherwise it loads the non-deleted rows with no
    /// client filter and caches them. ClearCache has no case for this key.
    /// </summary>
    static public Zustaendigkeiten[] Zuständigkeitsarten
    {
        get
        {
            Zustaendigkeiten[] Data;
            FromCache(out Data, "Zuständigkeitsarten");
            if (Data != null)
                return Data;

            using (var db = ConnectionManager.NewDataContext("Zuständigkeitsarten"))
            {
                Data = db.Zustaendigkeiten.AsNoTracking().Where(x => !x.TechDaten.Geloescht).ToArray();
                ToCache("Zuständigkeitsarten", Data);
                return Data;
            }
        }
    }

    static public IEnumerable<Vorgangsfilter> VorgängeKategorien
    {
        get
        {
            FromCache(out IEnumerable<Vorgangsfilter> Data, "VorgängeKategorien");
            if (Data == null)
                using (var db = ConnectionManager.NewDataContext("VorgängeKategorien"))
                {
                    // Keeps the current client's categories that are neither deleted nor archived.
                    // The OrderBy placed before the Where still sorts the final result by
                    // Reihenfolge.
                    Data = db.Vorgangsfilter.AsNoTracking().OrderBy(l => l.Reihenfolge)
                        .Where(l => l.MandantID == (IdentityManager.ClientId) && l.TechDaten.Geloescht == false &&
                                    l.TechDaten.Archiviert == false).ToArray();
                    ToCache("VorgängeKategorien", Data);
                }

            return Data;
        }
    }
    #endregion

    #region Wirtschaftszweige
    /// <summary>
    /// Economic sector data comes from Functions.LoadWkzData, keyed by string; no data context is
    /// opened.
    /// </summary>
    static public Dictionary<string, WkzModel> Wirtschaftszweige
    {
        get
        {
            FromCache(out Dictionary<string, WkzModel> Data, "Wirtschaftszweige");
            if (Data == null)
            {
                Data = Functions.LoadWkzData();
                ToCache("Wirtschaftszweige", Data);
            }

            return Data;
        }
    }
    #endregion

    /// <summary>
    /// Maps each user's Kürzel to that user's person, for users whose person is not deleted.
    /// </summary>
    static public Dictionary<string, PersonenBase> PersonenByAcronym
    {
        get
        {
            FromCache(out Dictionary<string, PersonenBase> Data, nameof(PersonenByAcronym));
            if (Data == null)
                using (var db = ConnectionManager.NewDataContext(nameof(PersonenByAcronym)))
                {
                    // Include loads the Person with each User in the same query, so the dictionary
                    // values are filled before the context closes.
                    var Daten = db.User.AsNoTracking().Include(x => x.Person).Where(l => l.Person.TechDaten.Geloescht == false)
                        .ToArray();
                    // Sized to the user count. If two users share a Kürzel, the first one read is
                    // kept and each later one only logs a warning. Keys compare case-sensitively,
                    // so "MK" and "mk" are kept apart.
                    Data = new Dictionary<string, PersonenBase>(Daten.Length);
                    foreach (var item in Daten)
                        if (Data.ContainsKey(item.Kürzel))
                            Log.Warn($"Benutzer-Kürzel {item.Kürzel} ist mehrfach vorhanden.");
                        else
                            Data.Add(item.Kürzel, item.Person);
                    ToCache(nameof(PersonenByAcronym), Data);
                }

            return Data;
        }
    }

    /// <summary>
    /// Employees that are not deleted, keyed by ID, each with its User loaded. Callers share the
    /// one cached dictionary instance.
    /// </summary>
    public static Dictionary<int, Mitarbeiter> Mitarbeiter
    {
        get
        {
            FromCache(out Dictionary<int, Mitarbeiter> Data, nameof(Mitarbeiter));
            if (Data is not null)
                return Data;

            using (var db = ConnectionManager.NewDataContext(nameof(Mitarbeiter)))
            {
                Data = db.Mitarbeiter.AsNoTracking().Include(x=> x.User).WhereNotDeleted().ToDictionary(x=>x.ID, x=> x);
                ToCache(nameof(Mitarbeiter), Data);
                return Data;
            }
        }
    }
    #region Icons
    /// <summary>
    /// Maps an icon name to a pair of (large, small) templates; it is rebuilt by LoadIcons whenever
    /// it is null.
    /// </summary>
    static private Dictionary<string, Tuple<DataTemplate, DataTemplate>> _Icons;

    /// <summary>
    /// Built on first read and then reused until ClearCache(Icons) nulls the field.
    /// </summary>
    static public Dictionary<string, Tuple<DataTemplate, DataTemplate>> Icons
    {
        get
        {
            if (_Icons == null)
                LoadIcons();
            return _Icons;
        }
    }

    /// <summary>
    /// Loads four resource dictionaries and fills _Icons. Add throws on a duplicate key and the
    /// empty catch swallows it, so the first source to supply a key wins. StandardIcons come first,
    /// then the logos dictionary's merged dictionaries, then logos itself, then ToolIcons, then
    /// Logos.
    /// </summary>
    static private void LoadIcons()
    {
        _Icons = [];
        var StandardIcons = new ResourceDictionary
            { Source = new Uri("/Priletra.life.Images;component/StandardIcons.xaml", UriKind.RelativeOrAbsolute) };
        var logos = new ResourceDictionary
            { Source = new Uri("/Priletra.life.Images;component/IconDictionary.xaml", UriKind.RelativeOrAbsolute) };
        var ToolIcons = new ResourceDictionary
            { Source = new Uri("/Priletra.life.Images;component/ToolIcons.xaml", UriKind.RelativeOrAbsolute) };
        var LogoDic = new ResourceDictionary
            { Source = new Uri("/Priletra.life.Images;component/Logos.xaml", UriKind.RelativeOrAbsolute) };

        // Puts the merged dictionaries before logos itself, so their keys take precedence over
        // keys defined directly in logos.
        var IconsFromDictionarys = logos.MergedDictionaries.Concat([logos]).ToArray();

        foreach (string key in StandardIcons.Keys)
            if (StandardIcons[key] is DataTemplate)
                try
                {
                    // Standard icons have no small variant, so the same template fills both slots
                    // of the pair.
                    _Icons.Add(key, CreateTemplatePair((DataTemplate)StandardIcons[key]));
                }
                catch (Exception)
                {
                }

        foreach (var dic in IconsFromDictionarys.Concat([ToolIcons, LogoDic]))
        {
            // Splits keys by the "-small" suffix. Each base key uses its twin, if present in the
            // same dictionary, as the small template. For example "Save" plus "Save-small" gives
            // (Save, Save-small).
            var keys = dic.Keys.OfType<string>().Where(x => x.EndsWith("-small") == false).ToArray();
            var keysSmall = dic.Keys.OfType<string>().Where(x => x.EndsWith("-small")).ToArray();
            foreach (var key in keys)
                if (dic[key] is DataTemplate)
                    try
                    {
                        if (keysSmall.Contains(key + "-small"))
                            _Icons.Add(key, CreateTemplatePair((DataTemplate)dic[key], (DataTemplate)dic[key + "-small"]));
                        else
                            _Icons.Add(key, CreateTemplatePair((DataTemplate)dic[key]));
                    }
                    catch (Exception)
                    {
                    }

            // A "-small" key without a base key is stored under the base name with its small
            // template in both slots. For example a lone "Print-small" becomes "Print" →
            // (Print-small, Print-small).
            foreach (var key in keysSmall)
                if (dic[key] is DataTemplate)
                    try
                    {
                        // The $ anchor strips the suffix only at the end, so "a-small-b" or a key
                        // without the suffix stays as it is.
                        var k = Regex.Replace(key, "-small$", "");
                        // This check skips base names already added, including those from earlier
                        // dictionaries, so existing pairs are not replaced.
                        if (_Icons.ContainsKey(k) == false)
                            _Icons.Add(k, CreateTemplatePair((DataTemplate)dic[key]));
                    }
                    catch (Exception)
                    {
                    }
        }
    }

    /// <summary>
    /// Builds the (large, small) pair; when no small template is given, the large one fills both
    /// slots.
    /// </summary>
    static private Tuple<DataTemplate, DataTemplate> CreateTemplatePair(DataTemplate LargeTemplate,
        DataTemplate SmallTemplate = null)
    {
        return new Tuple<DataTemplate, DataTemplate>(LargeTemplate, SmallTemplate ?? LargeTemplate);
    }
    #endregion
}
