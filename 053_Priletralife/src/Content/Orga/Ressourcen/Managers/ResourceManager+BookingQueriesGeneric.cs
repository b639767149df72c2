/*
 * Loads the current client's resource bookings that overlap a requested period and turns them into
 * view models for several screens. Every method first checks read permission, opens its own data
 * context, excludes deleted assignments and keeps a booking only when it starts on or before the
 * period's end and ends on or after its start. Some queries are LINQ. Others are raw SQL whose
 * positional parameters @p1, @p2 and @p3 are bound in the order of the args list.
 * GetResourcesWithBookingsAsync also reduces the rows to one booking per resource and adds manager
 * and display-text data.
 */
using System.Linq.Expressions;

using Microsoft.EntityFrameworkCore;

using Priletra.life.Content.Orga.Ressourcen.Models;
using Priletra.life.Content.Orga.Ressourcen.ViewModels;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Types.QlTypes;
using Priletra.life.Managers.Permissions;


namespace Priletra.life.Content.Orga.Ressourcen.Managers
{
    public partial class ResourceManager
    {
        [Obsolete("Entfernen")]
        public async Task<AssignmentViewModel[]> GetBookingsForResourcesAsync(LoadParameter parameter)
        {
            if (!this.CanReadResource)
            {
                throw new PermissionException(Texts.PermissionMessages.ErrorMessageCommonRead.With("Ressourcenzuweisungen"));
            }

            await using var db = ConnectionManager.NewDataContext();

            var q = db.RessourcenZuweisung
                .Where(x => x.MandantId == this.ClientId && !x.TechDaten.Geloescht)
                .AsNoTracking()
                .Include(x => x.Ressourcen.Ressourcenart);

            // Unlike the other methods, the bounds here are not converted to UTC. Only the end is
            // stretched to the end of its day, so a booking starting late on the last day still
            // counts.
            var checkVon = (DateTime?)parameter.DateVon;
            var checkBis = ((DateTime?)parameter.DateBis)?.ToEndOfDay();

            // Overlap test: for a period of 1 to 3 March, a booking from 28 Feb to 1 Mar matches,
            // because it starts before 3 March ends and ends after 1 March begins.
            var bookings = await q.Where(x => x.ZeitraumBuchung.Von <= checkBis && x.ZeitraumBuchung.Bis >= checkVon).ToArrayAsync();

            return bookings.Select(x => new AssignmentViewModel(x)).ToArray();

        }



        public async Task<ResourceViewModel[]> GetResourcesWithBookingsAsync(LoadParameter parameter, BookingRelevanceType relevance)
        {
            if (!this.CanReadResource)
            {
                throw new PermissionException(Texts.PermissionMessages.ErrorMessageCommonRead.With("Ressourcenzuweisungen"));
            }

            // The period is widened to whole days and converted to UTC so it can be compared with
            // the stored booking times.
            var checkVon = parameter.DateVon.ToBeginOfDay().ToUtc();
            var checkBis = parameter.DateBis.ToEndOfDay().ToUtc();

            await using var db = ConnectionManager.NewDataContext();

           

            // Besides the booking overlap, the resource's type must itself be in use during the
            // period: its AbrufDatum must lie on or before the end and its RueckgDatum on or after
            // the start.
            var q = db.RessourcenZuweisung
                .Where(x => x.MandantId == this.ClientId && !x.TechDaten.Geloescht && x.Ressourcen.Ressourcenart.AbrufDatum <= checkBis && x.Ressourcen.Ressourcenart.RueckgDatum >= checkVon)
                .AsNoTracking()
                .Include(x => x.Ressourcen.Ressourcenart);

            

            // Grouping by ResourceId and taking the first row leaves at most one booking per
            // resource, chosen from rows ordered by creation time.
            var bookings = await q.Where(x => x.ZeitraumBuchung.Von <= checkBis && x.ZeitraumBuchung.Bis >= checkVon)
                .OrderBy(x => x.TechDaten.Anlagezeitpunkt)
                .GroupBy(x => x.ResourceId)
                .Select(x => x.FirstOrDefault())
                .ToListAsync(); // Ugly workaround to circumvent EF bug that prevents .DistinctBy

            // The optional resource filter is compiled and run in memory on the loaded Ressourcen
            // navigation, so it only narrows the list that the database already returned.
            var resWhereExp = this.CurrentResourceWhereExpression;
            if (resWhereExp != null)
            {
                var predicate = resWhereExp.Compile();
                bookings = bookings.Where(x => predicate(x.Ressourcen)).ToList();
            }
            var resIds = bookings.Select(x => x.ResourceId).Distinct().ToArray();
            var resourceManagers = await this.GetManagersAsync(resIds);

            // After the per-resource reduction, each group holds a single assignment. Resources
            // without an entry in the manager lookup get null.
            var res = bookings.GroupBy(x => x.Ressourcen)
                .Select(x => new ResourceViewModel(x.Key, x.Select(y => new AssignmentViewModel(y)).ToList(), resourceManagers.ContainsKey(x.Key.ResourceId) ? resourceManagers[x.Key.ResourceId] : null)).ToArray();

            var keys = res.Select(x => x.ResourceId).ToArray();
            // Display texts are fetched only for the resources that remain. Resources missing from
            // the dictionary keep the DisplayText their view model already has.
            var dict = await this.GetDisplayTextsAsync(keys);

            foreach (var item in res)
            {
                if (dict.TryGetValue(item.ResourceId, out var text))
                {
                    item.DisplayText = text;
                }
            }

            return res;
            
        }

