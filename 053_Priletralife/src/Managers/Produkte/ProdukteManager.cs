using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Memory;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.Extensions;
using Priletra.life.Identity;
using System;
using System.Data.SqlTypes;
using System.Linq;
using System.Security;
using System.Threading.Tasks;

namespace Priletra.life.Managers.Produkte {
    using Produkte = Priletra.life.data.EntityClasses.Produkte;

    /// <summary>
    /// Verwaltet den Datenbankzugriff auf <see cref="Produkte"/>.
    /// </summary>
    public class ProdukteManager {

        #region Methods

        /// <summary>
        /// Gets the products of the current client.
        /// </summary>
        /// <returns>The products which are valid for the current client.</returns>
        internal static async Task<Produkte[]> GetProdukteAsync() {
            // One cache entry per client, so switching client never returns another client's
            // products.
            var cacheKey = $"Produkte_client_{IdentityManager.ClientId}";

            // Try to retrieve products from cache
            if (ProdukteCache.TryGetValue(cacheKey, out Produkte[] produkte)) {
                return produkte;
            }

            // If not, query database and store in cache
            await using var db = ConnectionManager.NewDataContext();

            // Products count when their group is global (no client) or belongs to the current
            // client, and neither group nor product is deleted.
            var ret = await db.Produkte.AsNoTracking()
                .Include(x => x.Produktgruppe)
                .Where(x => x.Produktgruppe.MandantenID == null || x.Produktgruppe.MandantenID == IdentityManager.ClientId)
                .Where(x => x.Produktgruppe.TechDaten.Geloescht == false)
                .WhereNotDeleted()
                .ToArrayAsync();

            // Cache data for future usage
            produkte = ret;

            // Sliding expiry: an entry is kept as long as it is read at least every two minutes,
            // so changes in the database may stay unseen while the list is in use.
            var cacheEntry = new MemoryCacheEntryOptions {
                SlidingExpiration = ProdukteCacheSlidingExpiration
            };

            // Two concurrent misses both query and the last Set wins; the results are equivalent.
            ProdukteCache.Set(cacheKey, produkte, cacheEntry);
            return produkte;
        }

        /// <summary>
        /// Gets the products of the current client.
        /// </summary>
        /// <returns>The products which are valid for the current client.</returns>
        internal static Produkte[] GetProdukte() {
            // Synchronous twin of GetProdukteAsync sharing the same cache and key; the filters
            // must stay in step with it.
            var cacheKey = $"Produkte_client_{IdentityManager.ClientId}";

            // Try to retrieve products from cache
            if (ProdukteCache.TryGetValue(cacheKey, out Produkte[] produkte)) {
                return produkte;
            }

            // If not, query database and store in cache
            using var db = ConnectionManager.NewDataContext();
            var ret = db.Produkte.AsNoTracking()
                .Include(x => x.Produktgruppe)
                .Where(x => x.Produktgruppe.MandantenID == null || x.Produktgruppe.MandantenID == IdentityManager.ClientId)
                .Where(x => x.Produktgruppe.TechDaten.Geloescht == false)
                .WhereNotDeleted()
                .ToArray();

            // Cache data for future usage
            produkte = ret;

            var cacheEntry = new MemoryCacheEntryOptions {
                SlidingExpiration = ProdukteCacheSlidingExpiration
            };

            ProdukteCache.Set(cacheKey, produkte, cacheEntry);
            return produkte;
        }

        internal static async Task<Produkte> GetValidProductAsync(int? id, DateTime? ReferenceDate) {
            var t = await GetProdukteAsync();
            return GetValidProduct(t, id, ReferenceDate);
        }

        internal static Produkte GetValidProduct(int? id, DateTime? ReferenceDate) {
            return GetValidProduct(GetProdukte(), id, ReferenceDate);
        }

        internal static Produkte GetValidProduct(int? id) {
            // Uses local time as the reference date.
            return GetValidProduct(GetProdukte(), id, DateTime.Now);
        }

        /// <summary>
        /// An InvalidOperationException, such as from several matching products, is rethrown as
        /// EntityNotUniqueException with the same message, dropping the original stack.
        /// </summary>
        internal static Produkte GetValidProduct(Produkte[] products, int? id, DateTime? ReferenceDate) {
            try {
                return Produkte.GetValidProduct(products, id, ReferenceDate);
            } catch (System.InvalidOperationException ex) {
                throw new EntityNotUniqueException(ex.Message);
            }
        }
        #endregion Methods

        #region Helpers

        // Cache of the products per client
        private static readonly MemoryCache ProdukteCache = new MemoryCache(new MemoryCacheOptions());
        /// <summary>
        /// Short expiry keeps the per-client lists reasonably fresh without querying on every call.
        /// </summary>
        private static readonly TimeSpan ProdukteCacheSlidingExpiration = TimeSpan.FromMinutes(2);

        #endregion Helpers

    }
}
