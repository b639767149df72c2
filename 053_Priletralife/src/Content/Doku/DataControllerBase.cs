/*
 * Provides the shared logic behind the data list pages: loading items, add, edit and delete
 * through dialogs, copying items to other participation records, and keeping linked "Leistungen"
 * records and target links ("Zielzuordnungen") in step with the main entity. Subclasses supply
 * entity access (GetSingleAsync, AddObject), view-model creation and the edit view model. Every
 * write path first checks permissions through PermissionManager, then goes through
 * EditByDialogAsync or DeleteItemsAsync into UpdateItemAsync, which saves inside a transaction
 * with a user-driven retry loop. Linked Leistungen and target links are handled only for items
 * that implement the matching interfaces, and the Leistungen paths also need the controller itself
 * to implement ISupportsLoadLeistungen. Category data is loaded once through
 * InitializeMarkierungenAsync and kept in a cache shared by all controllers for the same entity
 * type.
 */
using DevExpress.Mvvm;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.Extensions.DependencyInjection;
using Priletra.life.Content.Doku.Interfaces;
using Priletra.life.Content.Doku.Zielzuordnung.Controllers;
using Priletra.life.Content.Doku.Zielzuordnung.Models;
using Priletra.life.Content.Doku.Zielzuordnung.ViewModels;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.TypedViewClasses;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Managers;
using Priletra.life.Managers.Permissions;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Extensions;
using Raldero.Infrastructure.Messages;
using Raldero.Types.Enums;
using Priletra.common;

namespace Priletra.life.Content.Doku;

