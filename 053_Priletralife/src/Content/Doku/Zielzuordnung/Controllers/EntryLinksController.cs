/*
 * Reads and writes parent-child links between documentation entries of one Teilnahmeverlauf and
 * keeps read results in a static, process-wide MemoryCache shared by every instance. Parent
 * candidates come from three tables, chosen by the doku mode. Link rows come from EntryLinksData,
 * filtered by child type, by child or parent id, or by the whole Teilnahmeverlauf. Writes
 * soft-delete links through TechDaten.DeletedNow and insert new EntryLinks rows. They then drop
 * the affected cache keys so the next read reloads from the database. Every database access runs
 * on a data context created for that call and disposed afterwards.
 */
using System.Data;
using System.Runtime.Caching;
using Microsoft.EntityFrameworkCore;
using Priletra.life.Content.Doku.Zielzuordnung.Models;
using Priletra.life.Content.Doku.Zielzuordnung.ViewModels;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.TypedViewClasses;
using Priletra.life.Extensions.ValueTypes;
using Raldero.Components.Dialogs;
using Raldero.Enums;
using Raldero.Types.Enums;

namespace Priletra.life.Content.Doku.Zielzuordnung.Controllers;

public class EntryLinksController
{
	#region Cache

	/// <summary>
	/// Sliding expiration in seconds: an entry that is not read for five minutes is evicted, and
	/// each read restarts the timer.
	/// </summary>
	private const int CacheTimeSec = 300;
	/// <summary>
	/// Static, so every controller instance sees the same cached arrays; the static constructor
	/// sets both fields before first use.
	/// </summary>
	private static MemoryCache Cache;
	private static CacheItemPolicy CachePolicy;

	static EntryLinksController()
	{
		InitializeCache();
	}

	#endregion

	public Task<ParentDataViewModel[]> GetParentsAsync(IZuordnungableItem item, bool ignoreCached = false)
	{
		return GetParentsAsync(item.DokuMode, item.TeilnahmeverlaufId, ignoreCached);
	}

	/// <summary>
	/// A cache hit returns the same array instance to every caller. With ignoreCached set, the
	/// lookup is skipped but the fresh result still replaces the cached one.
	/// </summary>
	public async Task<ParentDataViewModel[]> GetParentsAsync(DokuModus dokuMode, int tnvId, bool ignoreCached = false)
	{
		Log.Info($"{GetType().Name}::{nameof(GetParentsAsync)} - DokuMode {dokuMode} TnvId {tnvId}");

		var cacheKey = GetParentsCacheKey(dokuMode, tnvId);
		if (!ignoreCached)
		{
			var cachedParents = GetFromCache<ParentDataViewModel[]>(cacheKey);
			if (cachedParents != null)
				return cachedParents;
		}

		var parents = new List<ParentDataViewModel>();
		await LoadParentsAsync(dokuMode, tnvId, parents);
		// OrderBy is a stable sort, so entries with equal Modus keep the loader order: Feinziele,
		// then Zielvereinbarungen, then Maßnahmeplanungen.
		var result = parents.OrderBy(x => x.Modus).ToArray();

		AddToCache(cacheKey, result);
		return result;
	}

	/// <summary>
	/// Appends to the caller's list instead of returning one, so the private loaders can all fill
	/// the same list.
	/// </summary>
	internal async Task LoadParentsAsync(DokuModus dokuMode, int tnvId, List<ParentDataViewModel> parents)
	{
		var db = ConnectionManager.NewDataContext();
		try
		{
			// The loaders are awaited one after another on the shared context, because an EF Core
			// context does not allow concurrent operations.
			await Task.Run(async () =>
			{
				// Each test against Tn minus a step works as "at least": a mode of Tn or higher
				// loads all three kinds, one below Tn skips Feinziele, two below loads only
				// Maßnahmeplanungen, and lower modes load nothing.
				if (dokuMode > DokuModus.Tn - 1)
					await LoadFeinzieleAsync(tnvId, db, parents);
				if (dokuMode > DokuModus.Tn - 2)
					await LoadZielvereinbarungenAsync(tnvId, db, parents);
				if (dokuMode > DokuModus.Tn - 3)
					await LoadMaßnahmeplanungTnAsync(tnvId, db, parents);
			});
		}
		finally
		{
			// Runs even when a loader throws, so the context is released on failure too.
			if (db is not null)
				await db.DisposeAsync();
		}
	}

