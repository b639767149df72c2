/*
 * Builds the item list for a category context menu from two bound values: all categories
 * (values[0]) and the entry's checked category links (values[1]). The list is kept in a static
 * field. If the set of category IDs is unchanged, the list is reused: each item is pointed at the
 * new link list and told to refresh IsSelected. Otherwise it is rebuilt as a "none" item, a
 * separator, the categories sorted by Bezeichnung, a second separator, and a close item. Toggling
 * an item edits the shared link list directly.
 */
using Priletra.life.data.EntityClasses;
using Raldero.Types.Enums;
using System;
using System.Linq;
using System.Windows.Data;
using System.Collections.Generic;
using Raldero.Components.UI;

namespace Priletra.life.ValueConverter
{
	public class CategoryToggleConverter : IMultiValueConverter
	{

		private static CategoryToggleConverter _Instance;
		/// <summary>
		/// This list is shared by every binding that uses the single instance, so the most recent
		/// call decides which link list the items edit.
		/// </summary>
		private static List<CategoryToggleView> ContextMenuItemsList;
		public static CategoryToggleConverter Instance
		{
			get
			{
				if (_Instance == null) _Instance = new CategoryToggleConverter();
				return _Instance;
			}
		}

		private CategoryToggleConverter()
		{

		}

		public object Convert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{

			Log.Debug("CategoryToggleConverter");
			if (value[0] != null && value[1] != null)
			{
				if (value[0] is IEnumerable<CategoryDisplayViewModel> && value[1] is IList<EntryBaseCategoryLinks>)
				{
					var AllCategories = ((IEnumerable<CategoryDisplayViewModel>)value[0]);
					var CheckedCategories = ((IList<EntryBaseCategoryLinks>)value[1]);
					// A rebuild is needed when the count differs from the categories plus four
					// fixed items (for example, 3 categories need 7 items), or when any ID was
					// added or removed. The ID checks look only at items with NoCategory set,
					// which are exactly the category items.
					if (ContextMenuItemsList == null || ContextMenuItemsList.Count != AllCategories.Count() + 4
						|| AllCategories.Any(y => !ContextMenuItemsList.Any(x => x.NoCategory != null && x.Category.ID == y.ID))
						|| ContextMenuItemsList.Any(x => x.NoCategory != null && !AllCategories.Any(y => x.Category.ID == y.ID)))
					{

						// The none item and every category item hold the same CheckedCategories
						// list. That way a change made through one item is seen by all the others.
						var NoCategory = new CategoryToggleNoneView() { CategoryList = CheckedCategories };
						var SetCategories = AllCategories.OrderBy(x => x.Bezeichnung).Select(x => new CategoryToggleView { Category = x, NoCategory = NoCategory, CategoryList = CheckedCategories })
							.ToArray();

						var CloseList = new CategoryToggleCloseView();
						// The none item keeps the category items so it can tell them to refresh
						// after clearing.
						NoCategory.List = SetCategories;
						ContextMenuItemsList = new List<CategoryToggleView>();
						ContextMenuItemsList.Add(NoCategory);
						ContextMenuItemsList.Add(new CategoryToggleSeperator());
						ContextMenuItemsList.AddRange(SetCategories);
						ContextMenuItemsList.Add(new CategoryToggleSeperator());
						ContextMenuItemsList.Add(CloseList);
					}
					else
					{
						// On the reuse path, raising IsSelected makes each menu item re-read its
						// state from the new entry's links.
						foreach (var subitem in ContextMenuItemsList)
						{
							subitem.CategoryList = CheckedCategories;
							subitem.Changed(nameof(CategoryToggleView.IsSelected));
						}
					}
					return ContextMenuItemsList;
				}
			}
			return null;
		}
		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
		{
			return null;
		}

		/// <summary>
		/// A menu item whose checked state is derived from CategoryList rather than stored. Setting
		/// it adds or removes a link and notifies the none item.
		/// </summary>
		public class CategoryToggleView : ViewModelBase
		{
			public CategoryDisplayViewModel Category { get; set; }
			public CategoryToggleNoneView NoCategory;
			public IList<EntryBaseCategoryLinks> CategoryList;
			public virtual Boolean IsSelected
			{
				get
				{
					// A category counts as selected while any link carries its ID.
					return CategoryList.Any(x => x.CategoryID == Category.ID);
				}
				set
				{
					if (value != this.IsSelected)
					{
						if (value)
						{
							CategoryList.Add(new EntryBaseCategoryLinks { CategoryID = Category.ID });
						}
						else
						{
							// Single requires exactly one link with this ID; a duplicate link
							// makes the removal throw.
							CategoryList.Remove(CategoryList.Single(x => x.CategoryID == Category.ID));
						}
						if (NoCategory != null)
						{
							NoCategory.Changed(nameof(IsSelected));
						}
					}
					// The change is raised even when the value did not change, so a check box that
					// was clicked is reset to the real state.
					this.Changed(nameof(IsSelected));
				}

			}
			protected override bool ChangeTrackingEnabled { get => false; }
		}
		/// <summary>
		/// The "keine Markierung" item, which is selected exactly when the entry has no links at
		/// all.
		/// </summary>
		public class CategoryToggleNoneView : CategoryToggleView
		{

			public IEnumerable<CategoryToggleView> List;
			public CategoryToggleNoneView()
			{
				this.Category = new CategoryDisplayViewModel() { Bezeichnung = "keine Markierung" };
			}
			public override Boolean IsSelected
			{
				get
				{
					// An empty link list means no category is marked.
					return this.CategoryList.Count == 0;
				}
				set
				{
					if (value != this.IsSelected)
					{
						if (value)
						{
							// Choosing none removes every link, and then each category item
							// refreshes. Unchecking none is ignored.
							CategoryList.Clear();
							foreach (var item in List)
							{
								item.Changed(nameof(IsSelected));
							}
						}
					}
					this.Changed(nameof(IsSelected));
				}
			}

		}
		/// <summary>
		/// A menu entry that only closes the menu: it always reads false, and setting it changes
		/// nothing.
		/// </summary>
		public class CategoryToggleCloseView : CategoryToggleView
		{
			public CategoryToggleCloseView()
			{
				this.Category = new CategoryDisplayViewModel() { Bezeichnung = "Menü schließen" };
			}
			public override Boolean IsSelected
			{
				get
				{
					return false;
				}
				set
				{
				}
			}
		}
        /// <summary>
        /// Separator rows behave the same way, so clicking them never touches the links.
        /// </summary>
        public class CategoryToggleSeperator : CategoryToggleView
        {
            public override Boolean IsSelected
            {
                get
                {
                    return false;
                }
                set
                {
                }
            }
        }


    }
}
