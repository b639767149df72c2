/*
 * Base item view model for documentation entries that wraps one database entity. It exposes
 * read-only state, visibility, action-needed data, technical data and tags as tracked properties
 * for binding. The constructor sets flags, builds the tag lists when categories are supplied, then
 * initializes from the entity and resets the change tracker. ReadValues and WriteValues copy
 * technical data in each direction. Derived classes call WriteHandlungsbedarf and WriteCategories
 * to push values back to the entity, touching only fields or links that differ.
 */
using Priletra.life.Content.ViewModels.Components;
using Priletra.life.Content.ViewModels.DataItems;
using Priletra.life.Content.Doku.Interfaces;
using Priletra.life.data.EntityClasses;
using System.Collections.ObjectModel;
using Raldero.Components.UI;
using Raldero.Types.Enums;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Components.Dialogs;
using System.Windows;

namespace Priletra.life.Content.Doku;

public abstract class DokuDataItemViewModelBase<TEntity>
		: SingleDbDataItemViewModel<TEntity>, ISupportsTags, ISupportsTagsList, ISupportsHandlungsbedarf, ISupportsDataHandlungsbedarf, IDokuDataItem, ISupportTechDaten
		where TEntity : CommonEntityBase, ISupportTechDaten {

	/// <summary>
	/// Weak references keep a registered edit view model from being held alive by this list alone.
	/// </summary>
	public List<WeakReference<HandlungsbedarfEditViewModel>> HandlungsbedarfUpdateHandlers { get; set; } = new();

	public abstract DokuDataType DataType { get; }

	public virtual void HandlungsbedarfPopupClosed() {}

	/// <summary>
	/// True whenever a categories array was passed, even an empty one. False leaves AvailableTags
	/// and TagLinks unset.
	/// </summary>
	protected readonly bool UseTags;

	public override bool SupportsTechDaten { get; } = true;

	protected DokuDataItemViewModelBase(TEntity dbItem, EntryCategories[]? categories , bool isReadOnly = false, bool isVorgängerTn = false)
			: base() {
		IsVorgängerTn = isVorgängerTn;
		IsReadOnly = isReadOnly;
		UseTags = categories != null;
		// Categories are set up before the original item is initialized, so TagLinks already
		// exists if category data is read during that step. The change tracker is reset last,
		// after all constructor assignments.
		if(UseTags) {
			InitializeCategories(categories!);
		}

		InitializeOriginalItem(dbItem);
		ResetChangeTracker();
	}

	/// <summary>
	/// Each read builds a new command. FindResource throws if the template key is not in the
	/// application resources.
	/// </summary>
	public ContentUiCommand HandlungsbedarfDialogCommand => new ContentUiCommand { ContentTemplate = (DataTemplate)Application.Current.FindResource("HandlungsbedarfEntryBaseTemplate"), Content = this };
	public ContentUiCommand SichtbarkeitDialogCommand => new ContentUiCommand { ContentTemplate = (DataTemplate)Application.Current.FindResource("SichtbarkeitEntryBaseTemplate"), Content = this };
	public ContentUiCommand MarkierungenDialogCommand => new ContentUiCommand { ContentTemplate = (DataTemplate)Application.Current.FindResource("CategoryEntryBaseTemplate"), Content = this };

	public virtual IEnumerable<ContentUiCommand> GetDialogCommands() {
		return new[] { HandlungsbedarfDialogCommand, SichtbarkeitDialogCommand, MarkierungenDialogCommand };
	}

	public bool IsReadOnly {
		get => GetValue<bool>();
		set => SetValue(value);
	}

	public string IsReadOnlyReason {
		get => "Dieser Eintrag ist schreibgeschützt.";
	}

	public bool IsEnabled {
		get => !IsReadOnly;
	}

	public bool IsVorgängerTn {
		get => GetValue<bool>();
		set => SetValue(value);
	}

	public string IsVorgängerTnText {
		get => $"Dieser Eintrag stammt aus einer vorherigen Teilnahme.";
	}

	public long Id {
		get => GetValue<long>();
		set => SetValue(value);
	}

	public string Name {
		get => GetValue<string>()!;
		set => SetValue(value);
	}

	[ChangeTrackerExclude]
	public IDataControllerBase<IDokuDataItem> Controller {
		get => GetValue<IDataControllerBase<IDokuDataItem>>();
		set => SetValue(value);
	}

	public Sichtbarkeit Sichtbarkeit {
		get => GetValue<Sichtbarkeit>();
		set => SetValue(value);
	}

	public HandlungsbedarfType Handlungsbedarf {
		get => GetValue<HandlungsbedarfType>()!;
		set => SetValue(value, OnHandlungsbedarfChanged);
	}

	/// <summary>
	/// The old value passed in by SetValue is ignored. Only the derived HasHandlungsbedarf property
	/// is re-announced.
	/// </summary>
	private void OnHandlungsbedarfChanged(HandlungsbedarfType oldValue) {
		HandlungsbedarfChanged();
	}

	public void HandlungsbedarfChanged() {
		RaisePropertyChanged(nameof(HasHandlungsbedarf));
	}

	public bool HasHandlungsbedarf {
		// False when Handlungsbedarf is null or has no ZustaendigkeitArt.
		get => Handlungsbedarf?.ZustaendigkeitArt is not null;
	}

	public TechDatenType TechDaten {
		get => GetValue<TechDatenType>()!;
		set => SetValue(value);
	}

	public override void ReadValues(TEntity item) {
		// A fresh TechDatenType is created on every read, and the entity's technical data is
		// copied into it (target first, source second).
		TechDaten = new TechDatenType();
		WriteTechDaten(TechDaten, item.TechDaten);
	}

	public override void WriteValues(TEntity item) {
		WriteTechDaten(item.TechDaten, TechDaten);
	}

	/// <summary>
	/// Each field is assigned only when it differs from the source. Afterwards an update is
	/// requested through the explicit ISupportsDataHandlungsbedarf interface.
	/// </summary>
	protected void WriteHandlungsbedarf(HandlungsbedarfType targetHandlungsbedarf, HandlungsbedarfType sourceHandlungsbedarf) {
		if (!Equals(targetHandlungsbedarf.Bezeichnung, sourceHandlungsbedarf.Bezeichnung)) {
			targetHandlungsbedarf.Bezeichnung = sourceHandlungsbedarf.Bezeichnung;
		}
		if (!Equals(targetHandlungsbedarf.Datum, sourceHandlungsbedarf.Datum)) {
			targetHandlungsbedarf.Datum = sourceHandlungsbedarf.Datum;
		}
		if (!Equals(targetHandlungsbedarf.Status, sourceHandlungsbedarf.Status)) {
			targetHandlungsbedarf.Status = sourceHandlungsbedarf.Status;
		}
		if (!Equals(targetHandlungsbedarf.ZustaendigkeitArt, sourceHandlungsbedarf.ZustaendigkeitArt)) {
			targetHandlungsbedarf.ZustaendigkeitArt = sourceHandlungsbedarf.ZustaendigkeitArt;
		}
		if (!Equals(targetHandlungsbedarf.ZustaendigkeitUser, sourceHandlungsbedarf.ZustaendigkeitUser)) {
			targetHandlungsbedarf.ZustaendigkeitUser = sourceHandlungsbedarf.ZustaendigkeitUser;
		}
		((ISupportsDataHandlungsbedarf)this).RequestHandlungsbedarfUpdate();
	}

	[ChangeTrackerExclude]
	public CategoryDisplayViewModel[] AvailableTags {
		get => GetValue<CategoryDisplayViewModel[]>()!;
		set => SetValue(value);
	}

	public Action? UpdateTagsAction { get; set; }

	public IList<EntryBaseCategoryLinks>? TagLinks {
		get => GetValue<IList<EntryBaseCategoryLinks>>()!;
		set => SetValue(value);
	}


	private void InitializeCategories(EntryCategories[] categories) {
		AvailableTags = categories.Select(x => new CategoryDisplayViewModel(x)).ToArray();
		TagLinks = new ObservableCollection<EntryBaseCategoryLinks>();
	}

	/// <summary>
	/// Syncs the entity's link list to TagLinks. Example: the entity has links ID 5 (category 1)
	/// and ID 6 (category 2), and TagLinks has ID 5 and a new link ID 0 (category 3). The first
	/// loop removes ID 6, the second adds the new link, and the result is ID 5 plus the new link.
	/// </summary>
	protected virtual void WriteCategories(List<EntryBaseCategoryLinks> Categories) {
		// List equality here is reference equality: the same list object means there is nothing to
		// sync.
		if(Equals(Categories, TagLinks)) {
			return;
		}

		// The loop runs over a snapshot because removing from a list while enumerating it throws.
		// Links with ID 0 are not saved yet and are never removed here.
		foreach(var EntryLink in Categories.ToArray()) {
			if(EntryLink.ID == 0 || TagLinks!.Any(x => x.ID == EntryLink.ID)) {
				continue;
			}
			Categories.Remove(EntryLink);
		}

		foreach(var EntryLink in TagLinks!) {
			var checkId = EntryLink.ID != 0;
			// Unsaved links (ID 0) are matched only by CategoryID, so a category already linked in
			// the entity is never added twice.
			if(Categories.Any(x => (checkId && x.ID == EntryLink.ID) || x.CategoryID == EntryLink.CategoryID)) {
				continue;
			}
			Categories.Add(EntryLink);
		}

		UpdateTagsAction?.Invoke();
		// HasChanges is set on every sync that reaches this point, even when no link was added or
		// removed.
		HasChanges = true;
	}

	protected virtual void ReadCategories(List<EntryBaseCategoryLinks> Categories) {
		// Clearing first keeps repeated reads from duplicating links. TagLinks is null unless
		// categories were supplied, so callers must check UseTags.
		TagLinks!.Clear();
		
		foreach(var EntryLink in Categories) {
			TagLinks.Add(EntryLink);
		}
	}
}
