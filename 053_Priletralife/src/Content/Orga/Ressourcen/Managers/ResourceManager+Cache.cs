/*
 * Loads resources, resource types, products and booking assignments for the current client and
 * puts them together into view models. Most methods run several separate queries on one data
 * context and join the results in memory by ResourceId. The predicate overload of
 * LoadResourcesAsync also stores its results in CurrentResources and CurrentResourceTypes.
 * GetInternalResourceTypeByResourceId reads CurrentResources before it falls back to the database.
 * LoadProducts takes its product IDs from _CachedResources, and the two cached-booking methods
 * read _CachedRessourcenZuweisungInfos. Read permission is checked at the start of every public
 * loader except LoadResourcesWithOccupationDataAsync and the cache lookups.
 */
using Microsoft.EntityFrameworkCore;

using Raldero.Types.Enums;

using Priletra.life.Content.Orga.Ressourcen.Models;
using Priletra.life.Content.Orga.Ressourcen.ViewModels;
using Priletra.life.Core;
using Priletra.life.Core.Framework;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Managers.Context;
using Priletra.life.Managers.Permissions;


namespace Priletra.life.Content.Orga.Ressourcen.Managers
{
    public partial class ResourceManager
    {

        public async Task<ResourceTypeViewModel[]> LoadResourceTypesAsync()
        {
            if (!this.CanReadResource)
            {
                throw new Permissions.PermissionException("Sie besitzen nicht die erforderliche Berechtigung zum Lesen einer Ressourcenart.");
            }

            await using var db = ConnectionManager.NewDataContext();

            var q = db.Ressourcenarten
                .AsNoTracking()
                .Include(x => x.Filterfelder);

            // The client filter comes from Identity.IdentityManager.ClientId, whereas the other
            // loaders in this class use this.ClientId.
            var data = await q.Where(x => x.ClientId == Identity.IdentityManager.ClientId && !x.TechDaten.Geloescht).ToArrayAsync();

            return data.Select(x => new ResourceTypeViewModel(x)).ToArray();
        }

        /// <summary>
        /// Loads resources with no extra filter. The reset argument is passed on, but the overload
        /// it reaches does not read it.
        /// </summary>
        public async Task<ResourceViewModel[]> LoadResourcesAsync(LoadParameter parameter, bool reset = false)
        {
            return await LoadResourcesAsync(parameter, null, reset);
        }

        public async Task<ResourceViewModel[]> LoadResourcesAsync(LoadParameter parameter, System.Linq.Expressions.Expression<Func<Priletra.life.data.EntityClasses.Ressourcen, bool>> resourceWherePredicate, bool reset = false)
        {
            if (!this.CanReadResource)
            {
                throw new Permissions.PermissionException(Texts.PermissionMessages.ErrorMessageCommonRead.With("Ressourcen"));
            }

            // CurrentResources is cleared before loading, so it stays null if the query below
            // throws.
            this.CurrentResources = null;

            await using var db = ConnectionManager.NewDataContext();

            var q = db.Ressourcen
                .AsNoTracking()
                .Include(x => x.Ressourcenart.Filterfelder)
                .Include(x => x.Ressourcenart)
                .Include(x => x.Filterfelder)
                ;

            if (resourceWherePredicate != null)
            {
                q = q.Where(resourceWherePredicate);
            }

            // The period bounds are used as given, with no day widening or UTC conversion. A
            // resource is kept only if its type's AbrufDatum to RueckgDatum window overlaps the
            // period.
            var data = await q.AsNoTracking().Where(x => x.MandantId == this.ClientId && !x.TechDaten.Geloescht && x.Ressourcenart.AbrufDatum <= parameter.DateBis && x.Ressourcenart.RueckgDatum >= parameter.DateVon).ToArrayAsync();

            this.CurrentResources = data;

            // LoadResourceTypesAsync checks the permission again and loads every non-deleted type
            // of the client. The types are cached in CurrentResourceTypes and matched to each
            // result below.
            var resourceTypes = await this.LoadResourceTypesAsync();
            this.CurrentResourceTypes = resourceTypes;

            var resIds = data.Select(x => x.ResourceId).ToArray();

            // Filter-field entries and availabilities are loaded in bulk for all resource IDs.
            // Each view model then selects its own rows in memory.
            var filterfelderEintraege = await db.FilterfelderRessourcenEinträge.Where(x => resIds.Contains(x.ResourceId)).ToArrayAsync();

            var availabilities = await db.RessourcenVerfügbarkeiten.Where(x => resIds.Contains(x.ResourceId)).ToArrayAsync();

            var displayTexts = await this.GetDisplayTextsAsync(resIds);

            var products = await this.LoadProducts();

            var resourceManagers = await this.GetManagersAsync(resIds);

            // Lookups that miss leave Product, DisplayText or ResourceManager null. Availabilities
            // and counting-field entries become empty arrays.
            var results = data.Select(x => new ResourceViewModel(x, parameter.DateVon, parameter.DateBis)
            {
                Product = products.FirstOrDefault(p => p.ProductId == x.ProductId),
                DisplayText = displayTexts.ContainsKey(x.ResourceId) ? displayTexts[x.ResourceId] : null,
                Availabilities = availabilities.Where(a => a.ResourceId == x.ResourceId).ToArray(),
                CountingFieldEntries = filterfelderEintraege.Where(f => f.ResourceId == x.ResourceId).ToArray(),
                ResourceManager = resourceManagers.ContainsKey(x.ResourceId) ? resourceManagers[x.ResourceId] : null
            }).ToArray();

            // The resource type is set after construction by matching the type ID of the
            // resource's entity with the previously loaded type list.
            foreach (var item in results)
            {
                item.ResourceType = resourceTypes.FirstOrDefault(x => x.ResourceTypeId == item.Resource.RessourcenArtId);
            }
            
            return results;
        }

