using System.Collections.ObjectModel;
using System.Runtime.Caching;
using Microsoft.EntityFrameworkCore;
using Priletra.common;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Identity;
using Priletra.life.Content.Seltania.Vorgänge.Models;
using Priletra.life.Utils;

namespace Priletra.life.Content.Seltania.Vorgänge.Cache;

/// <summary>
/// Provides caching functionality for commonly accessed Vorgänge data.
/// Implements memory caching with automatic expiration to improve performance
/// by reducing database queries for frequently requested information.
/// Cached data includes customer information, database names, contact types, and process titles.
/// </summary>
public class VorgangsCache
{
    /// <summary>
    /// Sliding expiration: an entry lives until five minutes pass without any read or write of it.
    /// </summary>
    private const int CacheTimeSec = 300; // 5 minutes cache time
    private static VorgangsCache instance;
    private readonly MemoryCache Cache;
    private readonly CacheItemPolicy CachePolicy;

    /// <summary>
    /// Gets the singleton instance of the VorgangsCache.
    /// </summary>
    /// <returns>The singleton VorgangsCache instance.</returns>
    public static VorgangsCache GetInstance()
    {
        // Creation is not locked, so two threads calling this at the same time may each build an
        // instance; both wrap the same MemoryCache.Default, so entries stay shared.
        instance ??= new VorgangsCache();
        return instance;
    }

    /// <summary>
    /// Initializes a new instance of the VorgangsCache class.
    /// </summary>
    private VorgangsCache()
    {
        // MemoryCache.Default is process-wide, so keys here are the enum names and can clash with
        // any other code using the default cache with the same strings.
        Cache = MemoryCache.Default;
        CachePolicy = new CacheItemPolicy
        {
            Priority = CacheItemPriority.Default,
            SlidingExpiration = TimeSpan.FromSeconds(CacheTimeSec)
        };
    }

    /// <summary>
    /// Checks if cached data exists for the specified cache type.
    /// </summary>
    /// <param name="type">The type of cached data to check.</param>
    /// <returns>True if cached data exists for the specified type, false otherwise.</returns>
    public bool HasCachedData(VorgangsCacheType type)
    {
        // The cache key is the enum member name, e.g. "ContactTypes".
        return Cache.Contains(type.ToString());
    }

    /// <summary>
    /// Retrieves cached data of the specified type from the memory cache.
    /// Returns default(T) if the requested cache type doesn't exist.
    /// </summary>
    public T FromCache<T>(VorgangsCacheType cacheType) where T : class
    {
        // Between this check and the Get the entry can expire, so a null return is still possible;
        // callers treat null as "not cached".
        if (!HasCachedData(cacheType))
            return null;
        // A stored value of another type also yields null, because of the "as" cast.
        return Cache.Get(cacheType.ToString()) as T;
    }

    /// <summary>
    /// Saves the specified data to the memory cache with automatic expiration.
    /// The cached item will expire after the configured cache time period.
    /// </summary>
    public void ToCache(VorgangsCacheType cacheType, object data)
    {
        // Set replaces any existing entry under the key and restarts its five-minute window.
        Cache.Set(cacheType.ToString(), data, CachePolicy);
    }

    /// <summary>
    /// Removes cached data of the specified type from the memory cache.
    /// If the cache type doesn't exist, no action is performed.
    /// </summary>
    public void Invalidate(VorgangsCacheType cacheType)
    {
        // check if the requested cache type exists
        if (!HasCachedData(cacheType))
            return;

        // invalidate the cache
        Cache.Remove(cacheType.ToString());
    }

