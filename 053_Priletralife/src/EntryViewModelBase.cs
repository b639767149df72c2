/*
 * Base for entry view models that carry category tags and responsibilities. The categories passed
 * in become AvailableTags. ReadCategories copies an entity's category links into TagLinks for
 * editing. WriteCategories merges the edited TagLinks back into the entity's list and then
 * requests a Handlungsbedarf update. Weak events arrive through the explicit IWeakEventListener
 * implementation and go to an overridable hook.
 */
using Priletra.life.Content.ViewModels.Components;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using NLog;

namespace Priletra.life{
	[Obsolete("Nicht mehr bei neuen ViewModels benutzen. Stattdessen EntryBaseDataItemViewModel benutzen")]
	public abstract class EntryViewModelBase<T> : Raldero.Components.UI.ViewModelBase, ISupportsTags, ISupportsTagsList, ISupportsHandlungsbedarf, ISupportsDataHandlungsbedarf, IWeakEventListener
	{
		/// <summary>
		/// Held weakly, so listed edit view models are not kept alive by this entry.
		/// </summary>
		public List<WeakReference<HandlungsbedarfEditViewModel>> HandlungsbedarfUpdateHandlers { get; set; } = new List<WeakReference<HandlungsbedarfEditViewModel>>();
		public EntryViewModelBase()
		{
		}

		protected EntryViewModelBase(IEnumerable<EntryCategories> Categories)
		{
			// The sequence is enumerated once into an array; a null sequence throws.
			InitializeCategories(Categories.ToArray());
		}

		/// <summary>
		/// As above, keeping the responsibilities the page offers for its entries.
		/// Responsibilities are the staff and groups the entry may be assigned to, as the page hands them over.
		/// </summary>
		protected EntryViewModelBase(IEnumerable<EntryCategories> Categories, IEnumerable<object> Responsibilities) : this(Categories)
		{
			// A null sequence becomes an empty array, so Responsibilities is never null.
			this.Responsibilities = Responsibilities?.ToArray() ?? [];
		}

		public object[] Responsibilities { get; } = [];

		/// <summary>
		/// The entity's own category links; null where the entry has none.
		/// </summary>
		protected virtual IList<EntryBaseCategoryLinks> EntryCategoryLinks => null;
		/// <summary>
		/// Weak events that an entry listens to (PropertyChangedEventManager) arrive here; an entry that listens overrides it.
		/// </summary>
		protected virtual bool OnReceiveWeakEvent(Type managerType, object sender, EventArgs e) => false;
		/// <summary>
		/// Routing the interface call to a virtual hook lets subclasses handle events without
		/// reimplementing the interface.
		/// </summary>
		bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e) => OnReceiveWeakEvent(managerType, sender, e);

		public CategoryDisplayViewModel[] AvailableTags
		{
			get { return GetValue<CategoryDisplayViewModel[]>("AvailableTags"); }
			set { SetValue(value, "AvailableTags"); }
		}

		public Action UpdateTagsAction
		{
			get;
			set;
		}

		public IList<EntryBaseCategoryLinks> TagLinks
		{
			get { return GetValue<IList<EntryBaseCategoryLinks>>("TagLinks"); }
			set { SetValue(value, "TagLinks"); }
		}

		public virtual HandlungsbedarfType Handlungsbedarf { get; set; }

		
		public void HandlungsbedarfPopupClosed()
		{
		}

		internal void InitializeCategories(EntryCategories[] categories)
		{
			// One display view model per category, in the given order.
			AvailableTags = categories.Select((c) => new CategoryDisplayViewModel(c)).ToArray();
		}

		/// <summary>
		/// Merges TagLinks into the entity's list in place. Saved links (ID not 0) missing from
		/// TagLinks are removed. Then each TagLinks entry is added unless already present. Example:
		/// items {ID 5, ID 9}, TagLinks {ID 5, ID 0 in category 3} gives {ID 5, ID 0 in category
		/// 3}.
		/// </summary>
		internal virtual void WriteCategories(List<EntryBaseCategoryLinks> items)
		{
			if (!Equals(items, TagLinks))
			{

				foreach (var EntryLink in items.ToArray())
				{
					// Links with ID 0 are kept even when TagLinks lacks them.
					if (EntryLink.ID != 0)
					{
						if (!TagLinks.Any((x) => x.ID == EntryLink.ID))
						{
							items.Remove(EntryLink);
						}
					}
				}
				foreach (var EntryLink in TagLinks)
				{

					// A TagLinks entry with ID 0 is added unless an ID 0 link with the same
					// CategoryID exists; any other entry is added unless a link with its ID
					// exists.
					if (
					(EntryLink.ID == 0 && !items.Any((x) => x.ID == EntryLink.ID && x.CategoryID == EntryLink.CategoryID))
					|| !items.Any((x) => x.ID == EntryLink.ID))
					{
						items.Add(EntryLink);
					}

				}

				// Runs only when the lists are different objects; the Handlungsbedarf request
				// below runs on every call.
				UpdateTagsAction?.Invoke();
			}
			((ISupportsDataHandlungsbedarf)this).RequestHandlungsbedarfUpdate();
		}

		internal virtual void ReadCategories(List<EntryBaseCategoryLinks> items)
		{
			// Copies the links into a new collection, so edits to TagLinks leave the entity's list
			// unchanged until WriteCategories.
			TagLinks = new ObservableCollection<EntryBaseCategoryLinks>(items);
		}

		public virtual int Sichtbarkeit { get; set; }

		public virtual TechDatenType TechDaten { get; private set; }

		protected override bool ChangeTrackingEnabled => false;
	}
}