        /// <summary>
        /// Loads exactly the given IDs, with no client, deletion or date filter. It builds view
        /// models without a period and leaves ResourceType unset.
        /// </summary>
        public async Task<ResourceViewModel[]> LoadResourcesAsync(int[] Ids)
        {
            if (!this.CanReadResource)
            {
                throw new Permissions.PermissionException("Sie besitzen nicht die erforderliche Berechtigung zum Lesen der Ressourcenart.");
            }

            await using var db = ConnectionManager.NewDataContext();

            var q = db.Ressourcen
                .AsNoTracking()
                .Include(x => x.Ressourcenart.Filterfelder)
                .Include(x => x.Ressourcenart)
                .Include(x => x.Filterfelder)
                ;

            var data = await q.AsNoTracking().Where(x => Ids.Contains(x.ResourceId)).ToArrayAsync();

            var resIds = data.Select(x => x.ResourceId).ToArray();

            var filterfelderEintraege = await db.FilterfelderRessourcenEinträge.Where(x => resIds.Contains(x.ResourceId)).ToArrayAsync();

            var availabilities = await db.RessourcenVerfügbarkeiten.Where(x => resIds.Contains(x.ResourceId)).ToArrayAsync();

            var displayTexts = await this.GetDisplayTextsAsync(resIds);

            var products = await this.LoadProducts();

            var resourceManagers = await this.GetManagersAsync(resIds);

            var results = data.Select(x => new ResourceViewModel(x)
            {
                Product = products.FirstOrDefault(p => p.ProductId == x.ProductId),
                DisplayText = displayTexts.ContainsKey(x.ResourceId) ? displayTexts[x.ResourceId] : null,
                Availabilities = availabilities.Where(a => a.ResourceId == x.ResourceId).ToArray(),
                CountingFieldEntries = filterfelderEintraege.Where(f => f.ResourceId == x.ResourceId).ToArray(),
                ResourceManager = resourceManagers.ContainsKey(x.ResourceId) ? resourceManagers[x.ResourceId] : null
            }).ToArray();


            return results;
        }