	private async Task LoadMaßnahmeplanungTnAsync(int tnvId, QlDataContext db, List<ParentDataViewModel> parents)
	{
		// Soft-deleted rows are excluded through TechDaten.Geloescht, as in the other parent
		// loaders.
		var maßnahmeplanungen = await db.MassnahmeplanungTn.AsNoTracking()
			.Where(x => x.TeilnahmeverlaufID == tnvId && !x.TechDaten.Geloescht)
			.ToArrayAsync();
		parents.AddRange(maßnahmeplanungen.Select(ParentDataViewModel.Create).ToArray());
	}

	private async Task LoadZielvereinbarungenAsync(int tnvId, QlDataContext db, List<ParentDataViewModel> parents)
	{
		var zielvereinbarungen = await db.Zielvereinbarungen.AsNoTracking()
			.Where(x => x.TeilnahmeverlaufID == tnvId && !x.TechDaten.Geloescht)
			.ToArrayAsync();

		var zielvereinbarungenIds = zielvereinbarungen.Select(x => x.ID).ToArray();
		// Contains on the id array is translated into an IN filter; with no agreements the array
		// is empty and no content rows match.
		var ziih = await db.ZielvereinbarungenInhalte.AsNoTracking()
			.Where(x => zielvereinbarungenIds.Contains(x.ZielvereinbarungID) && !x.TechDaten.Geloescht)
			.ToArrayAsync();

		// Only the first content row of an agreement is used as its details text; agreements
		// without content keep none.
		var temp = zielvereinbarungen.Select(x => ParentDataViewModel.Create(x, ziih.FirstOrDefault(y => y.ZielvereinbarungID == x.ID))).ToArray();

		parents.AddRange(temp);
	}

	private async Task LoadFeinzieleAsync(int tnvId, QlDataContext db, List<ParentDataViewModel> parents)
	{
		var feinziele = await db.Feinziele.AsNoTracking()
			.Where(x => x.TeilnahmeverlaufID == tnvId && !x.TechDaten.Geloescht)
			.ToArrayAsync();
		parents.AddRange(feinziele.Select(ParentDataViewModel.Create).ToArray());
	}

	public Task<EntryLinkDataViewModel[]> GetEntryLinkDataAsync(IZuordnungableItem item, bool ignoreCached = false)
	{
		return GetEntryLinkDataAsync(item.ItemType, item.TeilnahmeverlaufId, ignoreCached);
	}

	public async Task<EntryLinkDataViewModel[]> GetEntryLinkDataAsync(EntryType entryType, int tnvId, bool ignoreCached = false)
	{
		var cacheKey = GetEntryLinkCacheKey(entryType, tnvId);
		if (!ignoreCached)
		{
			var cachedEntryLinkData = GetFromCache<EntryLinkDataViewModel[]>(cacheKey);
			if (cachedEntryLinkData is not null)
				return cachedEntryLinkData;
		}

		var entryLinkData = (await LoadEntryLinkDataAsync(entryType, tnvId)).Select(x => new EntryLinkDataViewModel(x)).ToArray();

		AddToCache(cacheKey, entryLinkData);
		return entryLinkData;
	}

	/// <summary>
	/// Returns every link row of the Teilnahmeverlauf whose child has the given type, across all
	/// child ids.
	/// </summary>
	private async Task<EntryLinkData[]> LoadEntryLinkDataAsync(EntryType entryType, int tnvId)
	{
		await using var db = ConnectionManager.NewDataContext();
		return await db.EntryLinksData.AsNoTracking()
			.Where(x => x.ChildEntryType == entryType && x.TeilnahmeverlaufId == tnvId)
			.ToArrayAsync();
	}

	/// <summary>
	/// Not cached and not limited to a Teilnahmeverlauf: returns every link in which the item is
	/// the child.
	/// </summary>
	internal async Task<EntryLinkData[]> LoadEntryDataLinkByChildIdAsync(IZuordnungableItem item)
	{
		await using var db = ConnectionManager.NewDataContext();
		return await db.EntryLinksData.AsNoTracking()
			.Where(x => x.ChildEntryType == item.ItemType && x.ChildEntryId == item.Id)
			.ToArrayAsync();
	}