    public Dictionary<int, Mitarbeiter> GetEmployees(IEnumerable<int> employeeIds)
    {
        // The employee map is shared by all callers and grows across calls; the result below is
        // filtered to the requested ids, so entries fetched for earlier requests never leak into
        // this answer.
        var cachedMAs = HasCachedData(VorgangsCacheType.Mitarbeiter)
            ? FromCache<Dictionary<int, Mitarbeiter>>(VorgangsCacheType.Mitarbeiter)
            : new Dictionary<int, Mitarbeiter>();
        // Without a cached map every requested id counts as missing. Ids not found in the
        // database, or belonging to another client, stay missing and trigger a new query on each
        // call.
        var missingMAs = HasCachedData(VorgangsCacheType.Mitarbeiter)
            ? employeeIds.Where(x => !cachedMAs.ContainsKey(x)).ToArray()
            : employeeIds;

        if (missingMAs.Any())
        {
            cachedMAs = new Dictionary<int, Mitarbeiter>(cachedMAs);
            using var db = ConnectionManager.NewDataContext("GetEmployees");
            // Only employees of the current client are loaded, so an id of another client is
            // silently absent from the result.
            foreach (var mitarbeiter in db.Mitarbeiter.AsNoTracking()
                     .Where(x => missingMAs.Contains(x.ID) && x.MandantID == IdentityManager.ClientId).ToArray())
                cachedMAs[mitarbeiter.ID] = mitarbeiter;

            // set to cache
            ToCache(VorgangsCacheType.Mitarbeiter, cachedMAs);
        }

        // An empty id list returns an empty dictionary without touching the database.
        return cachedMAs.Where(x => employeeIds.Contains(x.Key))
            .ToDictionary(x => x.Key, x => x.Value);
    }

    public IDictionary<int, string> GetDatabaseNames(IEnumerable<int> distinct)
    {
        // get cached names and those which are not cached by the provided ids
        var hasCachedNames = HasCachedData(VorgangsCacheType.DatabaseNames);
        // Missing names are added to a copy of the cached dictionary, so they never change the
        // instance other callers may be reading; the copy replaces it in the cache.
        var cachedNames = hasCachedNames
            ? FromCache<Dictionary<int, string>>(VorgangsCacheType.DatabaseNames)
            : new Dictionary<int, string>();
        // For example, with ids 3 and 7 requested and 3 cached, only 7 counts as missing.
        var missingNames = hasCachedNames
            ? distinct.Where(x => !cachedNames.ContainsKey(x)).ToArray()
            : distinct;

        if (missingNames.Any())
        {
            cachedNames = new Dictionary<int, string>(cachedNames);
            using var db = ConnectionManager.NewDataContext("GetDatabaseNames");
            // The query loads every requested id, not only the missing ones, and overwrites
            // existing entries with fresh values.
            foreach (var dbe in db.PriletraVerträgeDatenbanken
                         .AsNoTracking()
                         .Where(x => distinct.Contains(x.ID))
                         .ToDictionary(x => x.ID, x => x.Bezeichnung))
            {
                cachedNames[dbe.Key] = dbe.Value;
            }

            // set to cache
            ToCache(VorgangsCacheType.DatabaseNames, cachedNames);
        }

        // Only the requested ids are returned, as a new dictionary the caller may change freely.
        return cachedNames
            .Where(x => distinct.Contains(x.Key))
            .ToDictionary(x => x.Key, x => x.Value);
    }

    public async Task<IDictionary<int, string>> GetDatabaseNamesAsync(IEnumerable<int> distinct)
    {
        // get cached names and those which are not cached by the provided ids
        var hasCachedNames = HasCachedData(VorgangsCacheType.DatabaseNames);
        // Same steps as GetDatabaseNames, with the database read done asynchronously.
        var cachedNames = hasCachedNames
            ? FromCache<Dictionary<int, string>>(VorgangsCacheType.DatabaseNames)
            : new Dictionary<int, string>();
        var missingNames = hasCachedNames
            ? distinct.Where(x => !cachedNames.ContainsKey(x)).ToArray()
            : distinct;

        if (missingNames.Any())
        {
            cachedNames = new Dictionary<int, string>(cachedNames);
            await using var db = ConnectionManager.NewDataContext("GetDatabaseNamesAsync");
            foreach (var dbe in await db.PriletraVerträgeDatenbanken
                         .AsNoTracking()
                         .Where(x => distinct.Contains(x.ID))
                         .ToDictionaryAsync(x => x.ID, x => x.Bezeichnung))
            {
                cachedNames[dbe.Key] = dbe.Value;
            }

            // set to cache
            ToCache(VorgangsCacheType.DatabaseNames, cachedNames);
        }

        return cachedNames
            .Where(x => distinct.Contains(x.Key))
            .ToDictionary(x => x.Key, x => x.Value);
    }

