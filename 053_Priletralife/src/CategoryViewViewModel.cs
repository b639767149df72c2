/*
 * Backs the category (Markierungen) selection. It keeps the available categories and the checked
 * state, which is a single AppointmentLabelItem in Single mode and a list of link entities
 * otherwise. From these it derives SelectedCategories and a strip of at most five small items with
 * a matching gradient brush. When a popup opens, it either shows a modal dialog at once or fills
 * EditableItems with commands, separators and category entries, which are cleared when the popup
 * closes. The dialog keeps a copy of the checked links so that Cancel can restore them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Media;
using DevExpress.Mvvm;
using DevExpress.Xpf.Scheduling;
using Priletra.life.data.EntityClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Types.Attributes;
using ViewModelBase = Raldero.Components.UI.ViewModelBase;

namespace Priletra.life
{
    public class CategoryViewViewModel : ViewModelBase
    {
        /// <summary>
        /// Menu contents, mixing command items, separators and category entries. UpdateMenuItems
        /// appends to it and ClearMenuItems empties it, so the two must alternate.
        /// </summary>
        public ObservableCollection<ViewModelBase> EditableItems { get; set; } = new ObservableCollection<ViewModelBase>();
        public ObservableCollection<CategoryEntryViewModel> EditableWindowItems { get; set; } = new ObservableCollection<CategoryEntryViewModel>();
        private readonly RelayCommand CancelCommand;
        /// <summary>
        /// A copy of the checked links, taken when the dialog opens and reset to null when it
        /// returns. RejectChanges relies on it being set.
        /// </summary>
        private List<EntryBaseCategoryLinks> OriginalCheckedEntries;
        private CategoryDisplayViewModel[] smallCategories;

        /// <summary>
        /// The third dialog button, offered only when ShowEditAllButton is true; it navigates to
        /// the options page that edits the marking definitions.
        /// </summary>
        private readonly GlyphUiCommand EditCategoriesDialogCommand = new GlyphUiCommand("QlYellowDark", "White", "tool-pencil-filled-small")
        {
            Caption = "Verfügbare Markierungen bearbeiten",
            IsCancel = false,
            IsDefault = false,
            Command = new RelayCommand(_ =>
            {
                MainModule.NavigateTo(typeof(Priletra.life.Options.PredefinedDataPage),
                    new object[] { typeof(Priletra.life.Options.MarkierungenView) },
                    "Markierungen", true);
            }),
        };

        /// <summary>
        /// Has no Command attached, so pressing OK keeps whatever the entries changed while the
        /// dialog was open.
        /// </summary>
        private readonly UICommand OkDialogCommand = new UICommand
        {
            Id = MessageResult.OK,
            Caption = "Ok",
            IsCancel = false,
            IsDefault = true,
        };

        /// <summary>
        /// Its Command is attached in ShowCategoryDialog, where it triggers RejectChanges.
        /// </summary>
        private readonly UICommand CancelDialogCommand = new UICommand
        {
            Id = MessageResult.Cancel,
            Caption = "Abbrechen",
            IsCancel = false,
            IsDefault = false,
        };

        private CategorySelectionModes _SelectionMode = CategorySelectionModes.Multiple;

        /// <summary>
        /// These are static, so every view model shares the same instances. Their Parent is reset
        /// in UpdateStaticItems each time a menu opens, making the item point to the view model
        /// whose menu is showing.
        /// </summary>
        private static readonly CategoryCommandEntryViewModel ClearCategoriesItem =
            new CategoryCommandEntryViewModel("Alle Markierungen entfernen", CategoryCommandTypes.Delete);
        private static readonly CategoryCommandEntryViewModel ShowAllCategoriesItem =
            new CategoryCommandEntryViewModel("Alle Markierungen...", CategoryCommandTypes.Window);
        private static readonly CategoryCommandEntryViewModel CloseCategoriesItem =
            new CategoryCommandEntryViewModel("Menü schließen", CategoryCommandTypes.Close);
        private static readonly CategorySeperatorEntryViewModel SeperatorTopItem = new CategorySeperatorEntryViewModel();
        private static readonly CategorySeperatorEntryViewModel SeperatorBottomItem = new CategorySeperatorEntryViewModel();

        public CategoryViewViewModel()
        {
            CancelCommand = new RelayCommand(_ => RejectChanges());
        }
        public CategoryDisplayViewModel[] Categories
        {
            get { return GetValue<CategoryDisplayViewModel[]>(nameof(Categories)); }
            set { SetValue(value, nameof(Categories)); }
        }

        public CategoryDisplayViewModel[] SelectedCategories
        {
            get { return GetValue<CategoryDisplayViewModel[]>(nameof(SelectedCategories)); }
            set { SetValue(value, nameof(SelectedCategories)); }
        }

        public IList<EntryBaseCategoryLinks> CheckedCategories
        {
            get { return GetValue<IList<EntryBaseCategoryLinks>>(nameof(CheckedCategories)); }
            set { SetValue(value, nameof(CheckedCategories)); }
        }

        public AppointmentLabelItem CheckedCategory
        {
            get { return GetValue<AppointmentLabelItem>(nameof(CheckedCategory)); }
            set { SetValue(value, OnCheckedCategoryChanged, nameof(CheckedCategory)); }
        }

        private void OnCheckedCategoryChanged() => UpdateCheckedCategoryAction?.Invoke();        

        // set by the category combo box while its list is open
        public bool IsPopupOpened
        {
            get { return GetValue<bool>(nameof(IsPopupOpened)); }
            set { SetValue(value, nameof(IsPopupOpened)); }
        }

        public CategorySelectionModes SelectionMode
        {
            get { return _SelectionMode; }
            set
            {
                _SelectionMode = value;
                // In Single mode a click in the submenu closes it, because there is nothing
                // further to tick.
                CloseSubMenuOnClick = _SelectionMode == CategorySelectionModes.Single;
                Changed("SelectionMode");
            }
        }

        public CategoryDisplayViewModel[] SmallCategories
        {
            get
            {
                return smallCategories;
            }
        }

        public double MaxWidth
        {
            get
            {
                return SmallCategories == null || SmallCategories.Length == 1 ? 16 : 16;
            }
        }
        [DontShowInReport]
        public LinearGradientBrush DisplayGradient
        {
            get { return GetValue<LinearGradientBrush>(nameof(DisplayGradient)); }
            set { SetValue(value, nameof(DisplayGradient)); }
        }

        public bool CloseSubMenuOnClick { get; set; }
        /// <summary>
        /// Read from App.Settings on every access, so a changed setting takes effect at the next
        /// menu opening.
        /// </summary>
        private int MaxMenuItemCount => App.Settings.MaxCategoryCount;
        private bool ShowInstantDialog => App.Settings.ShowInstantCategoryDialog;
        public bool ShowEditAllButton { get; set; }
        public Action UpdateCheckedCategoryAction { get; set; }
        protected override bool ChangeTrackingEnabled => false;

        internal void RegisterDialogService(DevExpress.Xpf.Core.DialogService CategoryDialogService)
        {
            ServiceContainer.RegisterService(CategoryDialogService);
        }

        /// <summary>
        /// Only categories with ID greater than 0 get an entry. After the modal call returns, the
        /// entries and the copy of the checked links are discarded, so every opening starts fresh.
        /// If CheckedCategories is null, the copy is null too.
        /// </summary>
        public void ShowCategoryDialog()
        {
            foreach(var item in Categories.Where(x => x.ID > 0))
            {
                EditableWindowItems.Add(new CategoryEntryViewModel { Category = item, Parent = this });
            }
            OriginalCheckedEntries = CheckedCategories?.ToList();
            CancelDialogCommand.Command = CancelCommand;
            UICommand[] Commands;
            if(ShowEditAllButton)
                Commands = new[] { OkDialogCommand, CancelDialogCommand, EditCategoriesDialogCommand };
            else
                Commands = new[] { OkDialogCommand, CancelDialogCommand };
            DialogService.ShowDialog(Commands, "Markierungen", EditableWindowItems);
            EditableWindowItems.Clear();
            OriginalCheckedEntries = null;
        }

        /// <summary>
        /// Restores the list in place in two passes. Example: original {A,B}, current {B,C}; the
        /// first pass adds A, giving {B,C,A}, and the second removes C, giving {B,A}. Order may
        /// therefore differ from the original. ToList lets items be removed during the loop, and in
        /// Single mode nothing is reverted.
        /// </summary>
        private void RejectChanges()
        {
            if(SelectionMode != CategorySelectionModes.Single)
            {
                foreach(var item in OriginalCheckedEntries)
                {
                    if(!CheckedCategories.Contains(item))
                        CheckedCategories.Add(item);
                }
                foreach(var item in CheckedCategories.ToList())
                {
                    if(!OriginalCheckedEntries.Contains(item))
                        CheckedCategories.Remove(item);
                }
            }
        }

        private void UpdateStaticItems()
        {
            ClearCategoriesItem.Parent = this;
            ShowAllCategoriesItem.Parent = this;
        }

        /// <summary>
        /// With no Categories the menu opens empty. With the instant-dialog setting, the dialog is
        /// shown instead and e.Cancel stops the menu from opening.
        /// </summary>
        internal void PopupMenuOpening(CancelEventArgs e)
        {
            if(Categories != null)
            {
                if(ShowInstantDialog)
                {
                    ShowCategoryDialog();
                    e.Cancel = true;
                    return;
                }
                UpdateStaticItems();
                UpdateMenuItems(Categories);
            }
        }

        /// <summary>
        /// Appends clear, separator, up to MaxMenuItemCount entries with ID greater than 0,
        /// separator, show-all and close. Example: a limit of 3 with 5 positive IDs gives 8 items.
        /// The parameter hides the Categories property.
        /// </summary>
        private void UpdateMenuItems(IEnumerable<CategoryDisplayViewModel> Categories)
        {
            EditableItems.Add(ClearCategoriesItem);
            EditableItems.Add(SeperatorTopItem);
            foreach(var item in Categories.Where(x => x.ID > 0).Take(MaxMenuItemCount))
            {
                EditableItems.Add(new CategoryEntryViewModel { Category = item, Parent = this });
            }
            EditableItems.Add(SeperatorBottomItem);
            EditableItems.Add(ShowAllCategoriesItem);
            EditableItems.Add(CloseCategoriesItem);
        }

        internal void UpdateSelection()
        {
            // Only the first MaxMenuItemCount category rows of EditableItems are refreshed.
            foreach(var item in EditableItems.OfType<CategoryEntryViewModel>().Take(MaxMenuItemCount).ToArray())
            {
                item.Changed("IsSelected");
            }
            // Null window entries are skipped. SelectedCategories is recomputed after the
            // IsSelected notifications.
            foreach(var item in EditableWindowItems.Where(x => x != null).ToArray())
            {
                item.Changed("IsSelected");
            }
            UpdateTags();
        }

        internal void ClearMenuItems()
        {
            EditableItems.Clear();
        }

        internal void ClearSelectedCategories()
        {
            // In Single mode, setting null also fires UpdateCheckedCategoryAction, which clears
            // the owning control's value.
            if(SelectionMode == CategorySelectionModes.Single)
            {
                CheckedCategory = null;
            }
            else
            {
                CheckedCategories.Clear();
            }
            UpdateAllTags();
        }

        /// <summary>
        /// Categories is copied into an array, while TagLinks becomes CheckedCategories. With
        /// supportUpdateAction, the source receives UpdateAllTags so it can refresh this display
        /// after its tags change.
        /// </summary>
        public void Initialize(ISupportsTags markierungVm, bool supportUpdateAction = false)
        {
            Categories = markierungVm.AvailableTags.ToArray();
            CheckedCategories = markierungVm.TagLinks;
            UpdateAllTags();
            if(supportUpdateAction)
                markierungVm.UpdateTagsAction = UpdateAllTags;
        }

        internal void UpdateAllTags()
        {
            UpdateTags();
            UpdateSmallTags();
        }

        private void InitializeCategories(EntryCategories[] categories)
        {
            ApplyAvailableCategories(categories);
        }

        internal void UpdateTags()
        {
            // In non-Single modes, Initialize (or another assignment of CheckedCategories) must
            // come first, otherwise this throws.
            if(SelectionMode != CategorySelectionModes.Single && CheckedCategories == null)
                throw new InvalidOperationException("Call ReadCategories before Update");
            if(SelectionMode == CategorySelectionModes.Single)
            {
                // Id is cast to int and matched against the category IDs; if nothing matches, the
                // result is empty.
                if(CheckedCategory != null)
                    SelectedCategories = Categories.Where(x => x.ID == (int)CheckedCategory.Id).ToArray();
                else
                    SelectedCategories = Array.Empty<CategoryDisplayViewModel>();
            }
            else
            {
                // An inner join: links whose CategoryID has no category are dropped, and a
                // category linked twice appears twice. The result is sorted by Bezeichnung, e.g.
                // links to "Zoo" and "Arbeit" give [Arbeit, Zoo].
                SelectedCategories = CheckedCategories
                    .Join(Categories, e => e.CategoryID, c => c.ID, (e, c) => new { e, c })
                    .OrderBy(a => a.c.Bezeichnung)
                    .Select(a => a.c)
                    .ToArray();
            }
            RaisePropertiesChanged("EntryCategories");
        }

        private void ApplyAvailableCategories(EntryCategories[] categories)
        {
            Categories = categories.Select(c => new CategoryDisplayViewModel(c)).ToArray();
        }

        internal void UpdateSmallTags()
        {
            ApplySmallCategories();
            RaisePropertiesChanged("SmallCategories", "MaxWidth");
        }

        private void ApplySmallCategories()
        {
            // Takes up to the first five selected categories. Widths are written onto these
            // category objects themselves, not onto copies.
            var displayItems = SelectedCategories
                .Take(5)
                .ToArray();

            // Example: three selected items each get width 6.
            var itemWidth = GetCategoryWidth(displayItems.Length);

            foreach(var category in displayItems)
                category.Width = itemWidth;

            // With nothing selected, one grey placeholder of width 10 is shown, so the strip and
            // the brush are never empty.
            smallCategories = displayItems.Any() ? displayItems : new[] 
            {
                new CategoryDisplayViewModel
                {
                    Color = "#FFdadada",
                    Width = 10
                }
            };

            DisplayGradient = CreateDisplayGradient(smallCategories);
        }

        /// <summary>
        /// Each color gets an equal band with two stops of the same color, giving hard edges
        /// instead of blends. Example: 3 colors give bands 0–1/3, 1/3–2/3 and 2/3–1. A null
        /// conversion result falls back to white before theming. Freeze makes the brush read-only
        /// and usable across threads.
        /// </summary>
        public static LinearGradientBrush CreateDisplayGradient(CategoryDisplayViewModel[] markierungen)
        {
            GradientStopCollection collection = new GradientStopCollection();
            double offset = 0.0;
            var final = markierungen.Length;
            for(var i = 0; i < final; i++)
            {
                var color = (Color)(ColorConverter.ConvertFromString(markierungen[i].Color) ?? Colors.White);
                var themedColor = Raldero.Components.Media.ColorHelper.GetThemedColor(color, App.IsInDarkTheme());
                var gradient = (i + 1) / (double)final;
                collection.Add(new GradientStop(themedColor, offset));
                collection.Add(new GradientStop(themedColor, gradient));
                offset = gradient;
            }
            var result = new LinearGradientBrush(collection, new System.Windows.Point(0, 0.5), new System.Windows.Point(1, 0.5));
            result.Freeze();
            return result;
        }

        /// <summary>
        /// Fewer items get wider bars. Any count above 4 falls to the default of 4; since callers
        /// take at most 5 items, that means exactly 5 here.
        /// </summary>
        private double GetCategoryWidth(int count)
        {
            switch(count)
            {
                case 1:
                    return 10;
                case 2:
                    return 8;
                case 3:
                    return 6;
                case 4:
                    return 5;
                default:
                    return 4;
            }
        }
    }
}
