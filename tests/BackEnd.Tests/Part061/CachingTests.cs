/*
 * Checks how CacheManager<T> fills and serves entries: a loader runs only on a miss and its object
 * is returned from then on, a null result is not stored, saving over an existing key keeps the old
 * entry, and entries expire after the seconds given. The static CacheManager.Clear is shown to
 * empty instances' caches, which means they share a store.
 */
using Raldero.Infrastructure.Caching;

namespace BackEnd.Tests.Part061;

public class CachingTests
{
    private sealed class Item(string name)
    {
        public string Name { get; } = name;
    }

    [Fact]
    public void Get_LoadsOnceAndServesFromCacheAfterwards()
    {
        var cache = new CacheManager<Item>();
        // A fresh key per test, since the store is shared across instances and tests.
        var key = "item-" + Guid.NewGuid();
        int loads = 0;

        var first = cache.Get(key, () => { loads++; return new Item("A"); });
        var second = cache.Get(key, () => { loads++; return new Item("B"); });

        Assert.Same(first, second);
        Assert.Equal(1, loads);
    }

    [Fact]
    public void NullResult_IsNotCached_AndExistingEntryIsNotReplaced()
    {
        var cache = new CacheManager<Item>();
        var key = "item-" + Guid.NewGuid();
        int loads = 0;

        Assert.Null(cache.Get(key, () => { loads++; return null; }));
        cache.Get(key, () => { loads++; return new Item("A"); });
        // The key already holds A, so saving B leaves it; the two loads show the null result was
        // not kept.
        cache.SaveInCache(key, new Item("B"));

        Assert.Equal(2, loads);
        Assert.Equal("A", cache.Get(key).Name);
    }

    [Fact]
    public void Entry_ExpiresAfterItsCacheTime()
    {
        // Cache time of 1 second; the 1.5 s sleep outlasts it.
        var cache = new CacheManager<Item>(1);
        var key = "item-" + Guid.NewGuid();
        cache.SaveInCache(key, new Item("A"));

        Thread.Sleep(1500);

        Assert.Null(cache.Get(key));
    }

    [Fact]
    public void Clear_EmptiesTheDefaultCache()
    {
        var cache = new CacheManager<Item>();
        var key = "item-" + Guid.NewGuid();
        cache.SaveInCache(key, new Item("A"));

        CacheManager.Clear();

        Assert.Null(cache.Get(key));
    }

    [Fact]
    public void Clear_LeavesASizedCacheUsable()
    {
        // A cache given its own sizing arguments; after Clear it must still store and return new
        // entries.
        var cache = new CacheManager<Item>(60, 10, 10, TimeSpan.FromMinutes(2));
        cache.SaveInCache("a", new Item("A"));

        CacheManager.Clear();
        Assert.Null(cache.Get("a"));

        cache.SaveInCache("a", new Item("B"));
        Assert.Equal("B", cache.Get("a")?.Name);
    }
}