    public IDictionary<int, VorgängeKontaktarten> GetContactTypes()
    {
        // check if contact types are already cached
        if (HasCachedData(VorgangsCacheType.ContactTypes))
        {
            // The cache holds the very dictionary returned on the first load, so changes by a
            // caller show up for all later callers until expiry.
            return FromCache<IDictionary<int, VorgängeKontaktarten>>(VorgangsCacheType.ContactTypes);
        }

        using var db = ConnectionManager.NewDataContext("GetContactTypes");
        // Contact types are filtered by the current client; the cache key does not include the
        // client, so a client switch within five minutes still returns the previous client's
        // types.
        var contactTypes = db.VorgängeKontaktarten
            .AsNoTracking()
            .Where(x => x.MandantID == IdentityManager.ClientId)
            .ToDictionary(x => x.ID, x => x);

        // save into cache
        ToCache(VorgangsCacheType.ContactTypes, contactTypes);
        return contactTypes;
    }

    public async Task<IDictionary<int, VorgängeKontaktarten>> GetContactTypesAsync()
    {
        // check if contact types are already cached
        if (HasCachedData(VorgangsCacheType.ContactTypes))
        {
            return FromCache<IDictionary<int, VorgängeKontaktarten>>(VorgangsCacheType.ContactTypes);
        }

        await using var db = ConnectionManager.NewDataContext("GetContactTypesAsync");
        var contactTypes = await db.VorgängeKontaktarten
            .AsNoTracking()
            .Where(x => x.MandantID == IdentityManager.ClientId)
            .ToDictionaryAsync(x => x.ID, x => x);

        // save into cache
        ToCache(VorgangsCacheType.ContactTypes, contactTypes);
        return contactTypes;
    }

    public async Task<IEnumerable<CachedCustomer>> GetActiveCustomersAsync()
    {
        // check if active customers data are already cached
        if (HasCachedData(VorgangsCacheType.ActiveCustomers))
        {
            // The cached array is returned as is; callers share it.
            return FromCache<IEnumerable<CachedCustomer>>(VorgangsCacheType.ActiveCustomers);
        }

        await using var db = ConnectionManager.NewDataContext("GetActiveCustomersAsync");
        // Contracts and customers flagged as deleted are skipped; a contract with several
        // databases yields one CachedCustomer per database, so one customer can appear several
        // times.
        var customers = await db.Verträge
            .AsNoTracking()
            .Where(x => x.TechDaten.Geloescht == false)
            .Where(x => x.Kunde.TechDaten.Geloescht == false)
            .SelectMany(x => x.PriletraDatenbanken.Select(y => new CachedCustomer()
            {
                DatenbankNr = y.DbName.ToString(),
                Id = x.KundeID,
                Kundennr = x.Kunde.Referenznummern.FirstOrDefault(y => !string.IsNullOrEmpty(y.Wert) && (y.ArtID == 2 || y.ArtID == 10)).Wert,
                Name = x.Kunde.Anzeigename,
                DatenbankId = y.ID
            }))
            .ToArrayAsync();

        // save into cache
        ToCache(VorgangsCacheType.ActiveCustomers, customers);
        return customers;
    }

