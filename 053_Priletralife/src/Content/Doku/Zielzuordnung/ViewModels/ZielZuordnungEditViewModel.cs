/*
 * Lets the user choose which parent entries (planning entries, agreements, fine goals) an item is
 * assigned to. Initialize must come first: it sets the item and forces the next LoadData to fetch.
 * The first load gets parents and all existing links from EntryLinksController and wraps each
 * parent in a selectable row, preselected from links or the item's preselection. It then nests
 * rows into a tree: planning entries hold linked agreements or fine goals, and agreements hold
 * linked fine goals. Later loads only revert the rows' selection. AcceptChanges writes the chosen
 * parents back to the item; saving does nothing here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Priletra.life.Content.Doku.Zielzuordnung;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Enums;
using Raldero.Infrastructure.Messages;
using Priletra.life.Content.Doku.Zielzuordnung.Controllers;
using Priletra.life.Content.Doku.Zielzuordnung.Models;
using Priletra.life.data.TypedViewClasses;
using Priletra.life.Ziele;
using Raldero.Types.Enums;

namespace Priletra.life.Content.Doku.Zielzuordnung.ViewModels
{
    public class ZielZuordnungEditViewModel : ListDataItemsViewModel<ZielZuordnungViewModel>
    {
        /// <summary>
        /// Resolved once from the application's service container when the view model is
        /// constructed.
        /// </summary>
        private EntryLinksController Controller;

        public ZielZuordnungEditViewModel()
        {
            Controller = App.Host.Services.GetService<EntryLinksController>();
        }

        public IZuordnungableItem AssociatedItem
        {
            get => GetValue<IZuordnungableItem>();
            private set => SetValue(value);
        }

        /// <summary>
        /// Clearing IsLoaded makes the next LoadData fetch afresh for the new item instead of
        /// reverting the old rows.
        /// </summary>
        internal void Initialize(IZuordnungableItem item)
        {
            AssociatedItem = item;
            IsLoaded = false;
        }

        /// <summary>
        /// Holds every row regardless of nesting, so selections inside children are still seen. It
        /// is filled only by a completed load, which AcceptChanges relies on.
        /// </summary>
        private List<ZielZuordnungViewModel> FlatParents;
        private bool IsLoaded;

        public void AcceptChanges()
        {
            // The filter is materialised before the loop, so HasChanges is not re-evaluated while
            // AcceptValues runs.
            foreach (var parent in FlatParents.Where(x => x.HasChanges).ToArray())
            {
                parent.AcceptValues();
            }

            var selectedParents = FlatParents.Where(x => x.IsSelected)
                .ToArray();
            var textLines = selectedParents.Select(x => x.Data.DisplayText)
                .ToArray();

            // The item receives (id, entry type) pairs, because an id alone does not identify a
            // parent across entry types.
            AssociatedItem.EditedParents = selectedParents
                .Select(x =>
                    (x.Data.Id, x.Data.EntryType)
                )
                .ToArray();
            // One line per selected parent, in the order the controller returned the parents.
            AssociatedItem.ParentItemsDisplayText = string.Join(Environment.NewLine, textLines);
        }


        /// <summary>
        /// A repeat load discards unaccepted edits by restoring each row's original values, without
        /// querying again. IsLoaded is set only after success, so a failed fetch is retried on the
        /// next load. The finally block clears the busy state even when a fetch throws.
        /// </summary>
        public override async void LoadData(LoadEventMessage data)
        {
            if (IsLoaded)
            {
                foreach (var item in FlatParents)
                {
                    item.RestoreOriginalValues();
                }

                return;
            }

            SetBusy("Ziele werden abgerufen...");

            try
            {
                var parentArray = await Controller.GetParentsAsync(AssociatedItem, false);

                var itemViewModels = await PrepareItemsAsync(parentArray);

                Items = new(itemViewModels);

                IsLoaded = true;
            }
            finally
            {
                ClearBusy();
            }
        }

        /// <summary>
        /// Loads are refused while busy, so a second async load cannot overlap a running one.
        /// </summary>
        public override bool LoadDataRequested(LoadEventMessage data)
            => !IsBusy;

        /// <summary>
        /// Nothing is persisted here; the selection reaches the item only through AcceptChanges.
        /// </summary>
        public override bool SaveDataRequested(SaveEventMessage data) => true;

        public override bool SaveData(SaveEventMessage data) => true;

        /// <summary>
        /// FlatParents must be built before the two Process steps, which read it. Example: P
        /// (Planung), L (Plan), F1 and F2 (Feinziel), with links P→L and L→F1. P gets [L] and L
        /// gets [F1]. The result becomes [P, L], then [P, L, F1, F2] once fine goals are added,
        /// then [P, F2] after the rows used as children are removed.
        /// </summary>
        private async Task<ZielZuordnungViewModel[]> PrepareItemsAsync(ParentDataViewModel[] items)
        {
            var teilnahmeverlaufId = AssociatedItem.TeilnahmeverlaufId;

            var links = await Controller.GetAllEntryLinkDataAsync(teilnahmeverlaufId, false);
            FlatParents = [];
            CreateZielZuordnungen(items, links, FlatParents);

            var result = new List<ZielZuordnungViewModel>();
            var usedAsChildren = new List<ZielZuordnungViewModel>();

            ProcessPlanungChildren(FlatParents, links, usedAsChildren, result);
            ProcessZielvereinbarungChildren(FlatParents, links, usedAsChildren, result);

            result.AddRange(FlatParents
                .Where(x => x.Data.Modus == DokuModus.Feinziel)
            );

            foreach (var child in usedAsChildren)
            {
                if (result.Contains(child))
                {
                    result.Remove(child);
                }
            }


            // OrderBy is stable, so rows of the same mode keep their insertion order. Modes are
            // ordered by their enum values.
            return result.OrderBy(x => x.Data.Modus)
                .ToArray();
        }

        /// <summary>
        /// Each agreement row takes as children the fine-goal rows whose id is the child of a link
        /// from this agreement (specific type LuvPlan, child type MP). Each agreement row is also
        /// added to the top level, to be pruned later if it is itself a child.
        /// </summary>
        private void ProcessZielvereinbarungChildren(List<ZielZuordnungViewModel> parents, EntryLinkDataViewModel[] existingLinks, List<ZielZuordnungViewModel> usedAsChildren, List<ZielZuordnungViewModel> result)
        {
            foreach (var item in parents.Where(x => x.Data.Modus == DokuModus.Plan))
            {
                var selectedChildLinksBase = existingLinks
                    .Where(x =>
                        {
                            return x.SpecificParentEntryType is SpecificEntryType.LuvPlan &&
                                   x.ParentEntryId == item.Data.Id &&
                                   x.ChildEntryType == EntryType.MP;
                        }
                    );
                var selectedChildLinks = selectedChildLinksBase
                    .ToArray();
                var childLinkIds = selectedChildLinks
                    .Select(x => x.ChildEntryId)
                    .ToArray();

                item.Children = parents
                    .Where(x => x.Data.Modus == DokuModus.Feinziel && childLinkIds.Contains(x.Data.Id))
                    .ToArray();

                usedAsChildren.AddRange(item.Children);
                result.Add(item);
            }
        }

        /// <summary>
        /// Each planning row takes as children the agreement or fine-goal rows whose id is the
        /// child of a link from this entry (specific type MP, child type MP or LUV). Candidates are
        /// matched by id, with Modus limiting which rows qualify.
        /// </summary>
        private void ProcessPlanungChildren(List<ZielZuordnungViewModel> parents, EntryLinkDataViewModel[] existingLinks, List<ZielZuordnungViewModel> usedAsChildren, List<ZielZuordnungViewModel> result)
        {
            foreach (var item in parents.Where(x => x.Data.Modus == DokuModus.Planung))
            {
                var selectedChildLinks = existingLinks
                    .Where(x =>
                        {
                            var result = x.SpecificParentEntryType is SpecificEntryType.MP &&
                                         x.ParentEntryId == item.Data.Id;
                            if (result)
                            {
                                result &= x.ChildEntryType switch
                                {
                                    EntryType.MP => true,
                                    EntryType.LUV => true,
                                    _ => false,
                                };
                            }

                            return result;
                        }
                    ).ToArray();
                var childLinkIds = selectedChildLinks
                    .Select(x => x.ChildEntryId)
                    .ToArray();

                item.Children = parents
                    .Where(x => x.Data.Modus is DokuModus.Plan or DokuModus.Feinziel &&
                                childLinkIds.Contains(x.Data.Id)
                    )
                    .ToArray();

                usedAsChildren.AddRange(item.Children);
                result.Add(item);
            }
        }

        private void CreateZielZuordnungen(ParentDataViewModel[] items, EntryLinkDataViewModel[] existingLinks, List<ZielZuordnungViewModel> parents)
        {
            foreach (var item in items)
            {
                // A row starts selected if a stored link runs from this parent to the associated
                // item, matching both type and id, or if the item's preselection names it. Because
                // && binds tighter than ||, the null check guards only the preselection test.
                var isSelected = existingLinks.Any(x => x.ParentEntryType == item.EntryType &&
                                                        x.ParentEntryId == item.Id &&
                                                        x.ChildEntryType == AssociatedItem.ItemType &&
                                                        (x.ChildEntryId == AssociatedItem.Id)
                ) || AssociatedItem.PreselectedParents != null &&
                    AssociatedItem.PreselectedParents.Any(
                        x =>
                            x.ParentType == item.EntryType &&
                                x.ParentId == item.Id
                    );

                // The model keeps the starting selection, which the row reads and later restores.
                var relation = new ZielZuordnungModel(isSelected);
                var entry = new ZielZuordnungViewModel(this, item, relation);
                parents.Add(entry);
            }
        }
    }
}
