using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Runtime.Caching;

namespace Raldero.Infrastructure.Caching;

/// <summary>
/// Typed access to a MemoryCache whose entries expire absolutely after Seconds.
/// </summary>
public class CacheManager<T> where T : class
{
    /// <summary>
    /// Read when an instance is built, so changing it later affects only instances created
    /// afterwards.
    /// </summary>
    public static int DefaultCacheTime = 600;
    public static int DefaultCacheTimeDebug = 600;
    /// <summary>
    /// Instances without their own limits share MemoryCache.Default, so equal entry names from
    /// different instances refer to the same entry.
    /// </summary>
    public MemoryCache Cache { get; set; } = MemoryCache.Default;

    private int Seconds = DefaultCacheTime;

    /// <summary>
    /// gets the default memstore 
    /// </summary>
    public CacheManager()
    {
        if (Debugger.IsAttached)
        {
            Seconds = DefaultCacheTimeDebug;
        }
        else
        {
            Seconds = DefaultCacheTime;
        }
    }

    /// <summary>
    /// gets the default memstore with cachetime seconds
    /// </summary>
    public CacheManager(int seconds)
    {
        Seconds = seconds;
    }

    /// <summary>
    /// Each call creates a uniquely named cache and registers it so that CacheManager.Clear
    /// empties it. PollingInterval is passed as TimeSpan text; two minutes gives "00:02:00".
    /// </summary>
    public CacheManager(
      int cacheTime,
      int cacheMemoryLimitMegabytes,
      int physicalMemoryLimitPercentage,
      TimeSpan pollingInterval)
    {
        // https://docs.microsoft.com/en-us/dotnet/framework/performance/how-to--configure-a-memory-cache-limit
        var cacheSettings = new NameValueCollection();
        cacheSettings.Add("CacheMemoryLimitMegabytes", cacheMemoryLimitMegabytes.ToString());
        cacheSettings.Add("PhysicalMemoryLimitPercentage", physicalMemoryLimitPercentage.ToString());
        cacheSettings.Add("PollingInterval", pollingInterval.ToString());

        Cache = new MemoryCache("CustomMemoryCache_" + Guid.NewGuid().ToString(), cacheSettings);
        CacheManager.AllCaches.Add(Cache);
        Seconds = cacheTime;
    }

    public T Get(string name)
    {
        // Null when the entry is missing or holds something other than a T.
        return this.Cache[name] as T;
    }

    /// <summary>
    /// Gets a object from store, when not im the store try to get it with Callback method and adds to store
    /// </summary>
    public T Get(Func<T> loadDataCallback)
    {
        // The key is T's full name, so every such call on the same cache shares one entry,
        // whatever the callback.
        return Get(typeof(T).FullName, loadDataCallback);
    }

    /// <summary>
    /// Gets a object of T from store, when not im the store try to get it with Callback method and adds to store
    /// </summary>
    public T Get<TParam>(Func<TParam, T> loadDataCallback, TParam args)
    {
        return Get(typeof(T).FullName, loadDataCallback, args);
    }

    /// <summary>
    /// Gets a object of T from store, when not im the store try to get it with Callback method and adds to store
    /// </summary>
    public T Get(string EntryName, Func<T> loadDataCallback)
    {
        // A callback that returns null is not stored, so it runs again on the next call.
        var Entry = Cache[EntryName];
        if (Entry == null)
        {
            Entry = loadDataCallback();
            SaveInCache(EntryName, Entry as T);
        }

        // Throws InvalidCastException when another type is stored under EntryName.
        return (T) Entry;
    }

    public T Get<TParam>(string EntryName, Func<TParam, T> loadDataCallback, TParam args)
    {
        var Entry = Cache[EntryName];
        if (Entry == null)
        {
            Entry = loadDataCallback(args);
            SaveInCache(EntryName, Entry as T);
        }

        return (T) Entry;
    }

    /// <summary>
    /// Adds a obect to the cache, when it doesn't exists
    /// </summary>
    public void SaveInCache(string EntryName, T Object, CacheItemPolicy Policy = null)
    {
        if (Object == null) return;

        // An existing entry is never replaced; a second value for the same name is dropped.
        if (Cache[EntryName] == null)
        {
            // A supplied Policy overrides Seconds. With 600 seconds, the entry expires ten minutes
            // after saving.
            var cacheItemPolicy = Policy ?? new CacheItemPolicy
                                          {
                                              AbsoluteExpiration = DateTime.Now.AddSeconds(Seconds)
                                          };

            Cache.Set(EntryName, Object, cacheItemPolicy);
        }
    }
}
