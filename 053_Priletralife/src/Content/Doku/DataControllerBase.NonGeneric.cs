/*
 * Shared non-generic base for documentation data controllers. It provides a process-wide memory
 * cache with keys scoped to the current client, OK and Cancel dialog command definitions, and the
 * currently active participation record. The static constructor points the cache at
 * MemoryCache.Default before any instance exists. Building a controller stores the dialog service
 * factory and activates the given record, which derives the order type and marks data as not
 * loaded. EnsureDataInitializationAsync then runs the overridable InitializeDataAsync once per
 * activation. The two generic classes at the end narrow a generic controller base to EintraegeBase
 * and EntryBase entities.
 */
using System.Runtime.Caching;
using DevExpress.Mvvm;
using Priletra.life.data.EntityClasses;
using Priletra.life.Identity;
using Priletra.life.Managers;
using Priletra.life.Resources;
using Ql.Source;
using Ql.Source.Trace;
using Raldero.Types.Enums;
using Priletra.life.Content.ViewModels.DataItems;
using Priletra.life.Content.Doku.Interfaces;

namespace Priletra.life.Content.Doku;

public abstract class DataControllerBase : IDataControllerBase {
	/// <summary>
	/// 15 * 60 = 900 seconds, used as the sliding expiration, so an entry expires after 15 minutes
	/// without access.
	/// </summary>
	private const int CacheTimeSec = 15 * 60;

	/// <summary>
	/// Static, so all controller instances share the same cache and policy.
	/// </summary>
	private static MemoryCache? Cache;
	private static CacheItemPolicy? CachePolicy;

	protected abstract string EntitySingularName { get; }
	protected abstract string EntityPluralName { get; }
	protected abstract string EditViewTypeName { get; }
	protected abstract string ViewPermissionId { get; }
	protected abstract string EditPermissionId { get; }
	protected abstract string DeletePermissionId { get; }

	private static void InitializeCache() {
		Cache = MemoryCache.Default;
		CachePolicy = new CacheItemPolicy() {
			Priority = CacheItemPriority.Default,
			SlidingExpiration = new(0, 0, CacheTimeSec)
		};
	}

	public static void ClearCache() {
		// Trim(100) removes 100 percent of entries. Because the cache is MemoryCache.Default, this
		// clears the whole process-wide default cache, not only the entries added here.
		Cache?.Trim(100);
	}

	/// <summary>
	/// The client id is part of the key, so different clients never read each other's cached
	/// entries.
	/// </summary>
	protected string GetMarkierungenCacheKey(string entityTypeName) {
		return $"Markierungen_{entityTypeName}_{IdentityManager.ClientId}";
	}

	protected string GetZuständigkeitenCacheKey() {
		return $"Zuständigkeiten_{IdentityManager.ClientId}";
	}

	protected T? GetFromCache<T>(string cacheKey) where T : class {
		// When Cache is null, the condition is null, becomes false, and falls through to Get,
		// which also yields null. A missing key, or a stored object of a different type than T,
		// also returns null.
		if(!Cache?.Contains(cacheKey) ?? false) {
			return null;
		}
		return Cache?.Get(cacheKey) as T;
	}

	protected void AddToCache<T>(string cacheKey, T? data) where T : class {
		// Null is skipped because MemoryCache.Set rejects a null value with an exception.
		if(data is null) {
			return;
		}
		// Set overwrites any entry with the same key. The shared policy's sliding window restarts
		// on each access.
		Cache?.Set(cacheKey, data, CachePolicy);
	}

	static DataControllerBase() {
		InitializeCache();
	}

	protected readonly UICommand OkDialogCommand = new UICommand() { Id = MessageResult.OK, Caption = Strings.ButtonTextSaveAndClose, IsCancel = false, IsDefault = true };
	protected readonly UICommand CancelDialogCommand = new UICommand() { Id = MessageResult.Cancel, Caption = Strings.ButtonTextCancelAndDiscard, IsCancel = true, IsDefault = false };

	/// <summary>
	/// A null record leaves Tn null, so PersonId reads 0 until a record is activated.
	/// </summary>
	public DataControllerBase(Teilnahmeverlauf tn, Func<IDialogService> getDialogAction) {
		GetDialogAction = getDialogAction;
		ActivateTn(tn);
	}

	internal bool IsDataInitialized { get; private set; } = false;
	internal Teilnahmeverlauf? Tn { get; private set; }
	internal int PersonId => Tn?.TeilnehmerID ?? 0;
	internal Auftragstyp? Auftragstyp { get; private set; }

	protected virtual string? CopyToTnPermissionId => null;
	protected Func<IDialogService> GetDialogAction { get; }

	public Teilnahmeverlauf? GetTn() => Tn;

	public void ActivateTn(Teilnahmeverlauf? tn) {
		if(tn is null) {
			return;
		}

		// Re-activating the same record ID keeps the already loaded data. Any other ID resets the
		// record and forces a reload.
		if(Tn is not null && Tn.ID == tn.ID) {
			return;
		}

		Tn = tn;
		Initialize();
		// The flag is cleared after the order type is derived, so the next
		// EnsureDataInitializationAsync loads data for the new record.
		IsDataInitialized = false;
	}

	private void Initialize() {
		// The order type is only set when the record has an order. Otherwise the previous value
		// stays.
		if(Tn?.Auftrag is not null) {
			Auftragstyp = AufträgeManager.GetOrderTypeEnum(Tn.Auftrag.Typ.Kuerzel);
		}
	}

	internal virtual Task InitializeDataAsync() => Task.CompletedTask;

	/// <summary>
	/// The flag is set only after the load completes. If InitializeDataAsync throws, the flag stays
	/// false and the next call retries the load.
	/// </summary>
	protected async Task EnsureDataInitializationAsync() {
		if(IsDataInitialized) {
			return;
		}
		await InitializeDataAsync();
		IsDataInitialized = true;
	}
}

/// <summary>
/// Adds no members; it restricts the entity and view model types to the EintraegeBase family.
/// </summary>
public abstract class EintraegeBaseDataControllerBase<TEntityType, TItemViewModelType, TItemEditViewModelType>
		: DataControllerBase<TEntityType, TItemViewModelType, TItemEditViewModelType>
		where TEntityType : EintraegeBase
		where TItemViewModelType : EintraegeBaseDataItemViewModel<TEntityType>, IDokuEintraegeBaseDataItem
		where TItemEditViewModelType : EintraegeBaseEditViewModel<TItemViewModelType, TEntityType> {

	protected EintraegeBaseDataControllerBase(Teilnahmeverlauf tn, Func<IDialogService> getDialogAction)
		: base(tn, getDialogAction) {

	}
}

/// <summary>
/// Same as above, but for the EntryBase family of entities and view models.
/// </summary>
public abstract class EntryBaseDataControllerBase<TEntityType, TItemViewModelType, TItemEditViewModelType>
		: DataControllerBase<TEntityType, TItemViewModelType, TItemEditViewModelType>
		where TEntityType : EntryBase
		where TItemViewModelType : EntryBaseDataItemViewModel<TEntityType>, IDokuEntryBaseDataItem
		where TItemEditViewModelType : EntryBaseEditViewModel<TItemViewModelType, TEntityType> {

	protected EntryBaseDataControllerBase(Teilnahmeverlauf tn, Func<IDialogService> getDialogAction)
		: base(tn, getDialogAction) {

	}
}