        public async Task<(ResourceViewModel[] Resources, AssignmentViewModel[] Assignments)> LoadResourcesWithBookingsAsync(int[] resourceIds, LoadParameter parameter, ResourceTypeViewModel ResourceType = null, bool includeAvailabilities = false)
        {
            if (!this.CanReadResource)
            {
                throw new Permissions.PermissionException("Sie besitzen nicht die erforderliche Berechtigung zum Lesen von Ressourcenzuweisungen.");
            }

            await using var db = ConnectionManager.NewDataContext();

            var q = db.Ressourcen
                .AsNoTracking()
                .Include(x => x.Ressourcenart.Filterfelder)
                .Include(x => x.Ressourcenart)
                .Include(x => x.Filterfelder)
                ;

            // The requested IDs are also filtered by the type's AbrufDatum to RueckgDatum window,
            // so resIds can be shorter than resourceIds.
            var data = await q.AsNoTracking().Where(x => resourceIds.Contains(x.ResourceId) && x.Ressourcenart.AbrufDatum <= parameter.DateBis && x.Ressourcenart.RueckgDatum >= parameter.DateVon).ToArrayAsync();

            var resIds = data.Select(x => x.ResourceId).ToArray();

            var filterfelderEintraege = await db.FilterfelderRessourcenEinträge.Where(x => resIds.Contains(x.ResourceId)).ToArrayAsync();

            // Availabilities are queried only when includeAvailabilities is set. Otherwise every
            // view model gets an empty array.
            var availabilities = Enumerable.Empty<RessourcenVerfügbarkeiten>();

            if (includeAvailabilities)
            {
                availabilities = await db.RessourcenVerfügbarkeiten.Where(x => resIds.Contains(x.ResourceId)).ToArrayAsync();
            }

            var displayTexts = await this.GetDisplayTextsAsync(resIds);

            var products = await this.LoadProducts();

            var resourceManagers = await this.GetManagersAsync(resIds);

            // Bookings are filtered by the caller's resourceIds rather than the narrowed resIds.
            // They can therefore belong to resources that are not in the returned resource array.
            var bookings = await db.RessourcenZuweisung
                .Where(x => x.MandantId == this.ClientId && !x.TechDaten.Geloescht && resourceIds.Contains(x.ResourceId))
                .AsNoTracking()
                .Include(x => x.Ressourcen.Ressourcenart)
                .Where(x => x.ZeitraumBuchung.Von <= parameter.DateBis && x.ZeitraumBuchung.Bis >= parameter.DateVon)
                .OrderBy(x => x.TechDaten.Anlagezeitpunkt)
                .ToArrayAsync(); ;

            var results = data.Select(x => new ResourceViewModel(x, parameter.DateVon, parameter.DateBis)
            {
                Product = products.FirstOrDefault(p => p.ProductId == x.ProductId),
                DisplayText = displayTexts.ContainsKey(x.ResourceId) ? displayTexts[x.ResourceId] : null,
                Availabilities = availabilities.Where(a => a.ResourceId == x.ResourceId).ToArray(),
                CountingFieldEntries = filterfelderEintraege.Where(f => f.ResourceId == x.ResourceId).ToArray(),
                ResourceManager = resourceManagers.ContainsKey(x.ResourceId) ? resourceManagers[x.ResourceId] : null
            }).ToArray();

            return (results, bookings.Select(x => new AssignmentViewModel(x)).ToArray());

        }

        /// <summary>
        /// Wraps one source type and its IDs as a single-element list for the general overload.
        /// </summary>
        public async Task<AssignmentViewModel[]> LoadAssignmentsAsync(ResourceAssignmentSourceType sourceType, int[] resourceIds, LoadParameter parameter)
        {
            return await this.LoadAssignmentsAsync([(sourceType, resourceIds)], parameter);
        }

