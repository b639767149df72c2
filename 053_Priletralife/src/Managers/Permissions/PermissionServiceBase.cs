/*
 * Caches values for derived services in the process-wide default MemoryCache, and exposes the
 * current user's id, group ids and a permission-check flag, all read from the rights manager. The
 * cache is created lazily by the first ToCache call made while CommonCacheTime is non-zero. Until
 * then, FromCache leaves the caller's value untouched. All entries share one sliding-expiration
 * policy and log their removal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Caching;

namespace Priletra.life.Managers.Permissions;

public abstract class PermissionServiceBase {
    protected bool IsPermissionCheckEnabled =>
        !App.ClientDbSettings.EnableSecurity || MainModule.GetRightsManager().User.IsClientAdmin;

    protected int UserId => MainModule.GetRightsManager().User.UserId;
    protected IEnumerable<int>? GroupIds => MainModule.GetRightsManager().GruppenIDs;


    static MemoryCache? Cache;
    static CacheItemPolicy? CachePolicy;

    protected static void FromCache<T>(ref T Data, string CacheKey) {
        if (Cache is null)
            return;

        // A missing key or a value of another type yields default, overwriting what the caller
        // passed in.
        Data = Cache.Get(CacheKey) is T Value ? Value : default!;
    }
    protected static void ToCache<T>(string CacheKey, T Data) {
        if (App.Settings.CommonCacheTime != 0) {
            if (Cache is null)
                InitializeCache();

            var Item = new CacheItem(CacheKey, Data!);
            Cache!.Set(Item, CachePolicy);
        }
    }

    private static void CacheItemRemoved(CacheEntryRemovedArguments arguments) {
        Log.Debug($"PermissionServiceBase::CacheItemRemoved: {arguments.CacheItem.Key}, because: {arguments.RemovedReason}");
    }

    private static void InitializeCache() {
        Cache = MemoryCache.Default;
        // CommonCacheTime is in seconds, so 300 lets an entry expire after five minutes without
        // access.
        CachePolicy = new() {
            Priority = CacheItemPriority.Default,
            SlidingExpiration = new TimeSpan(0, 0, App.Settings.CommonCacheTime),
            RemovedCallback = CacheItemRemoved
        };
    }

    public static void ClearCache() {
        if (Cache is null)
            return;;

        // Removes all entries of the shared default cache.
        foreach (var Key in Cache.Select(Entry => Entry.Key).ToList())
            Cache.Remove(Key);
    }
}
