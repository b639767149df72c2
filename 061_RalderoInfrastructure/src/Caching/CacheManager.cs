using System.Collections.Generic;
using System.Linq;
using System.Runtime.Caching;

namespace Raldero.Infrastructure.Caching;

/// <summary>
/// Klasse die den MemoryCache leert.
/// </summary>
public class CacheManager
{
    /// <summary>
    /// Caches created by the sized CacheManager&lt;T&gt; constructor register themselves here.
    /// </summary>
    public static List<MemoryCache> AllCaches = new List<MemoryCache>();

    /// <summary>
    /// Empties MemoryCache.Default and the additional caches key by key.
    /// </summary>
    public static void Clear()
    {
        // Snapshot, so removing keys does not disturb the enumeration.
        foreach (var CachedObject in MemoryCache.Default.ToArray())
        {
            MemoryCache.Default.Remove(CachedObject.Key);
        }

        foreach (var AdditionalCache in AllCaches)
        {
            foreach (var CachedObject in AdditionalCache.ToArray())
            {
                AdditionalCache.Remove(CachedObject.Key);
            }
        }
    }
}