        public async Task<AssignmentViewModel[]> LoadAssignmentsAsync((ResourceAssignmentSourceType SourceType, int[] Ids)[] sourceIds, LoadParameter parameter)
        {
            if (!this.CanReadResource)
            {
                throw new Permissions.PermissionException("Sie besitzen nicht die erforderliche Berechtigung zum Lesen von Ressourcenzuweisungen.");
            }

            // A null or empty list returns no assignments without opening a database context.
            if (sourceIds is not {Length: >0 })
            {
                return [];
            }

            await using var db = ConnectionManager.NewDataContext();
            // The database query can only filter on the union of all object IDs. The exact pairing
            // of source type and ID is checked in memory after loading.
            var objectIds = sourceIds.SelectMany(z => z.Ids).Distinct().ToArray();
            var bookings = (await db.RessourcenZuweisung
                 .Where(csitem => csitem.MandantId == this.ClientId && !csitem.TechDaten.Geloescht && csitem.Ressourcen.RessourcenArtId != null)

                 .AsNoTracking()
                 .Include(csitem => csitem.Ressourcen.Ressourcenart)
                 .Where(csitem => csitem.ZeitraumBuchung.Von <= parameter.DateBis && csitem.ZeitraumBuchung.Bis >= parameter.DateVon)
                 .Where(csitem => objectIds.Contains(csitem.ObjectId))
                 .OrderBy(csitem => csitem.TechDaten.Anlagezeitpunkt)
                 .ToArrayAsync())
                 .Where(csitem => sourceIds.Any(z => z.SourceType == csitem.SourceTypeId && z.Ids.Contains(csitem.ObjectId)))
                 .ToArray();

            // Resource names are loaded in a single query. Bookings without a ResourceId, or whose
            // resource is not found, get a null display name.
            var resourceIds = bookings.Where(x => x.ResourceId.HasValue).Select(x => x.ResourceId!.Value).Distinct().ToArray();
            var resources = await db.Ressourcen.Where(x => resourceIds.Contains(x.ResourceId)).AsNoTracking().ToArrayAsync();
            return bookings.Select(x => new AssignmentViewModel(x, resources.FirstOrDefault(r => r.ResourceId == x.ResourceId)?.DisplayName)).ToArray();
        }

        public async Task<AssignmentViewModel[]> LoadBookingsForProductAsync(LoadParameter parameter, int productId)
        {
            if (!this.CanReadResource)
            {
                throw new PermissionException(Texts.PermissionMessages.ErrorMessageCommonRead.With("Ressourcenzuweisungen"));
            }
            
            // The bounds are used as given, with no widening to whole days or conversion to UTC.
            var checkVon = parameter.DateVon;
            var checkBis = parameter.DateBis;

            await using var db = ConnectionManager.NewDataContext();

            // This call also replaces CurrentResources and CurrentResourceTypes with the product's
            // resources as a side effect.
            var resources = await this.LoadResourcesAsync(parameter, r => r.ProductId == productId);

            var q = db.RessourcenZuweisung
                .Where(csitem => csitem.MandantId == this.ClientId && !csitem.TechDaten.Geloescht && csitem.Ressourcen.RessourcenArtId != null && csitem.Ressourcen.ProductId == productId)
                .AsNoTracking()
                .Include(csitem => csitem.Ressourcen.Ressourcenart);

            var bookings = await q.Where(csitem => csitem.ZeitraumBuchung.Von <= checkBis && csitem.ZeitraumBuchung.Bis >= checkVon).ToArrayAsync();

            var resourceIds = bookings.Where(b => b.ResourceId.HasValue).Select(b => b.ResourceId).ToList();
            // Resources of the product that have no booking in the period are collected here so
            // that CreateBookings can add entries for them to the result.
            var resourcesWithoutBooking = resources.Select(r => r.Resource).Where(csitem => !resourceIds.Contains(csitem.ResourceId)).ToArray();

            var bookingModels = bookings.Select(csitem => new AssignmentViewModel(csitem));

            var resourceCategoryBookings = resourcesWithoutBooking.SelectMany(resource => CreateBookings(resource)).ToArray();

            var resBookings = bookingModels.Concat(resourceCategoryBookings).ToArray();

            return resBookings;
        }

        public async Task<ProduktViewModel[]> LoadProducts()
        {
            if (!this.CanReadResource)
            {
                throw new Permissions.PermissionException(Texts.PermissionMessages.ErrorMessageCommonRead.With("Ressourcenzuweisungen"));
            }

            // Only the non-null product IDs of _CachedResources are used, and duplicates are
            // removed, so products of resources outside that cache are not loaded.
            var productIds = _CachedResources.Select(resource => resource.ProductId).Where(csitem => csitem != null).Select(csitem => (int)csitem).Distinct().ToArray();

            return await LoadProducts(productIds);
        }