    public SerializableIntegerStringDictionary GetReactionTimes()
    {
        // check if the values are already cached
        if (HasCachedData(VorgangsCacheType.ReactionTimes))
        {
            return FromCache<SerializableIntegerStringDictionary>(VorgangsCacheType.ReactionTimes);
        }

        // check for the config and request the values from the config
        var reactionTimes = App.ClientDbSettings.WorxReactionTimes;
        if (reactionTimes != null)
        {
            ToCache(VorgangsCacheType.ReactionTimes, reactionTimes);
            return reactionTimes;
        }

        // the default values, should not happen
        reactionTimes = new SerializableIntegerStringDictionary
        {
            { 1, "Betriebsverhindernd (max. 1 Werktag)" },
            { 2, "Betriebsbehindernd (max. 2 Werktage)" },
            { 3, "Betriebseinschränkend (max. 2 Werktage)" },
            { 4, "Sonstige, unwesentliche Fehler" }
        };

        // save to the config
        App.ClientDbSettings.WorxReactionTimes = reactionTimes;
        App.ClientDbSettings.Save();
        ToCache(VorgangsCacheType.ReactionTimes, reactionTimes);
        return reactionTimes;
    }

    public SerializableIntegerStringDictionary GetTicketTimes()
    {
        // check if the values are already cached
        if (HasCachedData(VorgangsCacheType.TicketTimes))
        {
            return FromCache<SerializableIntegerStringDictionary>(VorgangsCacheType.TicketTimes);
        }

        // check for the config and request the values from the config
        var ticketTypes = App.ClientDbSettings.WorxTickettypes;
        if (ticketTypes != null)
        {
            ToCache(VorgangsCacheType.TicketTimes, ticketTypes);
            return ticketTypes;
        }

        // the default values, should not happen
        ticketTypes = new SerializableIntegerStringDictionary
        {
            { 1, "Softwarefehler (Bug)" },
            { 2, "Kundenwunsch (User story)" },
            { 3, "Bedienungsanfrage" },
            { 4, "Bedienungsfehler" },
            { 5, "Fachliche Anfrage" },
            { 6, "Fachlicher Fehler" },
            { 7, "Allgemeine Anfrage" },
            { 8, "Vertragsanfrage" },
            { 9, "Schulungsanfrage" },
            { 10, "Demoanfrage" },
            { 11, "Umgebungsfehler" },
            { 12,"Kundenauftrag" },
            { 99, "Intern" }
        };

        // save to the config
        App.ClientDbSettings.WorxTickettypes = ticketTypes;
        App.ClientDbSettings.Save();
        ToCache(VorgangsCacheType.TicketTimes, ticketTypes);
        return ticketTypes;
    }

    public ObservableCollection<string> GetTitles(string type)
    {
        // A type other than "Worksteps" or "Processes" throws SwitchExpressionException, since the
        // switch has no default arm.
        var result = type switch
        {
            "Worksteps" => GetWorkstepTitles(),
            "Processes" => GetProcessTitles()
        };

        // A fresh ObservableCollection is built on each call, so callers can bind and edit it
        // without touching the cached titles.
        var strings = new ObservableCollection<string>();
        foreach (var title in result)
            strings.Add(title);

        return strings;
    }

    private IEnumerable<string> GetWorkstepTitles()
    {
        if (HasCachedData(VorgangsCacheType.WorkstepTitles))
            return FromCache<IEnumerable<string>>(VorgangsCacheType.WorkstepTitles);

        var data = new ProcessTitleDb();
        // The cache stores the original title sequence, while the caller gets an array copy on
        // this first load; on later hits the cached sequence itself is returned.
        ToCache(VorgangsCacheType.WorkstepTitles, data.WorkstepTitles);
        return data.WorkstepTitles.ToArray();
    }

    private IEnumerable<string> GetProcessTitles()
    {
        if (HasCachedData(VorgangsCacheType.ProcessTitles))
            return FromCache<IEnumerable<string>>(VorgangsCacheType.ProcessTitles);

        var data = new ProcessTitleDb();
        ToCache(VorgangsCacheType.ProcessTitles, data.ProcessTitles);
        return data.ProcessTitles.ToArray();
    }
}