        public async Task<AssignmentViewModel[]> GetBookingsForOccupationAsync(LoadParameter parameter, ResourceType[] resourceTypes)
        {
            if (!this.CanReadResource)
            {
                throw new PermissionException(Texts.PermissionMessages.ErrorMessageCommonRead.With("Ressourcenzuweisungen"));
            }

            var checkVon = parameter.DateVon.ToBeginOfDay().ToUtc();
            var checkBis = parameter.DateBis.ToEndOfDay().ToUtc();

            await using var db = ConnectionManager.NewDataContext();

            // The type filter is added only when resourceTypes is not empty, so an empty array
            // admits every non-deleted resource type. The null checks let a missing bound pass any
            // booking, and only the Oez booking type is returned.
            var sql = $@"SELECT * FROM RessourcenZuweisung a
WHERE a.MandantID = @p1 
AND a.Techb_Geloescht = 0 
AND EXISTS (
	SELECT 1 FROM Ressourcen r INNER JOIN Ressourcenarten ra ON ra.RessourcenArtID = r.RessourcenArtID
		WHERE r.RessourcenID = a.RessourceID AND ra.Techb_Geloescht = 0
		" + (resourceTypes.Length > 0 ? $@"AND ra.RessourcenArtID IN ({string.Join(",", resourceTypes.Select(x => x.ResourceTypeId))})" : "") + $@"
)
AND (@p2 is null or a.Zeitraum_Buchung_Von <= @p2)
AND (@p3 is null or a.Zeitraum_Buchung_Bis >= @p3)
AND a.RessourcenBuchungTypID = {(int)BookingType.Oez}";

            // Positional order matters: @p1 is the client, @p2 the period end (compared with the
            // booking start) and @p3 the period start (compared with the booking end).
            var args = new List<object>(3)
            {
                this.ClientId,
                checkBis,
                checkVon,
            };

            // EF composes the Include and the following Where on top of the raw SELECT, so the SQL
            // must return whole RessourcenZuweisung rows.
            var q = db.RessourcenZuweisung.FromSqlRaw(sql, args.ToArray())
                .AsNoTracking()
                .Include(x => x.Ressourcen.Ressourcenart);
            
            var bookings = await q.Where(x => x.ZeitraumBuchung.Von <= checkBis && x.ZeitraumBuchung.Bis >= checkVon).ToArrayAsync();

            return bookings.Select(x => new AssignmentViewModel(x)).ToArray();
        }


        public async Task<AssignmentViewModel[]> GetBookingsForLendingsAsync(LoadParameter parameter, ResourceType resourceType)
        {
            if (!this.CanReadResource)
            {
                throw new PermissionException(Texts.PermissionMessages.ErrorMessageCommonRead.With("Ressourcenzuweisungen"));
            }

            var checkVon = parameter.DateVon.ToBeginOfDay().ToUtc();
            var checkBis = parameter.DateBis.ToEndOfDay().ToUtc();

            await using var db = ConnectionManager.NewDataContext();

            var q = db.RessourcenZuweisung
                .Where(x => x.MandantId == this.ClientId)
                .AsNoTracking()
                .Include(x => x.Ressourcen.Ressourcenart);

            // A null resourceType means bookings of all resource types are returned.
            if (resourceType != null)
            {
                q = q.Where(x => x.Ressourcen.RessourcenArtId == resourceType.ResourceTypeId);
            }

            // Restricted to the Oez booking type, which is the only difference from
            // GetBookingsForDispositionAsync.
            var bookings = await q.Where(x => !x.TechDaten.Geloescht && x.ZeitraumBuchung.Von <= checkBis && x.ZeitraumBuchung.Bis >= checkVon && x.RessBuchungTypId == (int)BookingType.Oez).ToArrayAsync();

            return bookings.Select(x => new AssignmentViewModel(x)).ToArray();
        }

