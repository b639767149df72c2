/*
 * Lets the user edit which parent entries an item is linked to. Initialize must run first: it
 * stores the item, copies its display links into an observable list, and sets which add buttons
 * show from the item's mode. Opening the picker sends a load message carrying a mode. LoadData
 * then fetches the parents of that mode and marks each as selected if it is already linked or
 * preselected. Each change to the display list writes the parent keys back to the item's
 * EditedParents, and AcceptChanges appends the picked entries to that list.
 */
using System.ComponentModel.DataAnnotations;
using DevExpress.Mvvm.DataAnnotations;
using Microsoft.Extensions.DependencyInjection;
using Priletra.life.Content.Doku.Zielzuordnung.Controllers;
using Priletra.life.Content.Doku.Zielzuordnung.Models;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Enums;
using Raldero.Infrastructure.Messages;
using Raldero.Types.Enums;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Priletra.life.Content.Doku.Zielzuordnung.ViewModels
{
    public class ZuordnungTokenEditViewModel : ListDataItemsViewModel<ZielZuordnungViewModel>
    {
        #region Fields

        /// <summary>
        /// Resolved from the host's service container; GetService returns null if the controller is
        /// not registered.
        /// </summary>
        EntryLinksController Controller;

        /// <summary>
        /// Both popup callbacks are supplied by Initialize and stay null until then.
        /// </summary>
        Action OpenPopupAction;

        Action ClosePopupAction;

        #endregion

        #region ctor

        public ZuordnungTokenEditViewModel()
        {
            Controller = App.Host.Services.GetService<EntryLinksController>();

            OpenSelectableItemsCommand = new((e) => OpenSelectableItemsCommandExecuted(e));

            DirectOpenCommand = new((e) => DirectOpenCommandExecuted(e));

            SelectCommand = new((e) => SelectCommandExecuted(e));

            RemoveSelectedItemCommand = new((e) => RemoveSelectedItemCommandExecuted(e));
        }

        #endregion

        #region Notification properties


        [Display(AutoGenerateField = false)]
        public bool IsAddPlanungsschrittVisible
        {
            get => GetValue<bool>(nameof(IsAddPlanungsschrittVisible));
            private set => SetValue(value, nameof(IsAddPlanungsschrittVisible));
        }


        [Display(AutoGenerateField = false)]
        public bool IsAddZvVisible
        {
            get => GetValue<bool>(nameof(IsAddZvVisible));
            private set => SetValue(value, nameof(IsAddZvVisible));
        }


        [Display(AutoGenerateField = false)]
        public bool IsAddFeinzielVisible
        {
            get => GetValue<bool>(nameof(IsAddFeinzielVisible));
            private set => SetValue(value, nameof(IsAddFeinzielVisible));
        }

        [Display(AutoGenerateField = false)]
        public IZuordnungableItem AssociatedItem
        {
            get => GetValue<IZuordnungableItem>(nameof(AssociatedItem));
            private set => SetValue(value, nameof(AssociatedItem));
        }

        [Display(AutoGenerateField = false)]
        public ZielZuordnungViewModel[] SelectableItems
        {
            get => GetValue<ZielZuordnungViewModel[]>(nameof(SelectableItems));
            private set => SetValue(value, nameof(SelectableItems));
        }

        [Display(AutoGenerateField = false)]
        public ObservableCollection<EntryLinkDataViewModel> SelectedDisplayItems
        {
            get => GetValue<ObservableCollection<EntryLinkDataViewModel>>(nameof(SelectedDisplayItems));
            private set => SetValue(value, nameof(SelectedDisplayItems));
        }


        /// <summary>
        /// Computed rather than stored, so it has to be raised by hand after the collection is
        /// replaced or changed.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public bool HasSelectedDisplayItems => SelectedDisplayItems != null && SelectedDisplayItems.Any();


        private void SelectedZuordnungenChanged(object? sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Rebuilds the whole array from the current list on every change, as (id, type) pairs
            // in display order.
            AssociatedItem.EditedParents = SelectedDisplayItems.Select((x) => (x.ParentEntryId, x.ParentEntryType)).ToArray();

            RaisePropertyChanged(nameof(HasSelectedDisplayItems));
        }

        #endregion

        #region Commands

        public RelayCommand SelectCommand { get; }
        private void SelectCommandExecuted(object? parameter)
        {
            // With no selection the command does nothing and the popup stays open.
            if (SelectedItem != null)
            {
                ClosePopupAction.Invoke();
            }
        }

        public RelayCommand<CancelEventArgs> DirectOpenCommand { get; }
        private void DirectOpenCommandExecuted(CancelEventArgs e)
        {
            // When only the Planungsschritt button is visible, the default opening is cancelled
            // and the picker loads Ziel entries directly.
            if (IsAddPlanungsschrittVisible == true && IsAddZvVisible == false && IsAddFeinzielVisible == false)
            {
                e.Cancel = true;
                OpenSelectableItemsCommandExecuted(DokuModus.Ziel);
            }
        }

        public RelayCommand<DokuModus> OpenSelectableItemsCommand { get; }
        private void OpenSelectableItemsCommandExecuted(DokuModus parameter)
        {
            var msg = new LoadEventMessage(this, LoadReasons.LinkItems, parameter);
            RequestLoadDataAsync(msg);

            // The popup opens as soon as the load request is issued; the request is not awaited
            // here.
            OpenPopupAction?.Invoke();
        }


        public RelayCommand<EntryLinkDataViewModel> RemoveSelectedItemCommand { get; }
        private void RemoveSelectedItemCommandExecuted(EntryLinkDataViewModel item)
        {
            // The removal fires CollectionChanged, which updates EditedParents on the item.
            SelectedDisplayItems.Remove(item);
        }

        #endregion

        internal void Initialize(IZuordnungableItem item, Action openPopupAction, Action closePopupAction)
        {
            AssociatedItem = item;

            // Copies the item's links into a new collection, or starts empty when the item has
            // none.
            SelectedDisplayItems = item.DisplayItems != null ? new(item.DisplayItems) : new();
            // Subscribed after the copy, so the initial fill does not overwrite EditedParents.
            SelectedDisplayItems.CollectionChanged += SelectedZuordnungenChanged;


            RaisePropertyChanged(nameof(HasSelectedDisplayItems));

            // Each flag is true only when the mode is strictly above the named level, so a mode
            // equal to Zielvereinbarung leaves IsAddFeinzielVisible false.
            EvaluateControlState(item.DokuMode);

            OpenPopupAction = openPopupAction;
            ClosePopupAction = closePopupAction;
        }

        private void EvaluateControlState(DokuModus itemDokuMode)
        {
            IsAddPlanungsschrittVisible = itemDokuMode > DokuModus.Ziel;
            IsAddZvVisible = itemDokuMode > DokuModus.Planungsschritt;
            IsAddFeinzielVisible = itemDokuMode > DokuModus.Zielvereinbarung;
        }


        public void AcceptChanges()
        {
            // Works on a snapshot of the selection. Each Add fires CollectionChanged, so
            // EditedParents is rebuilt once per added entry.
            foreach (var item in SelectedItems.ToArray())
            {
                var itemVm = new EntryLinkDataViewModel(item.CreateEntryLinkModel());

                SelectedDisplayItems.Add(itemVm);
            }
        }


        public override async void LoadData(LoadEventMessage data)
        {
            // The mode arrives in the message built by OpenSelectableItemsCommandExecuted.
            var loadForType = (DokuModus)data.Parameters;

            SetBusy("Ziele werden abgerufen...");

            try
            {
                // Only parents whose Modus equals the requested mode are kept.
                var items = (await Controller.GetParentsAsync(AssociatedItem, false)).Where((x) => x.Modus == loadForType).ToArray();
                var preparedItems = await PrepareItemsAsync(items);

                // Items holds every parent of this mode, including parents already shown in the
                // display list.
                Items = new(preparedItems);

                // Hides parents already shown; for example, a displayed link with parent id 5 and
                // type X removes the parent with Id 5 and EntryType X.
                SelectableItems = Items.Where((x) => SelectedDisplayItems.Any((y) => y.ParentEntryType == x.Data.EntryType && y.ParentEntryId == x.Data.Id) == false).ToArray();
            }
            catch (Exception ex)
            {
                // A failed load leaves the picker with its previous content; a later load may retry.
                Log.Info($"{GetType().Name}::{nameof(LoadData)} - Exception: {ex.Message}");
            }
            finally
            {
                ClearBusy();
            }
        }

        /// <summary>
        /// Refuses a new load while one is running, so reopening the picker during a fetch starts
        /// nothing.
        /// </summary>
        public override bool LoadDataRequested(LoadEventMessage data) => IsBusy == false;

        /// <summary>
        /// Saving accepts and does nothing, because edits reach the item through EditedParents.
        /// </summary>
        public override bool SaveDataRequested(SaveEventMessage data) => true;

        public override bool SaveData(SaveEventMessage data) => true;


        async Task<ZielZuordnungViewModel[]> PrepareItemsAsync(ParentDataViewModel[] items)
        {
            // Loads all links of the Teilnahmeverlauf once, so each parent is checked against the
            // same set.
            var existingLinks = await Controller.GetAllEntryLinkDataAsync(AssociatedItem.TeilnahmeverlaufId, false);

            return CreateZielZuordnungen(items, existingLinks).ToArray();
        }

        IEnumerable<ZielZuordnungViewModel> CreateZielZuordnungen(ParentDataViewModel[] items, EntryLinkDataViewModel[] existingLinks)
        {
            foreach (var item in items)
            {
                // A parent counts as selected if a stored link joins it to exactly this item,
                // matching both type and id on each side. It also counts if PreselectedParents
                // lists it, with Item1 as the id and Item2 as the type.
                var isSelected = existingLinks.Any((x) => x.ParentEntryType == item.EntryType && x.ParentEntryId == item.Id && x.ChildEntryType == AssociatedItem.ItemType && x.ChildEntryId == AssociatedItem.Id) == true || (AssociatedItem.PreselectedParents != null && AssociatedItem.PreselectedParents.Any((x) => x.Item2 == item.EntryType && x.Item1 == item.Id));

                // Runs lazily and is consumed by ToArray in PrepareItemsAsync, so AssociatedItem
                // is read during that call.
                yield return new ZielZuordnungViewModel(null, item, new(isSelected));
            }
        }
    }
}