/// <summary>
/// Generic base for one kind of entry: TEntityType is the stored entity, TItemViewModelType wraps
/// one entity for the list, and TItemEditViewModelType is what the edit dialog binds to.
/// </summary>
public abstract class DataControllerBase<TEntityType, TItemViewModelType, TItemEditViewModelType>
	: DataControllerBase, IDataControllerBase<TItemViewModelType>
	where TEntityType : CommonEntityBase
	where TItemViewModelType : SingleDbDataItemViewModel<TEntityType>, IDokuDataItem
	where TItemEditViewModelType : DokuEditViewModelBase<TItemViewModelType>
{
	/// <summary>
	/// Created lazily by GetAdapter and then reused, so every item loaded or edited by this
	/// controller points at the same adapter instance.
	/// </summary>
	private IDataControllerBase<IDokuDataItem> Adapter;
	/// <summary>
	/// Called by InitializeMarkierungenAsync only when the cache has no entry for this entity type,
	/// or when a reload is forced.
	/// </summary>
	internal abstract Task<EntryCategories[]> GetMarkierungenAsync(QlDataContext db);
	/// <summary>
	/// Used by StartEdit and by UpdateItemAsync to load an existing entity into the given context,
	/// so the change is tracked there.
	/// </summary>
	internal abstract Task<TEntityType> GetSingleAsync(QlDataContext db, long id);
	protected abstract Task<TItemViewModelType[]> LoadDataCoreAsync(LoadEventMessage parameter);
	internal EntryCategories[] Markierungen { get; private set; }
	internal CategoryDisplayViewModel[] AvailableTags { get; set; }
	/// <summary>
	/// Registers a new entity with the context. UpdateItemAsync uses it for items whose Id is 0,
	/// and CopyToTnAsync uses it for every copy.
	/// </summary>
	internal abstract void AddObject(QlDataContext db, TEntityType item);
	internal abstract Task<TItemViewModelType> CreateNewItemAsync(TItemViewModelType template, object parameter = null);
	internal abstract TItemViewModelType CreateItem(TEntityType item);
	/// <summary>
	/// CopyToTnAsync passes true as the parameter for each copy it makes.
	/// </summary>
	internal abstract Task<TItemViewModelType> DuplicateItemAsync(TItemViewModelType template, object parameter);
	internal abstract Task<TItemEditViewModelType> CreateEditItem(TItemViewModelType item);
	/// <summary>
	/// Opens its own context, runs the removal on a thread-pool thread and saves. DeleteItemsAsync
	/// calls it only after the item's own deletion has been saved.
	/// </summary>
	async Task DeleteAnwesenheitenAsync(ISupportsAwSync item)
	{
		await using var db = ConnectionManager.NewDataContext(nameof(DeleteAnwesenheitenAsync));
		await Task.Run(() => Priletra.life.Aw.Anwesenheiten.RemoveAnwesenheit(db, item));
		await db.SaveChangesAsync();
	}


	protected DataControllerBase(Teilnahmeverlauf tn, Func<IDialogService> getDialogAction) : base(tn, getDialogAction)
	{
	}

	#region Init

	/// <summary>
	/// Called through EnsureDataInitializationAsync before loading or editing, so Markierungen and
	/// AvailableTags are filled before any dialog needs them.
	/// </summary>
	internal override async Task InitializeDataAsync()
	{
		await using var db = ConnectionManager.NewDataContext(nameof(InitializeDataAsync));

		await InitializeMarkierungenAsync(db);
	}
	/// <summary>
	/// The cache key depends only on the entity type name, so all controllers for the same entity
	/// share one cached array. Passing ignoreCached = true always queries the database and
	/// overwrites the cached entry.
	/// </summary>
	internal async Task InitializeMarkierungenAsync(QlDataContext db, bool ignoreCached = false)
	{
		var cacheKey = GetMarkierungenCacheKey(typeof(TEntityType).Name);
		if (!ignoreCached)
		{
			var cached = this.GetFromCache<EntryCategories[]>(cacheKey);

			if (cached != null)
			{
				// Markierungen and AvailableTags are always built from the same array, so the tag
				// view models line up with the categories.
				Markierungen = cached;
				AvailableTags = cached.Select(x => new CategoryDisplayViewModel(x)).ToArray();
				return;
			}
		}

		Markierungen = await GetMarkierungenAsync(db);
		AvailableTags = Markierungen.Select(x => new CategoryDisplayViewModel(x)).ToArray();
		this.AddToCache(cacheKey, Markierungen);
	}
	#endregion
	/// <summary>
	/// Makes sure initialization has run, loads the items through the subclass, attaches the shared
	/// adapter, then starts the post-load work.
	/// </summary>
	public virtual async Task<TItemViewModelType[]> LoadDataAsync(LoadEventMessage parameter)
	{
		Log.Info($"{GetType().Name}::{nameof(LoadDataAsync)} START");

		await EnsureDataInitializationAsync();
		var result = await LoadDataCoreAsync(parameter);

		foreach (var item in result)
		{
			item.Controller = GetAdapter();
		}
		// This call is not awaited, so LoadDataAsync returns before the target-link texts and
		// linked Leistungen are filled in, and those values appear on the items later.
		ApplyPostLoadDataAsync(result);

		Log.Info($"{GetType().Name}::{nameof(LoadDataAsync)} END");

		return result;
	}
	/// <summary>
	/// Wraps both post-load steps in one catch, so a failure is only logged. If the link texts
	/// fail, the Leistungen step is skipped for that load.
	/// </summary>
	async Task ApplyPostLoadDataAsync(TItemViewModelType[] dataItems)
	{
		try
		{
			if (dataItems.OfType<IZuordnungableItem>().Any())
			{
				await ApplyZuordnungenDisplayTextsAsync(dataItems);
			}

			await EnsureLinkedLeistungenAsync(dataItems);
		}
		catch (Exception ex)
		{
			Log.Info($"{GetType().Name}::{nameof(ApplyPostLoadDataAsync)} - Exception: {ex.Message}");
		}
	}

	/// <summary>
	/// Returns null if either permission check fails. Otherwise the result comes from
	/// EditByDialogAsync, which returns the item only when a new item was saved.
	/// </summary>
	public async Task<TItemViewModelType> StartAddAsync(TItemViewModelType template = null, object parameter = null)
	{
		var res = PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, ViewPermissionId);
		if (!res) return default;

		var res2 = PermissionManager.ProtectCommand(ViewPermissionId, EditPermissionId);
		if (!res2) return default;

		var newItem = await CreateNewItemAsync(template, parameter);
		// When the template supports target links, the new item takes over the template's parents
		// as a preselection. ApplyPreselectedParentsAsync then copies them into EditedParents, so
		// the first save writes the links.
		if (newItem is IZuordnungableItem zItem)
		{
			if (template is IZuordnungableItem templateZItem)
			{
				await SetPreselectedParentsAsync(zItem, templateZItem);
			}
			await ApplyPreselectedParentsAsync(zItem);
		}

		return await EditByDialogAsync(newItem);
	}
	/// <summary>
	/// This method is async void, so callers cannot await it or learn the dialog result.
	/// </summary>
	public async void StartEditAsync(TItemViewModelType item, object parameter = null)
	{
		var res = PermissionManager.ProtectCommand(ViewPermissionId, EditPermissionId);
		if (!res) return;

		await EditByDialogAsync(item);
	}
	/// <summary>
	/// Loads the entity by id in a fresh context and wraps it with CreateItem. The callback runs
	/// once the dialog closes, whether the user saved or cancelled.
	/// </summary>
	internal async void StartEdit(long id, Action<TItemViewModelType> editEndedCallback = null)
	{
		var res = PermissionManager.ProtectCommand(ViewPermissionId, EditPermissionId);
		if (!res) return;

		await EnsureDataInitializationAsync();

		await using var db = ConnectionManager.NewDataContext(nameof(StartEdit));
		var dbItem = await GetSingleAsync(db, id);

		var viewModel = CreateItem(dbItem);

		await EditByDialogAsync(viewModel);
		editEndedCallback?.Invoke(viewModel);
	}
	/// <summary>
	/// Shows the edit dialog until the user cancels or a save succeeds. It returns the item only
	/// after a successful add, and null in every other case, including a successful edit.
	/// </summary>
	protected async Task<TItemViewModelType> EditByDialogAsync(TItemViewModelType item)
	{
		Log.Info($"{GetType().Name}::{nameof(EditByDialogAsync)} START - Id {item.Id}");

		await EnsureDataInitializationAsync();

		// Items that did not come from LoadDataAsync, such as new or duplicated items, get the
		// shared adapter here.
		item.Controller ??= GetAdapter();

		// An Id of 0 marks an item that has never been saved. The same test decides add versus
		// update in UpdateItemAsync.
		var isAdding = item.Id == 0;

		var dialogTitle = $"{EntitySingularName} {(isAdding ? "hinzufügen" : "bearbeiten")}";
		var dialog = GetDialogAction();

		// Each break inside the switch leaves only the switch, not this loop, so a failed
		// permission check, save or sync shows the dialog again with a new edit view model.
		while (true)
		{
			// A new edit view model is built on every pass, so a reopened dialog shows the item's
			// current state.
			var editItem = await CreateEditItem(item);

			// Besides OK and Cancel, the item can add its own dialog commands. Any result other
			// than OK or Cancel falls to default and ends the dialog with null.
			switch ((MessageResult)dialog.ShowDialog([OkDialogCommand, CancelDialogCommand, .. item.GetDialogCommands()], dialogTitle, EditViewTypeName, editItem).Id)
			{
				case MessageResult.OK:
					{
						Log.Info($"{GetType().Name}::{nameof(EditByDialogAsync)} ACCEPTED - Id {item.Id}");

						// Write access is checked again at save time. A denial reopens the dialog
						// and does not discard the user's input.
						var res = PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, ViewPermissionId);
						if (!res) break;

						if (!await UpdateItemAsync(editItem))
						{
							break;
						}

						// The parents cache is cleared right after the save, before the attendance
						// sync and the success hook run.
						if (item is IZuordnungableItem zItem)
						{
							UpdateZuordnungParentsCache(zItem);
						}

						// For items that sync attendance, a failed sync reopens the dialog even
						// though the item itself is already saved.
						if (editItem is ISupportsEditAwSync awsItem && !await awsItem.SynchronizeAnwesenheitenAsync())
						{
							break;
						}

						// UpdateItemSuccessful is a hook for subclasses. Returning false reopens
						// the dialog even though the data is already committed.
						if (await UpdateItemSuccessful(isAdding, editItem))
						{
							if (isAdding) return item;
							goto default;
						}

						break;
					}
				case MessageResult.Cancel:
					{
						Log.Info($"{GetType().Name}::{nameof(EditByDialogAsync)} CANCELED - Id {item.Id}");

						// Only existing items are reset. A cancelled new item was never saved, so
						// nothing needs undoing.
						if (!isAdding)
						{
							item.RestoreOriginalValues();
							// The display texts are refreshed without awaiting, because restoring
							// the values can change the parents they are built from.
							if (item is IZuordnungableItem)
								ApplyZuordnungenDisplayTextsAsync([item]);
						}
						goto default;
					}
				default:
					{
						Log.Info($"{GetType().Name}::{nameof(EditByDialogAsync)} END - Id {item.Id}");
						return default;
					}
			}
		}
	}

	/// <summary>
	/// This is an async iterator, so the permission checks and dialogs run only when the caller
	/// starts enumerating. Callers get each item as soon as its deletion is saved.
	/// </summary>
	public async IAsyncEnumerable<TItemViewModelType> StartDeleteAsync(TItemViewModelType[] items, object parameter = null)
	{
		var res = PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, ViewPermissionId);
		if (!res) yield break;

		var res2 = PermissionManager.ProtectCommand(ViewPermissionId, DeletePermissionId);
		if (!res2) yield break;

		await foreach (var deletedItem in DeleteByDialogAsync(items))
		{
			yield return deletedItem;
		}
	}
	/// <summary>
	/// Order of checks: first the subclass and target-link checks in RequestDeletionAsync, then one
	/// yes/no confirmation for the whole batch. The text switches between singular and plural based
	/// on the number of items.
	/// </summary>
	async IAsyncEnumerable<TItemViewModelType> DeleteByDialogAsync(TItemViewModelType[] itemsToDelete)
	{
		if (!await RequestDeletionAsync(itemsToDelete)) yield break;

		var itemName = itemsToDelete.Length == 1 ? $"{EntitySingularName} löschen" : $"{EntityPluralName} löschen";
		var messageText = $"Möchten Sie {(itemsToDelete.Length == 1 ? "den ausgewählten Eintrag" : $"die ausgewählten {itemsToDelete.Length} Einträge")} wirklich löschen?";
		if (Msg.Show(EntityPluralName, itemName, messageText, buttons: MsgButtons.YesNo, icon: MsgIcons.Delete, defaultButton: MsgResult.None) != MsgResult.Yes) yield break;

		await foreach (var deletedItem in DeleteItemsAsync(itemsToDelete))
		{
			yield return deletedItem;
		}
	}
	/// <summary>
	/// Only items that support target links and have a DokuMode other than None can be used as
	/// parents, so only those are checked. Subclasses can override this to add their own
	/// conditions.
	/// </summary>
	protected virtual async Task<bool> RequestDeletionAsync(TItemViewModelType[] itemsToDelete)
	{
		var itemsWithAttachedZuordnungen = itemsToDelete
			.OfType<IZuordnungableItem>()
			.Where(x => x.DokuMode != DokuModus.None).ToArray();

		if (itemsWithAttachedZuordnungen.Any())
		{
			if (!await RequestZuordnungenDeletionAsync(itemsWithAttachedZuordnungen))
				return false;
		}
		return true;
	}

	/// <summary>
	/// If the linked Leistungen may not be deleted, no item is deleted. Otherwise each item is
	/// handled on its own, so a failed save skips only that item and leaves out its cleanup.
	/// </summary>
	internal async IAsyncEnumerable<TItemViewModelType> DeleteItemsAsync(TItemViewModelType[] itemsToDelete)
	{
		if (!await CanDeleteLinkedLeistungen(itemsToDelete)) yield break;

		foreach (var viewModel in itemsToDelete)
		{
			// Deletion is a soft delete: the record is marked as deleted and then saved like any
			// other update.
			viewModel.TechDaten.DeletedNow();
			viewModel.HasChanges = true;

			// editItem is null here, so UpdateItemAsync saves only the item and skips linked
			// Leistung data from the edit view model.
			if (!await UpdateItemAsync(null, viewModel)) continue;

			Log.Info($"{GetType().Name}::{nameof(DeleteItemsAsync)} - {EntitySingularName} gelöscht: Id {viewModel.Id}");

			// Target links, attendance and the linked Leistung are removed after the item's save,
			// each through its own controller or context, not in the item's transaction.
			if (viewModel is IZuordnungableItem zItem) await DeleteZuordnungenAsync(zItem);

			if (viewModel is ISupportsAwSync awsItem) await DeleteAnwesenheitenAsync(awsItem);

			if (viewModel is ISupportsLinkedLeistung lItem) await DeleteLinkedLeistungAsync(lItem);

			yield return viewModel;
		}
	}
	/// <summary>
	/// Saves one item, taken from itemOverride if given, otherwise from editItem.Data. Returns true
	/// once committed. On an exception it rolls back, restores the item and asks the user. Choosing
	/// Details in that dialog sets retry and runs the whole save again with a new context.
	/// </summary>
	internal async Task<bool> UpdateItemAsync(TItemEditViewModelType editItem, TItemViewModelType itemOverride = null)
	{
		var item = itemOverride ?? editItem.Data;

		Log.Info($"{GetType().Name}::{nameof(UpdateItemAsync)} - Id {item.Id}");

		var retry = false;
		do
		{
			IExecutionStrategy executionStrategy;
			bool successful;
			await using var db = ConnectionManager.NewDataContext(nameof(UpdateItemAsync));
			{
				// The EF Core execution strategy runs the delegate, so the explicit transaction
				// inside is allowed on connections that use retrying strategies.
				executionStrategy = db.Database.CreateExecutionStrategy();
				successful = false;
				await executionStrategy.ExecuteAsync(async () =>
				{
					await using var transaction = await db.Database.BeginTransactionAsync();
					// A rollback gives the item back its Id, entity and change state, and clears the
					// keys that the save gave to the entries it added, so the next save stores them again.
					var id = item.Id;
					// Together with id and hasChanges, this snapshot is taken before WriteValues
					// and ReadValues change the item, so UndoSave can restore it.
					var originalItem = item.OriginalItem;
					var hasChanges = item.HasChanges;
					EntityEntry[] added = [];
					void UndoSave()
					{
						// Only primary-key properties generated on add are reset, to their CLR
						// sentinel, so a retried save treats those entities as new again.
						foreach (var entry in added)
							foreach (var key in entry.Metadata.FindPrimaryKey()!.Properties.Where(x => x.ValueGenerated == ValueGenerated.OnAdd))
								key.PropertyInfo?.SetValue(entry.Entity, key.Sentinel);
						item.Id = id;
						item.OriginalItem = originalItem;
						item.HasChanges = hasChanges;
					}
					try
					{
						var isAdding = item.Id == 0;

						TEntityType dbItem;
						if (isAdding)
						{
							// For a new item, the view model's OriginalItem becomes the tracked
							// entity. After the save, that same object carries the generated key.
							dbItem = item.OriginalItem;
							AddObject(db, dbItem);
						}
						else
						{
							dbItem = await GetSingleAsync(db, item.Id);
						}
						// Copies the view-model values onto the entity in both cases, so the
						// change tracker sees the edits before the save.
						item.WriteValues(dbItem);

						// A database round trip happens only if the item changed, the linked
						// Leistung data changed, or target-link parents were edited. Otherwise the
						// empty transaction is committed and the call still counts as successful.
						if (item.HasChanges ||
							(editItem as ISupportsEditLinkedLeistung)?.LinkedLeistungData?.Data?.HasChanges == true ||
							(item as IZuordnungableItem)?.EditedParents != null)
						{
							// The added entries are captured before SaveChanges, because after the
							// save their state is Unchanged and they could no longer be found this
							// way.
							added = db.ChangeTracker.Entries().Where(x => x.State == EntityState.Added).ToArray();
							await db.SaveChangesAsync();
							Log.Info($"{EntitySingularName} {(isAdding ? "hinzugefügt" : "aktualisiert")}: Id {item.Id}");

							// Reading back after the save gives the item its generated Id, which
							// the target-link update and the linked Leistung's source id depend
							// on.
							item.ReadValues(dbItem);

							item.OriginalItem = dbItem;
							item.ResetChangeTracker();

							if (item is IZuordnungableItem zItem) await UpdateZuordnungenAsync(zItem);

							if (editItem is ISupportsEditLinkedLeistung lItem)
							{
								// Uses the same context, so the Leistung is saved in the item's
								// transaction. If the user declines to retry, the whole save is
								// rolled back and the item restored.
								if (!await UpdateLinkedLeistungAsync(db, lItem, item.Id))
								{
									await transaction.RollbackAsync();
									UndoSave();
									return;
								}
							}

							// SaveChangesSuccessful runs before the commit. An exception there
							// rolls back everything this call saved and leads to the error dialog.
							await SaveChangesSuccessful(isAdding, item);
						}

						await transaction.CommitAsync();
						successful = true;
					}
					catch (Exception ex)
					{
						await transaction.RollbackAsync();
						UndoSave();
						Log.Info($"{GetType().Name}::{nameof(UpdateItemAsync)} - Exception: {ex.Message}");
						// Only the Details button counts as a retry request. Plain OK ends the
						// loop and the method returns false.
						retry = Msg.Show(EntityPluralName, "Fehler beim Speichern", "Leider trat ein Fehler beim Speichern auf.<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.", MsgButtons.OkDetails, MsgIcons.Error, MsgResult.Details, ex) == MsgResult.Details;
					}
				});
				if (successful) return true;
			}
		} while (retry);
		return false;
	}
	/// <summary>
	/// Hook that runs after a successful save in the edit dialog. Returning false keeps the dialog
	/// open.
	/// </summary>
	protected virtual Task<bool> UpdateItemSuccessful(bool isAdding, TItemEditViewModelType editItem)
		=> Task.FromResult(true);

	/// <summary>
	/// Hook that runs inside the save transaction, after the entity was saved and before the
	/// commit.
	/// </summary>
	protected virtual Task SaveChangesSuccessful(bool isAdding, TItemViewModelType item)
		=> Task.CompletedTask;

	/// <summary>
	/// Throws right away if the subclass did not set CopyToTnPermissionId. Whether linked
	/// Leistungen are copied is asked once, before the participant selection, and applies to all
	/// targets.
	/// </summary>
	internal async void StartCopyToTnAsync(TItemViewModelType[] items, Action completedAction)
	{
		if(CopyToTnPermissionId == null)
		{
			throw new ArgumentException("Die CopyToTnPermissionId wurde nicht überschrieben. Diese muss im Controller überschrieben werden.");
		}

		var res = PermissionManager.ProtectCommand(ViewPermissionId, CopyToTnPermissionId);
		if (!res) return;

		var copyLinkedLeistungen = await CheckLinkedLeistungenForCopyAsync(items);

		Dialog.ShowSelectDialog<IEnumerable<TeilnehmerPage.TeilnehmerAnschrift>>(typeof(TeilnehmerPage),
			"Tn auswählen (Liste gem. Personenfilter)",
			async x =>
			{
				await CopyToTnAsync(items, x.ToArray(), copyLinkedLeistungen);
				completedAction?.Invoke();
			},
			new object[] { 0, new[] { Tn.ID }, new Teilnahmestatus[1] });
	}
	/// <summary>
	/// Makes one copy of every source item for every selected participant: 2 items and 3
	/// participants give 6 new items. All copies are saved in one transaction.
	/// </summary>
	protected async Task CopyToTnAsync(TItemViewModelType[] itemsToCopy, TeilnehmerPage.TeilnehmerAnschrift[] targetTn, bool copyLinkedLeistungen)
	{
		await using var db = ConnectionManager.NewDataContext(nameof(CopyToTnAsync));

		// TvID.Value throws if a selected participant has no participation id.
		var targetTnvIds = targetTn.Select(x => x.TvID.Value).ToArray();
		Log.Info($"{GetType().Name}::{nameof(CopyToTnAsync)} TnvIds: {string.Join(", ", targetTnvIds)}");

		// Keyed by (target participation id, source item Id). It stays empty when no item supports
		// target links.
		var zielZuordnungTargets = new Dictionary<(int, long), ParentDataViewModel[]>();
		if (itemsToCopy.OfType<IZuordnungableItem>().Any())
		{
			zielZuordnungTargets = await GetZielzuordnungCopyTargetsAsync(
				itemsToCopy.OfType<IZuordnungableItem>().ToArray(), targetTnvIds);
		}

		// Returns null unless Leistungen are copied and some items support them. The lookup
		// further down runs only in exactly that case.
		var linkedLeistungen = await GetLinkedLeistungenAsync(itemsToCopy, copyLinkedLeistungen, db);

		var linkedLeistungenTargets = new List<(ISupportsLinkedLeistung, Leistungen, TItemViewModelType)>();

		var newItems = new List<TItemViewModelType>();
		foreach (var tn in targetTn)
		{
			var targetTnvId = tn.TvID.Value;
			foreach (var item in itemsToCopy)
			{
				// Reads the source item's linked Leistung by source type and id. SingleOrDefault
				// throws if more than one undeleted Leistung matches.
				var newItem = await DuplicateItemAsync(item, true);

				if (newItem is ISupportsTeilnahmeverlaufId sTNV)
				{
					sTNV.TeilnahmeverlaufId = targetTnvId;
				}

				// Every copy is accepted as its starting state before being added, so change
				// tracking begins from the copied values.
				newItem.AcceptValues();

				if (copyLinkedLeistungen)
				{
					if (item is ISupportsLinkedLeistung lItem)
					{
						var sourceLeistung = linkedLeistungen.SingleOrDefault(x =>
							x.Quelle == (int)lItem.Leistungsquelle && x.QuelleID == (long)lItem.Id);
						if (sourceLeistung != null)
						{
							linkedLeistungenTargets.Add((lItem, sourceLeistung, newItem));
						}
					}
				}

				if (newItem is IZuordnungableItem zItem)
				{
					// When links exist, the map holds an entry, possibly empty, for every target
					// and source pair. The copy then gets the matched parents as its preselection.
					if (zielZuordnungTargets.ContainsKey((targetTnvId, item.Id)))
					{
						zItem.PreselectedParents = zielZuordnungTargets[(targetTnvId, item.Id)].Select(x =>
							(x.Id, x.EntryType)).ToArray();
					}
				}

				AddObject(db, newItem.OriginalItem);
				newItems.Add(newItem);
			}
		}
		// The retry loop runs inside the execution-strategy delegate and on the same context, so a
		// retry saves whatever that context still tracks.
		await db.Database.CreateExecutionStrategy().ExecuteAsync(async () =>
		{
			var retry = false;
			do
			{
				await using var transaction = await db.Database.BeginTransactionAsync();
				try
				{
					await db.SaveChangesAsync();

					foreach (var newItem in newItems)
					{
						// After SaveChanges, each copy reads back its entity to get its generated
						// Id. The linked Leistungen and target links below need that Id.
						newItem.ReadValues(newItem.OriginalItem);
					}

					await CopyLinkedLeistungenAsync(copyLinkedLeistungen, linkedLeistungen, targetTnvIds, db, linkedLeistungenTargets);

					// Wenn alles gespeichert wurde erst die Vorgabezuordnungen hinzufügen, da vorher keine entryId vorliegt.
					if (newItems.OfType<IZuordnungableItem>().Any())
					{
						await AddPreselectedZielZuordnungenAsync(newItems.OfType<IZuordnungableItem>().ToArray(), db);
					}

					await transaction.CommitAsync();
					var itemCountText = itemsToCopy.Length.SelectCase(string.Empty, "des ausgewählten Eintrags", "der {} ausgewählten Einträge");
					var tnCountText = targetTn.Length.SelectCase(string.Empty, "die ausgewählte Dokumentation", "die {} ausgewählten Dokumentationen");
					Msg.Show(EntityPluralName, "Kopiervorgang erfolgreich abgeschlossen", $"Das Kopieren {itemCountText}, auf die {tnCountText}, ist abgeschlossen.", buttons: MsgButtons.OK, icon: MsgIcons.Information, defaultButton: MsgResult.None);
					retry = false;
				}
				catch (Exception ex)
				{
					await transaction.RollbackAsync();
					Log.Error(ex, $"{GetType().Name}::{nameof(CopyToTnAsync)} - Exception: {ex.Message}");
					retry = Msg.Show(EntityPluralName, "Fehler beim Speichern", "Leider trat ein Fehler beim Speichern auf.<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.", MsgButtons.OkDetails, MsgIcons.Error, MsgResult.Details, ex) == MsgResult.Details;
				}
			} while (retry);
		});
	}
	
	/// <summary>
	/// Adds a reminder to the main window scheduler, with a fixed 15-minute alert. It does nothing
	/// when no scheduler is set.
	/// </summary>
	protected void AddReminderAppointment(int sourceId, AppointmentParticipantTypes sourceType, string sourceNote, DateTime startDate, string title, string description)
	{
		var sche = MainWindowViewModel.Scheduler;
		sche?.AddTermin(sourceId, sourceType, EntitySingularName, sourceNote, ShowTermin: false, Titel: title, Startzeit: startDate, Beschreibung: description, Erinnerung: new TimeSpan(0, 15, 0), KategorisierungContains: "wiedervorlage");
	}
	/// <summary>
	/// Subclasses that offer reminders must override this. The base version always throws.
	/// </summary>
	internal virtual Task StartAddReminderAppointment(TItemViewModelType item) => throw new NotImplementedException("Diese Funktion wurde für den spezifischen Controller nicht überschrieben!");

	internal IDataControllerBase<IDokuDataItem> GetAdapter()
	{
		Adapter ??= new DataControllerAdapter<TItemViewModelType>(this);
		return Adapter;
	}

	#region Link_Leistungen
	/// <summary>
	/// Saves the Leistung attached in the edit view model through the caller's context, so it joins
	/// the caller's transaction. It returns true when there is nothing to save, and false only when
	/// the user declines a retry after an error.
	/// </summary>
	internal async Task<bool> UpdateLinkedLeistungAsync(QlDataContext db, ISupportsEditLinkedLeistung item, long sourceId)
	{
		var data = item.LinkedLeistungData.Data;
		if (data == null) return true;

		// Loops until the save works or the user picks OK instead of Details in the error dialog.
		while (true)
		{
			try
			{
				// LeistungsEntity laden bzw. erstellen
				var isAdding = data.Id == 0;
				Leistungen dbItem;
				if (isAdding)
				{
					dbItem = data.OriginalItem;
					db.Leistungen.Add(dbItem);
				}
				else
				{
					dbItem = await db.Leistungen.SingleAsync(b => b.ID == data.Id);
				}

				// Post Data Load
				data.QuelleId = (int)sourceId;

				// Übergabe der Daten
				data.WriteValues(dbItem);

				// The database is written only when the Leistung data changed. Setting QuelleId
				// above counts as a change only if the change tracker sees it that way.
				if (data.HasChanges)
				{
					//   fertigstellen bzw. einreihen
					await db.SaveChangesAsync();
					Log.Info($"Verlinkte Leistung {(isAdding ? "hinzugefügt" : "aktualisiert")}: Id {data.Id}");

					// korrekte Daten atualisieren
					data.ReadValues(dbItem);
					data.OriginalItem = dbItem;
					data.ResetChangeTracker();
				}

				return true;
			}
			catch (Exception ex)
			{
				Log.Info($"LinkLeistungEditViewModel::UpdateItemAsync - Exception: {ex.Message}");
				if (Msg.Show("Leistungen", "Fehler beim Speichern", "Leider trat ein Fehler beim Speichern auf.<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.", MsgButtons.OkDetails, MsgIcons.Error, MsgResult.Details, ex) != MsgResult.Details)
					return false;
			}
		}
	}
	/// <summary>
	/// Copies the source Leistungen onto the new items after those items have their Ids. Groups are
	/// copied first so each new Leistung can point at its target participation's copy of the group.
	/// </summary>
	internal async Task CopyLinkedLeistungenAsync(bool copyLinkedLeistungen, Leistungen[] linkedLeistungen, int[] tnvIds, QlDataContext db, List<(ISupportsLinkedLeistung, Leistungen, TItemViewModelType)> linkedLeistungenTargets)
	{
		if (copyLinkedLeistungen)
		{
			var gruppIds = linkedLeistungen.Where(x => x.GruppeId.HasValue).Select(x => x.GruppeId.Value);
			var itemsGroupIdMapping = LeistungenManager.Instance
				.CopyLeistungenGroups(new[] { Tn.ID }, tnvIds, gruppIds, db);

			foreach (var (sourceItem, sourceLeistung, newItem) in linkedLeistungenTargets)
			{
				newItem.ReadValues(newItem.OriginalItem);

				var newLeistung = LeistungenManager.Instance.Duplicate(sourceLeistung);
				newLeistung.Quelle = (int)sourceItem.Leistungsquelle;
				// The new item's Id and participation id are cast to int for the Leistung's source
				// fields.
				newLeistung.QuelleID = (int)newItem.Id;
				newLeistung.TeilnahmeverlaufID = (int)((ISupportsTeilnahmeverlaufId)newItem).TeilnahmeverlaufId;
				if (sourceLeistung.GruppeId.HasValue)
				{
					// Single throws unless exactly one mapping matches this target participation
					// and source group.
					var mappingItem = itemsGroupIdMapping.Single(x =>
						x.TnvId == newLeistung.TeilnahmeverlaufID && x.SourceGroupId == sourceLeistung.GruppeId);
					newLeistung.GruppeId = mappingItem.TargetGroupId;
				}
				db.Add(newLeistung);
			}

			await db.SaveChangesAsync();
		}
	}
	/// <summary>
	/// Loads the undeleted Leistungen of the items to copy, without tracking, so they serve only as
	/// templates for LeistungenManager.Duplicate.
	/// </summary>
	internal async Task<Leistungen[]> GetLinkedLeistungenAsync(TItemViewModelType[] itemsToCopy, bool copyLinkedLeistungen, QlDataContext db)
	{
		if (!copyLinkedLeistungen)
			return null;

		var items = itemsToCopy.OfType<ISupportsLinkedLeistung>().ToArray();
		if (!items.Any())
			return null;

		// Throws if the controller does not support Leistungen even though the items do, because
		// the source type comes from the controller.
		if (this is not ISupportsLoadLeistungen displayLeistungController)
			throw new InvalidOperationException("Controller muss ISupportsLoadLeistungen implementieren.");

		var ids = items.Select(x => x.Id);
		var quelle = (int)displayLeistungController.Leistungsquelle;

		var leistungen = await db.Leistungen
			.AsNoTracking()
			.Where(x => x.Quelle == quelle && x.QuelleID != null && ids.Contains(x.QuelleID.Value) && !x.TechDaten.Geloescht)
			.ToArrayAsync();

		return leistungen;
	}
	/// <summary>
	/// Returns true when no item supports Leistungen or none has an undeleted Leistung. Otherwise
	/// LeistungenManager decides. Ids of all items to delete are used in the query, not only the
	/// linked ones.
	/// </summary>
	async Task<bool> CanDeleteLinkedLeistungen(TItemViewModelType[] itemsToDelete)
	{
		var items = itemsToDelete.OfType<ISupportsLinkedLeistung>().ToArray();
		if (!items.Any()) return true;

		if (this is not ISupportsLoadLeistungen displayLeistungController)
			throw new InvalidOperationException("Controller muss ISupportsLoadLeistungen implementieren.");

		var ids = itemsToDelete.Select(x => x.Id);
		var quelle = (int)displayLeistungController.Leistungsquelle;

		await using var db = ConnectionManager.NewDataContext(nameof(CanDeleteLinkedLeistungen));

		var leistungen = db.Leistungen.AsNoTracking()
			.Where(x => x.Quelle == quelle && x.QuelleID != null && ids.Contains(x.QuelleID.Value) && !x.TechDaten.Geloescht)
			.ToArray();

		return leistungen == null || !leistungen.Any() || LeistungenManager.Instance.CanDeleteLinked(leistungen);
	}
	/// <summary>
	/// Asks the user only when at least one selected item has an undeleted Leistung. Yes is the
	/// default button, and any answer other than Yes means the Leistungen are not copied.
	/// </summary>
	internal async Task<bool> CheckLinkedLeistungenForCopyAsync(TItemViewModelType[] items)
	{
		var linkedItems = items
			.OfType<ISupportsLinkedLeistung>().ToArray();

		var copyLinkedLeistungen = false;
		if (!linkedItems.Any()) return false;

		if (this is not ISupportsLoadLeistungen displayLeistungController)
			throw new InvalidOperationException("Controller muss ISupportsLoadLeistungen implementieren.");

		var ids = linkedItems.Select(x => x.Id);
		var quelle = (int)displayLeistungController.Leistungsquelle;

		await using var db = ConnectionManager.NewDataContext(nameof(CheckLinkedLeistungenForCopyAsync));

		var hasLeistung = await db.Leistungen.AsNoTracking()
			.AnyAsync(x => x.Quelle == quelle && x.QuelleID != null && ids.Contains(x.QuelleID.Value) && !x.TechDaten.Geloescht);

		if (!hasLeistung) return false;

		if (Msg.Show(EntityPluralName, "Leistung übernehmen", "Mindestens einer der ausgewählten Einträge hat eine zugeordnete Leistung.<br/><br/>Sollen diese Leistungen mit übernommen werden?", buttons: MsgButtons.YesNo, icon: MsgIcons.Question, defaultButton: MsgResult.Yes) == MsgResult.Yes)
		{
			copyLinkedLeistungen = true;
		}

		return copyLinkedLeistungen;
	}
	/// <summary>
	/// Soft-deletes the Leistung whose source type and id match the item. SingleOrDefaultAsync
	/// throws if more than one row matches, and nothing happens if none does.
	/// </summary>
	async Task DeleteLinkedLeistungAsync(ISupportsLinkedLeistung item)
	{
		await using var db = ConnectionManager.NewDataContext(nameof(DeleteLinkedLeistungAsync));

		var leistung = await db.Leistungen.SingleOrDefaultAsync(x => x.Quelle == (int)item.Leistungsquelle && x.QuelleID == (long)item.Id);
		if (leistung != null)
		{
			leistung.TechDaten.DeletedNow();
			await db.SaveChangesAsync();
		}
	}

	/// <summary>
	/// Resets the loaded flag on every data load, so ApplyLeistungenAsync, which returns early once
	/// the flag is set, runs again for the fresh items.
	/// </summary>
	internal async Task EnsureLinkedLeistungenAsync(TItemViewModelType[] dataItems)
	{
		if (this is not ISupportsLoadLeistungen displayLeistungController) return;
		if (displayLeistungController.LoadLinkedLeistungen && dataItems.OfType<ISupportsLinkedLeistung>().Any())
		{
			displayLeistungController.IsLinkedLeistungenLoaded = false;
			await ApplyLeistungenAsync(dataItems.OfType<ISupportsLinkedLeistung>().ToArray());
		}
	}
	/// <summary>
	/// Fills LinkedLeistungDisplayText for items that have a matching Leistung and leaves the
	/// others unchanged. The flag is set before the queries run, so further calls skip until
	/// EnsureLinkedLeistungenAsync clears it again.
	/// </summary>
	public async Task ApplyLeistungenAsync(ISupportsLinkedLeistung[] dataItems)
	{
		if (dataItems.Length == 0) return;

		if (this is not ISupportsLoadLeistungen displayLeistungController)
			throw new InvalidOperationException("Controller muss ISupportsLoadLeistungen implementieren.");

		if (!displayLeistungController.LoadLinkedLeistungen || displayLeistungController.IsLinkedLeistungenLoaded)
			return;

		displayLeistungController.IsLinkedLeistungenLoaded = true;

		var leistungsIds = dataItems.Select(x => x.Id);
		var quellIds = dataItems.Select(x => (int)x.Leistungsquelle).ToHashSet();

		await using var db = ConnectionManager.NewDataContext(nameof(ApplyLeistungenAsync));

		// Rows are keyed by source id. ToDictionaryAsync throws if two rows have the same source
		// id.
		var leistungen = await db.Leistungen
			.AsNoTracking()
			.Where(x => x.Quelle == (int)displayLeistungController.Leistungsquelle
						&& x.QuelleID > 0
						&& quellIds.Contains((int)x.Quelle!)
						&& leistungsIds.Contains(x.QuelleID.Value))
			.ToDictionaryAsync(x => x.QuelleID.Value);

		var produktIds = leistungen.Values
			.Where(x => x.ProduktId.HasValue)
			.Select(l => l.ProduktId.Value)
			.Distinct()
			.ToHashSet();

		// Product versions are grouped under their original product id, or their own id for
		// originals. A lookup by one key then returns the original and all versions that point to
		// it.
		var productLookup = db.Produkte
			.AsNoTracking()
			.Where(p => produktIds.Contains(p.ID) || (p.OriginalProduktID != null && produktIds.Contains(p.OriginalProduktID.Value)))
			.ToArray()
			.ToLookup(p => p.OriginalProduktID ?? p.ID);

		// Item ids are cast to int to match the Leistung keys.
		foreach (var item in dataItems.Where(x => leistungen.Keys.Contains((int)x.Id)))
		{
			var leistung = leistungen[(int)item.Id];
			ApplyProductToLeistung(leistung, productLookup);
			item.LinkedLeistungDisplayText = leistung.Produkt?.Bezeichnung ?? leistung.Bezeichnung ?? "- keine Leistung ausgewählt -";
		}
	}
	/// <summary>
	/// With a period start, picks the version whose validity contains that start, taking the latest
	/// validity start if several do. Without a start, it takes only the product with the exact id.
	/// If nothing matches, Produkt is null and the display text falls back to the Leistung's own
	/// name.
	/// </summary>
	void ApplyProductToLeistung(Leistungen leistung, ILookup<int, Produkte> productLookup)
	{
		if (leistung.ProduktId == null) return;

		leistung.Produkt = productLookup[leistung.ProduktId.Value]
			.Where(p => leistung.Zeitraum.Von.HasValue
						? p.Gültigkeit.Contains(leistung.Zeitraum.Von!.Value)
						: p.ID == leistung.ProduktId.Value)
			.OrderByDescending(p => p.Gültigkeit.Von)
			.FirstOrDefault();
	}
	#endregion

	#region ZielZuordnungen
	/// <summary>
	/// Hands all items that support target links to the EntryLinksController from the application's
	/// service container. That controller fills in their parent display data.
	/// </summary>
	async Task ApplyZuordnungenDisplayTextsAsync(TItemViewModelType[] dataItems)
	{
		await App.Host.Services.GetService<EntryLinksController>().ApplyParentItemsAsync(dataItems.OfType<IZuordnungableItem>().ToArray());
	}

	internal void UpdateZuordnungParentsCache(IZuordnungableItem item)
	{
		// Items with DokuMode None have no parents cache to clear.
		if (item.DokuMode == DokuModus.None) return;

		UpdateZuordnungParentsCache(item.DokuMode, item.TeilnahmeverlaufId);
	}

	internal void UpdateZuordnungParentsCache(DokuModus exceptDokuMode, int tnvId)
	{
		App.Host.Services.GetService<EntryLinksController>().ClearParentsCache(exceptDokuMode, tnvId);
	}
	internal void UpdateZuordnungenCache(int tnvId)
	{
		App.Host.Services.GetService<EntryLinksController>().ClearEntryLinkAllCache(tnvId);
	}
	/// <summary>
	/// Maps each source item's parents onto equivalent parents of every target participation.
	/// Parents with no match are dropped, and the result is empty when the source items have no
	/// parent links at all.
	/// </summary>
	async Task<Dictionary<(int, long), ParentDataViewModel[]>> GetZielzuordnungCopyTargetsAsync(IZuordnungableItem[] itemsToCopy, int[] targetTnvIds)
	{
		var elc = App.Host.Services.GetService<EntryLinksController>();

		var zielZuordnungen = await elc.LoadUsedChildEntryLinksDataAsync(itemsToCopy);

		var parentDict = new Dictionary<(int, long), ParentDataViewModel[]>();
		if (!zielZuordnungen.Any())
			return parentDict;

		foreach (var Id in targetTnvIds)
		{
			var targetParents = new List<ParentDataViewModel>();
			// Loads all parents available under the target participation, using DokuModus.None, so
			// every parent type can be matched.
			await elc.LoadParentsAsync(DokuModus.None, Id, targetParents);

			var res = zielZuordnungen
				.Select(x => (x.ChildEntryId, x.ChildEntryType, target: GetNewTarget(targetParents, x)))
				.Where(x => x.target != null)
				.ToArray();

			foreach (var sourceItem in itemsToCopy)
			{
				parentDict[(Id, sourceItem.Id)] = res
					.Where(x => x.ChildEntryType == sourceItem.ItemType && x.ChildEntryId == sourceItem.Id)
					.Select(x => x.target)
					.ToArray();
			}
		}

		return parentDict;
	}
	/// <summary>
	/// A parent counts as equivalent when it has the same type and its Bezeichnung and Details are
	/// equal, ignoring case and surrounding whitespace. Two nulls compare as equal, and the first
	/// match wins.
	/// </summary>
	ParentDataViewModel GetNewTarget(List<ParentDataViewModel> targetParents, EntryLinkData x)
	{
		return targetParents.FirstOrDefault(y =>
		{
			if (x.ParentEntryType != y.EntryType) return false;

			if (string.Compare(x.Bezeichnung?.Trim(), y.Bezeichnung?.Trim(), StringComparison.OrdinalIgnoreCase) != 0) return false;

			return string.Compare(x.Details?.Trim(), y.Details?.Trim(), StringComparison.OrdinalIgnoreCase) == 0;
		});
	}
	/// <summary>
	/// Must run after the copies are saved, because each link needs the child's generated Id. Ids
	/// are cast to int for the link entity, and the save runs even if no link was added.
	/// </summary>
	async Task AddPreselectedZielZuordnungenAsync(IZuordnungableItem[] newItems, QlDataContext db)
	{
		foreach (var zItem in newItems.Where(x => x.PreselectedParents != null))
		{
			foreach (var parent in zItem.PreselectedParents)
			{
				db.Add(new EntryLinks
				{
					ParentEntryType = (int)parent.Item2,
					ParentEntryId = (int)parent.Item1,
					ChildEntryId = (int)zItem.Id,
					ChildEntryType = (int)zItem.ItemType,
				});
			}
		}

		await db.SaveChangesAsync();
	}
	async Task UpdateZuordnungenAsync(IZuordnungableItem zItem)
	{
		await App.Host.Services.GetService<EntryLinksController>().UpdateItemAsync(zItem);
	}
	/// <summary>
	/// Only items used as a parent of other entries trigger the question. Only an explicit No stops
	/// the deletion.
	/// </summary>
	async Task<bool> RequestZuordnungenDeletionAsync(IZuordnungableItem[] items)
	{
		var zuordnungen = await App.Host.Services.GetService<EntryLinksController>().LoadUsedParentEntryLinksDataAsync(items);
		if (zuordnungen.Any())
		{
			var query = items.Length == 1 ? "Der Eintrag wurde" : "Die Einträge wurden";
			var messageText = $"{query} mindestens einmal als übergeordnetes Ziel (Ziel-Zuordnung) verwendet.<br /><br />Wenn Sie den Löschvorgang fortsetzen, werden diese Zuordnungen entfernt.<br /><br />Wollen Sie fortfahren?";
			if (Msg.Show(EntityPluralName, "Ziel-Zuordnung vorhanden", messageText, buttons: MsgButtons.YesNo, icon: MsgIcons.Warning, defaultButton: MsgResult.Yes) == MsgResult.No)
			{
				return false;
			}
		}
		return true;
	}
	async Task DeleteZuordnungenAsync(IZuordnungableItem item)
	{
		await App.Host.Services.GetService<EntryLinksController>().DeleteItemsAsync(item);
	}


	/// <summary>
	/// Copies the preselection into EditedParents, so UpdateItemAsync sees edited parents and saves
	/// even without other changes. First throws if the link data has no entry for a preselected
	/// parent.
	/// </summary>
	async Task ApplyPreselectedParentsAsync(IZuordnungableItem item)
	{
		if (item.PreselectedParents == null) return;

		var elc = App.Host.Services.GetService<EntryLinksController>();
		item.EditedParents = item.PreselectedParents.ToArray();

		List<EntryLinkDataViewModel> displayItems = [];
		foreach (var preselectedParent in item.PreselectedParents)
		{
			var x = (await elc.GetEntryLinkDataAsync(item)).First(e =>
				e.ParentEntryId == preselectedParent.Item1 && e.ParentEntryType == preselectedParent.Item2);

			displayItems.Add(x);
		}

		item.DisplayItems = displayItems.ToArray();
	}
	/// <summary>
	/// A preselection already on the template wins. Otherwise the template's current parent links
	/// are read and become the new item's preselection.
	/// </summary>
	async Task SetPreselectedParentsAsync(IZuordnungableItem item, IZuordnungableItem template)
	{
		if (template.PreselectedParents != null)
		{
			item.PreselectedParents = template.PreselectedParents;
			return;
		}

		var elc = App.Host.Services.GetService<EntryLinksController>();
		var res = await elc.LoadEntryDataLinkByChildIdAsync(template);
		item.PreselectedParents = res.Select(x => (x.ParentEntryId, x.ParentEntryType)).ToArray();
	}
	#endregion
}