        public async Task<AssignmentViewModel[]> GetBookingsForDispositionAsync(LoadParameter parameter, ResourceType resourceType)
        {
            if (!this.CanReadResource)
            {
                throw new PermissionException(Texts.PermissionMessages.ErrorMessageCommonRead.With("Ressourcenzuweisungen"));
            }

            var checkVon = parameter.DateVon.ToBeginOfDay().ToUtc();
            var checkBis = parameter.DateBis.ToEndOfDay().ToUtc();

            await using var db = ConnectionManager.NewDataContext();

            var q = db.RessourcenZuweisung
                .Where(x => x.MandantId == this.ClientId)
                .AsNoTracking()
                .Include(x => x.Ressourcen.Ressourcenart);

            if (resourceType != null)
            {
                q = q.Where(x => x.Ressourcen.RessourcenArtId == resourceType.ResourceTypeId);
            }

            // Same filters as the lending query but without a booking-type restriction.
            var bookings = await q.Where(x => !x.TechDaten.Geloescht && x.ZeitraumBuchung.Von <= checkBis && x.ZeitraumBuchung.Bis >= checkVon).ToArrayAsync();

            return bookings.Select(x => new AssignmentViewModel(x)).ToArray();
        }



        public async Task<ResourceOccupationInfoModel[]> GetBookingsWithOccupatonInfoAsync(DateTime referenceDate, InfoModelOccupationType occupationType, Priletra.life.data.EntityClasses.Ressourcen[] resources)
        {
            if (!this.CanReadResource)
            {
                throw new PermissionException(Texts.PermissionMessages.ErrorMessageCommonRead.With("Ressourcenzuweisungen"));
            }

            // The reference date is turned into a single day's UTC window, which is used as @p2
            // (start) and @p3 (end).
            var refFrom = referenceDate.ToBeginOfDay().ToUtc();
            var refTo = referenceDate.ToEndOfDay().ToUtc();

            if(refFrom >= refTo)
            {
                throw new ArgumentException(nameof(referenceDate));
            }

            var resourceIds = resources.Select(x => x.ResourceId).ToArray();

            // The SQL starts with the text that ModelCache.ComplexGet returns for both entities.
            // The WHERE clause appended below refers to the assignment table by the alias a, so
            // that text must expose it under that alias.
            var sql = ModelCache.ComplexGet(x => x.Ressourcen);

            sql += ModelCache.ComplexGet(x => x.RessourcenZuweisung);

            sql += $@"
WHERE a.MandantID = @p1
AND a.Techb_Geloescht = 0
AND a.Zeitraum_Buchung_Bis >= @p2
AND a.Zeitraum_Buchung_Von <= @p3
";

            // FreeUntil counts both Oez and Res bookings as occupying the resource. Every other
            // occupation type counts only Oez.
            if(occupationType == InfoModelOccupationType.FreeUntil)
            {
                sql += $"AND a.RessourcenBuchungTypID IN ({(int)BookingType.Oez},{(int)BookingType.Res})\r\n";
            }
            else
            {
                sql += $"AND a.RessourcenBuchungTypID IN ({(int)BookingType.Oez})\r\n";
            }

            sql += "AND a.RessourceID IN (" + string.Join(",", resources.Select(x => x.ResourceId)) +") \r\n";

            // Bookings that start exactly at the start of the reference day come first, followed
            // by the rest in order of start time.
            sql += @"Order By 
(CASE WHEN a.Zeitraum_Buchung_von=@p2 THEN 0 ELSE 1 END),
a.Zeitraum_Buchung_von;";

            await using var db = ConnectionManager.NewDataContext();

            var args = new List<object>(3)
            {
                this.ClientId,
                refFrom, // für Von
                refTo, // für bis
            };

            var bookings = await db.RessourcenZuweisung.FromSqlRaw(sql, args.ToArray())
                .AsNoTracking()
                .ToArrayAsync();

            List<ResourceOccupationInfoModel> list = new List<ResourceOccupationInfoModel>();
            // Each requested resource gets one info model, even when it has no matching bookings,
            // together with its capacity from GetResourceCapacity.
            foreach (var resource in resources)
            {
                var foundBookings = bookings.Where(x => x.ResourceId == resource.ResourceId).ToArray();
                list.Add(new ResourceOccupationInfoModel(resource, referenceDate, occupationType, this.GetResourceCapacity(resource), foundBookings));
            }

            return list.ToArray();
        }
    }
}