	/// <summary>
	/// Types and ids are filtered separately in the database, which can return cross pairs. For
	/// items (A,1) and (B,2), a row (A,2) also comes back, and the in-memory filter keeps only
	/// exact type-id pairs.
	/// </summary>
	internal async Task<EntryLinkData[]> LoadUsedParentEntryLinksDataAsync(IZuordnungableItem[] items)
	{
		await using var db = ConnectionManager.NewDataContext();
		var itemTypes = items.Select(y => y.ItemType).ToHashSet();
		var itemIds = items.Select(y => y.Id).ToHashSet();
		return (await db.EntryLinksData.AsNoTracking()
			.Where(x => itemTypes.Contains(x.ParentEntryType) && itemIds.Contains(x.ParentEntryId))
			.ToArrayAsync())
			.Where(x => items.Any(y => y.ItemType == x.ParentEntryType && y.Id == x.ParentEntryId))
			.ToArray();
	}

	/// <summary>
	/// Checks type and id independently: a row matches when its child type is among the items'
	/// types and its child id is among their ids.
	/// </summary>
	internal async Task<EntryLinkData[]> LoadUsedChildEntryLinksDataAsync(IZuordnungableItem[] items)
	{
		await using var db = ConnectionManager.NewDataContext();
		var itemTypes = items.Select(y => y.ItemType).ToHashSet();
		var itemIds = items.Select(y => y.Id).ToHashSet();
		return await db.EntryLinksData.AsNoTracking()
			.Where(x => itemTypes.Contains(x.ChildEntryType) && itemIds.Contains(x.ChildEntryId))
			.ToArrayAsync();
	}

	/// <summary>
	/// Loads the links of all child types for the Teilnahmeverlauf and caches them under their own
	/// key, separate from the per-type keys.
	/// </summary>
	public async Task<EntryLinkDataViewModel[]> GetAllEntryLinkDataAsync(int tnvId, bool ignoreCached = false)
	{
		var cacheKey = GetEntryLinkAllCacheKey(tnvId);
		if (!ignoreCached)
		{
			var cachedEntryLinkData = GetFromCache<EntryLinkDataViewModel[]>(cacheKey);
			if (cachedEntryLinkData is not null)
				return cachedEntryLinkData;
		}

		await using var db = ConnectionManager.NewDataContext();
		var entryLinkData = (await db.EntryLinksData.AsNoTracking()
			.Where(x => x.TeilnahmeverlaufId == tnvId)
			.ToArrayAsync()).Select(x => new EntryLinkDataViewModel(x)).ToArray();

		AddToCache(cacheKey, entryLinkData);
		return entryLinkData;
	}