        private async Task<ProduktViewModel[]> LoadProducts(int[] productIds)
        {
            await using var db = ConnectionManager.NewDataContext();

            // Products are matched on RessMasterID against the resource product IDs.
            var products = await db.Produkte.Where(x => productIds.Contains(x.RessMasterID))
                .AsNoTracking()
                .ToArrayAsync();

            return products.Select(ProduktViewModel.FromProdukte).ToArray();
            
        }

        public async Task<Raldero.Types.Enums.InternalResourceType?> GetInternalResourceTypeByResourceId(int resourceId)
        {
            // The in-memory CurrentResources are tried first. A database query runs only when the
            // resource is not there.
            var resource = CurrentResources.SingleOrDefault(x => x.ResourceId == resourceId);

            if (resource != null)
            {
                var resType = GetResourceType(resource.RessourcenArtId);
                return resType.Value;
            }

            await using var db = ConnectionManager.NewDataContext();

            var csitem = await db.Ressourcen.AsNoTracking().Include(x => x.Ressourcenart).Where(x => x.ResourceId == resourceId && !x.TechDaten.Geloescht)
        .SingleOrDefaultAsync();

            if (csitem != null)
            {
                // Calling .Value means a resource whose type has no internal ID throws an
                // InvalidOperationException here. Null is returned only when no non-deleted
                // resource row exists.
                var resType = (Raldero.Types.Enums.InternalResourceType?)csitem.Ressourcenart.InternEnumID;
                return resType.Value;
            }
            else
            {
                return null;
            }
        }

        public async Task<Raldero.Types.Enums.InternalResourceType> GetInternalResourceType(int resourceTypeId)
        {
            var resType = await GetResourceCategoryTyp(resourceTypeId);

            // A resource type without an internal ID raises InvalidOperationException rather than
            // returning a default.
            if (!resType.internEnumId.HasValue)
            {
                throw new InvalidOperationException();
            }

            return (Raldero.Types.Enums.InternalResourceType)resType.internEnumId!.Value;
        }

        public async Task<ResourceOccupancyInfoModel[]> LoadResourcesWithOccupationDataAsync(System.DateTime referenceDate, Priletra.life.data.EntityClasses.Ressourcen[] resources)
        {

            // Only an upper bound is computed: the end of the local day returned by
            // GetNextOrSameDateLocal, converted to UTC.
            var checkBis = referenceDate.GetNextOrSameDateLocal().GetDateLocalEndOfDay().ToUtc();

            await using var db = ConnectionManager.NewDataContext();

            var resIds = resources.Select(x => x.ResourceId).ToArray();

            // An empty resource list skips the availability query and uses an empty array.
            var availabilities = resIds.Any() ? await db.RessourcenVerfügbarkeiten.Where(x => resIds.Contains(x.ResourceId)).ToArrayAsync() : [];

            List<ResourceOccupancyInfoModel> list = new List<ResourceOccupancyInfoModel>();

            foreach (var resource in resources)
            {
                // Runs one query per resource. It fetches every booking that starts on or before
                // checkBis, with no lower bound, client filter or deletion filter.
                var bookings = await db.RessourcenZuweisung.Where(x => x.ResourceId == resource.ResourceId && x.ZeitraumBuchung.Von <= checkBis).AsNoTracking().ToArrayAsync();

                list.Add(new ResourceOccupancyInfoModel(resource, resource.Ressourcenart, referenceDate, availabilities.Where(a => a.ResourceId == resource.ResourceId).ToArray(), bookings));
            }

            return list.ToArray();
        }

        public bool BookingsWithTimeIntervalAreCached(DateTime dateVon, DateTime dateBis)
        {
            // True when at least one cached booking info has a Zeitraum that satisfies IsInAware
            // for the given bounds.
            return _CachedRessourcenZuweisungInfos.Any(x => x.Zeitraum.IsInAware(dateVon, dateBis));
        }

        public RessZuweisungInfoModel[] GetCachedBookings(DateTime dateVon, DateTime dateBis)
        {
            // Uses the same IsInAware test as BookingsWithTimeIntervalAreCached, but returns the
            // matching cached infos instead of a flag.
            return _CachedRessourcenZuweisungInfos.Where(x => x.Zeitraum.IsInAware(dateVon, dateBis)).ToArray();
        }
    }
}
