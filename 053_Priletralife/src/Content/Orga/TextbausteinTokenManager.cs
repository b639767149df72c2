/*
 * Looks up Textbausteine records by token through one shared instance, keeping found records in
 * MemoryCache.Default with the token as key. GetItemByTokenAsync tries the cache first, then loads
 * the first non-deleted record from the database and caches it. The cache is created lazily on the
 * first add, and only when App.Settings.CommonCacheTime is not 0; that setting also gives the
 * sliding expiration in seconds.
 */
using System;
using System.Linq;
using System.Runtime.Caching;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Orga {
    public class TextbausteinTokenManager {
        MemoryCache Cache;
        CacheItemPolicy CachePolicy;

        private static TextbausteinTokenManager _Instance;

        public TextbausteinTokenManager() {
            if (_Instance != null) {
                throw new InvalidOperationException("This class is singleton.");
            }
        }

        internal static TextbausteinTokenManager Instance {
            get {
                if (_Instance == null)
                    _Instance = new TextbausteinTokenManager();

                return _Instance;
            }
        }

        public async Task<Textbausteine> GetItemByTokenAsync(string Token) {
            var ResultItem = GetItemFromCache(Token);
            if (ResultItem is not null)
                return ResultItem;

            try {
                await using (var db = ConnectionManager.NewDataContext(nameof(GetItemByTokenAsync))) {
                    // When no record matches, null is returned and nothing is cached, so the same
                    // unknown token queries the database again.
                    var Item = await db.Textbausteine.Where(x => x.Token == Token && !x.TechDaten.Geloescht).FirstOrDefaultAsync();
                    if (Item is null)
                        return null;
                    AddItemToCache(Item.Token, Item);
                    return Item;
                }
            }
            catch (Exception Ex) {
                // Errors are logged and reported to the caller as null, the same as a missing
                // token.
                Log.Error($"{nameof(TextbausteinTokenManager)}::{nameof(GetItemByTokenAsync)} Exception: {Ex}");
            }
            return null;
        }

        private Textbausteine GetItemFromCache(string CacheKey) {
            if (Cache == null)
                return null;
            return Cache.Get(CacheKey) as Textbausteine;
        }

        private void AddItemToCache(string CacheKey, Textbausteine Data) {
            if (App.Settings.CommonCacheTime != 0) {
                if (Cache == null)
                    InitializeCache();

                CacheItem Item = new CacheItem(CacheKey, Data);
                Cache.Set(Item, CachePolicy);
            }
        }

        public void RemoveItemFromCache(string CacheKey) {
            if (App.Settings.CommonCacheTime != 0 && Cache is not null)
                if (Cache.Contains(CacheKey)) {
                    Cache.Remove(CacheKey);
                    return;
                }
        }

        private void InitializeCache() {
            Cache = MemoryCache.Default;
            CachePolicy = new CacheItemPolicy() {
                Priority = CacheItemPriority.Default,
                SlidingExpiration = new TimeSpan(0, 0, App.Settings.CommonCacheTime)
            };
        }

        public void ClearCache() {
            if (Cache is not null)
                Cache.Trim(100);
        }
    }
}