	/// <summary>
	/// Returns true when there is nothing to save or the save succeeds. Returns false only when the
	/// user picks a button other than Retry after a failure. Each retry builds a new context and
	/// recomputes the difference.
	/// </summary>
	public async Task<bool> UpdateItemAsync(IZuordnungableItem item)
	{
		ClearZuordnungenCache(item);
		if (item.EditedParents is null)
			return true;
		if (item.Id == 0)
			throw new ArgumentException("Die Id darf nicht 0 sein!");

		Log.Info($"{GetType().Name}::{nameof(UpdateItemAsync)} - Id {item.Id} Parents {string.Join(",", item.EditedParents.Select(x => $"{x.Item1}|{x.Item2}"))}");

		var result = false;
		do
		{
			try
			{
				var db = ConnectionManager.NewDataContext();
				try
				{
					var existingLinks = await db.EntryLinks.Where(x => x.ChildEntryId == item.Id && x.ChildEntryType == (int)item.ItemType && !x.TechDaten.Geloescht)
							.ToArrayAsync();
					// EditedParents holds (id, type) pairs. With existing parent (5,ZV) and edited
					// parents {(7,ZV)}, (5,ZV) becomes obsolete and is soft-deleted, and (7,ZV) is
					// inserted.
					var obsoleteLinks = existingLinks
						.Where(x => !item.EditedParents.Any(y => x.ParentEntryType == (int)y.Item2 && x.ParentEntryId == y.Item1)).ToArray();

					var newLinks = item.EditedParents.Where(y => !existingLinks.Any(x => x.ParentEntryType == (int)y.Item2 && x.ParentEntryId == y.Item1)).ToArray();
                    // Returning here still disposes the context in the inner finally.
                    if (!obsoleteLinks.Any() && !newLinks.Any())
						return true;

					foreach (var obsoleteLink in obsoleteLinks)
						obsoleteLink.TechDaten.DeletedNow();
					foreach (var newLink in newLinks)
					{
						db.EntryLinks.Add(new EntryLinks()
						{
							ParentEntryType = (int)newLink.Item2,
							ParentEntryId = (int)newLink.Item1,
							ChildEntryId = (int)item.Id,
							ChildEntryType = (int)item.ItemType
						});
					}

					await db.SaveChangesAsync();
					// Not awaited: it reloads the per-type link list, bypassing the cache, and
					// rewrites the item's display fields. Its errors do not reach this method.
					_ = ApplyParentItemsAsync(new[] { item }, true);

					return true;
				}
				finally
				{
					if (db is not null)
						await db.DisposeAsync();
				}
			}
			catch (Exception ex)
			{
				Log.Info($"{GetType().Name}::UpdateItemAsync - Exception: {ex.Message}");
				// Only Retry sets result to true and repeats the loop; Abort or Ignore ends it,
				// and the method returns false.
				result = Msg.Show(
						"Ziel-Zuordnungen",
						"Fehler beim Speichern",
						"Leider trat ein Fehler beim Speichern auf.<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.",
						MsgButtons.AbortRetryIgnore, MsgIcons.Warning, MsgResult.Retry, ex) ==
					MsgResult.Retry;
			}
		} while (result);

		return false;
	}

	/// <summary>
	/// Drops the all-links entry. Parents entries are dropped for every mode except the item's own,
	/// and none at all when the mode is Tn. The per-type link entry is not touched here.
	/// </summary>
	private void ClearZuordnungenCache(IZuordnungableItem item)
	{
		ClearEntryLinkAllCache(item.TeilnahmeverlaufId);
		if (item.DokuMode != DokuModus.Tn)
			ClearParentsCache(item.DokuMode, item.TeilnahmeverlaufId);
	}

	/// <summary>
	/// The undeleted links that name the goal agreement as parent.
	/// </summary>
	public async Task<EntryLinks[]> ReadLinks(int zielvereinbarungId)
	{
		await using var db = ConnectionManager.NewDataContext();
		return await db.EntryLinks.AsNoTracking().Where(x => x.ParentEntryId == zielvereinbarungId && x.ParentEntryType == (int)EntryType.ZV && !x.TechDaten.Geloescht).ToArrayAsync();
	}

	/// <summary>
	/// Marks the given links of the goal agreement deleted.
	/// </summary>
	public async Task RemoveEntries(int zielvereinbarungId, IEnumerable<int> linkIds)
	{
		await using var db = ConnectionManager.NewDataContext();
		var ids = linkIds.ToArray();
		// Matching on the agreement id as well leaves alone ids that belong to another agreement;
		// no cache entry is cleared.
		foreach (var link in await db.EntryLinks.Where(x => ids.Contains(x.Id) && x.ParentEntryId == zielvereinbarungId).ToArrayAsync())
			link.TechDaten.DeletedNow();
		await db.SaveChangesAsync();
	}

	public async Task DeleteItemsAsync(IZuordnungableItem item)
	{
		if (item.Id == 0)
			throw new ArgumentException("Die Id darf nicht 0 sein!");
		Log.Info($"{GetType().Name}::{nameof(DeleteItemsAsync)} - Id {item.Id}");

		var db = ConnectionManager.NewDataContext();
		try
		{
			// && binds tighter than ||, so this matches links where the item is either the child
			// or the parent.
			var items = await db.EntryLinks
				.Where(x => x.ChildEntryId == item.Id && x.ChildEntryType == (int)item.ItemType || x.ParentEntryId == item.Id && x.ParentEntryType == (int)item.ItemType)
				.Where(x => !x.TechDaten.Geloescht).ToArrayAsync();
			Log.Info($"{GetType().Name}::{nameof(DeleteItemsAsync)} - EntryLink-Ids {string.Join(",", items.Select(x => x.Id))}");
			foreach (var entryLink in items)
				entryLink.TechDaten.DeletedNow();
			await db.SaveChangesAsync();

			ClearZuordnungenCache(item);
			// For links where the item is the parent, the child type is the other entry's type, so
			// those per-type lists are dropped too.
			foreach (var entryType in items.Select(x => x.ChildEntryType).Distinct())
				Cache.Remove(GetEntryLinkCacheKey((EntryType)entryType, item.TeilnahmeverlaufId));
		}
		finally
		{
			if (db is not null)
				await db.DisposeAsync();
		}
	}

	/// <summary>
	/// Items are handled one after another. Each reads its Teilnahmeverlauf's per-type list, mostly
	/// from cache, and keeps only its own rows.
	/// </summary>
	public async Task ApplyParentItemsAsync(IZuordnungableItem[] items, bool ignoreCached = false)
	{
		foreach (var item in items)
		{
			var all = await GetEntryLinkDataAsync(item, ignoreCached);
			item.DisplayItems = all.Where(x => x.ChildEntryId == item.Id).ToArray();
			var strings = item.DisplayItems.Select(x => x.DisplayText).ToArray();
			item.ParentItemsDisplayText = string.Join(Environment.NewLine, strings);
		}
	}

	public static string GetDisplayText(string bezeichnung, string details)
	{
		// Null or empty details give the bezeichnung alone. Otherwise newlines become spaces, so
		// ("Ziel", "a" + NewLine + "b") gives "Ziel - a b".
		return string.IsNullOrEmpty(details) == false ? bezeichnung + " - " + details.Replace(Environment.NewLine, " ") : bezeichnung;
	}

	#region Cache

	private static void InitializeCache()
	{
		// MemoryCache.Default is one cache for the whole process, so these keys share it with any
		// other code that uses it.
		Cache = MemoryCache.Default;
		CachePolicy = new CacheItemPolicy
		{
			Priority = CacheItemPriority.Default,
			SlidingExpiration = TimeSpan.FromSeconds(CacheTimeSec)
		};
	}

	private string GetEntryLinkCacheKey(EntryType entryType, int tnvId)
	{
		return $"EntryLinkData_{entryType}_{tnvId}";
	}

	private string GetEntryLinkAllCacheKey(int tnvId)
	{
		return $"EntryLinkData_All_{tnvId}";
	}

	private string GetParentsCacheKey(DokuModus dokuMode, int tnvId)
	{
		return $"Parents_{dokuMode}_{tnvId}";
	}

	internal void ClearEntryLinkAllCache(int tnvId)
	{
		var cacheKey = GetEntryLinkAllCacheKey(tnvId);
		if (Cache.Contains(cacheKey))
			Cache.Remove(cacheKey);
	}

	/// <summary>
	/// Removes the parents entry of every DokuModus value except exceptDokuMode for this
	/// Teilnahmeverlauf.
	/// </summary>
	internal void ClearParentsCache(DokuModus exceptDokuMode, int tnvId)
	{
		foreach (var dokuMode in Enum.GetValues(typeof(DokuModus)).OfType<DokuModus>())
		{
			if (dokuMode == exceptDokuMode) continue;

			var cacheKey = GetParentsCacheKey(dokuMode, tnvId);
			if (Cache.Contains(cacheKey))
				Cache.Remove(cacheKey);
		}
	}

	private T GetFromCache<T>(string cacheKey) where T : class
	{
		// An entry that expires between Contains and Get, or holds another type, yields null and
		// is treated as a miss.
		return Cache.Contains(cacheKey) ? Cache.Get(cacheKey) as T : null;
	}

	private void AddToCache<T>(string cacheKey, T data) where T : class
	{
		// Null results are not stored, but empty arrays are, so an empty result is also served
		// from cache until it expires.
		if (data is not null)
			Cache.Set(cacheKey, data, CachePolicy);
	}

	#endregion
}
