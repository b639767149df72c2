/*
 * Builds the hub's tree of documentation entries for the participant in Parent.ActiveTn. LoadData
 * prepares the controllers, and LoadDataAsync then reads planning steps and goal agreements from
 * the database and gathers the controllers' items. It wraps every entry in a HubItemViewModel and
 * uses the stored entry links to hang child entries under Planung, Zielvereinbarung and Feinziel
 * parents. Entries placed as children are dropped from the top level, and the rest becomes Items.
 */
using Microsoft.EntityFrameworkCore;
using Raldero.Infrastructure.Messages;
using Priletra.life.Content.Doku.Feinziele.Controller;
using Priletra.life.Content.Doku.Interfaces;
using Priletra.life.Content.Doku.Praktika.Controller;
using Priletra.life.Content.Doku.Unterrichte;
using Priletra.life.Content.Ziele;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.TypedViewClasses;

namespace Priletra.life.Content.Doku.Overview.ViewModels
{
    public class HubDataViewModel : Raldero.Infrastructure.BaseClasses.ListDataItemsViewModel<HubItemViewModel>
    {
        readonly HubViewModel Parent;
        /// <summary>
        /// Stays null until the first LoadData and is reused after that, so each controller's
        /// adapter lives as long as this view model.
        /// </summary>
        List<IDataControllerBase<IDokuDataItem>>? Controllers;

        public HubDataViewModel(HubViewModel parent)
        {
            Parent = parent;
        }

        public override void LoadData(LoadEventMessage data)
        {
            // Must run before LoadDataAsync, because that method dereferences Controllers with the
            // null-forgiving operator.
            InitializeControllers(Parent.ActiveTn, ()=>Parent.DialogService);

            // This is an async void call that is not awaited. It returns to this method once
            // LoadDataAsync reaches its first incomplete await, and Items is assigned later.
            LoadDataAsync(data);

            Parent.ClearBusy();
        }

        async void LoadDataAsync(LoadEventMessage data)
        {
            // The context is disposed when LoadDataAsync ends, after all queries and the link
            // read.
            await using QlDataContext db = ConnectionManager.NewDataContext();

            List<IDokuDataItem> allItems = new();

            // 1. Lade alle Datensätze

            allItems.AddRange(
                (await db.MassnahmeplanungTn
                .AsNoTracking()
                .Where(x =>
                    x.TeilnahmeverlaufID == Parent.ActiveTn.ID &&
                    !x.TechDaten!.Geloescht)
                .ToArrayAsync())
                .Select(x => new PlanungsschrittViewModel(x, []))
                .ToArray());

            allItems.AddRange(
                (await db.Zielvereinbarungen
                .AsNoTracking()
                .Where(x =>
                    x.TeilnahmeverlaufID == Parent.ActiveTn.ID &&
                    !x.TechDaten!.Geloescht)
                .ToArrayAsync())
                .Select(x => new ZielvereinbarungViewModel(x))
                .ToArray());

            // Starts every controller's load at once. WhenAll returns the result lists in
            // controller order, and SelectMany flattens them into allItems.
            allItems.AddRange(
                (await Task.WhenAll(
                    Controllers!
                        .Select(x => x.LoadDataAsync(data))))
                .SelectMany(list => list));

            // Links are matched only by participant. The type and id checks in ProcessChildrenCore
            // decide which links apply.
            EntryLinkData[] links = await db.EntryLinksData
                .AsNoTracking()
                .Where(x =>
                    x.TeilnahmeverlaufId == (int?)Parent.ActiveTn.ID
                )
                .ToArrayAsync();

            List<HubItemViewModel> items = allItems
                .Select(x=>new HubItemViewModel(x))
                .ToList();

            // One list is shared across all three passes, so it collects every entry placed under
            // any parent.
            List<HubItemViewModel> usedAsChildren = new();

            ProcessPlanungChildren(items, links, usedAsChildren);
            ProcessZielvereinbarungChildren(items, links, usedAsChildren);
            ProcessFeinzieleChildren(items, links, usedAsChildren);

            // Entries are removed only after all passes. A Feinziel placed under a
            // Zielvereinbarung can therefore still gain its own children in the Feinziel pass.
            // Remove drops only the first match, and later repeats fail Contains.
            foreach (HubItemViewModel vm in usedAsChildren)
            {
                if (items.Contains(vm))
                    items.Remove(vm);
            }

            Items = new(items);
        }

        void ProcessPlanungChildren(List<HubItemViewModel> hubItems, EntryLinkData[] links, List<HubItemViewModel> usedAsChildren)
        {
            ProcessChildrenCore<PlanungsschrittViewModel>(hubItems, links, usedAsChildren, Raldero.Enums.SpecificEntryType.Planung);
        }
        void ProcessZielvereinbarungChildren(List<HubItemViewModel> hubItems, EntryLinkData[] links, List<HubItemViewModel> usedAsChildren)
        {
            ProcessChildrenCore<ZielvereinbarungViewModel>(hubItems, links, usedAsChildren, Raldero.Enums.SpecificEntryType.Zielvereinbarung);
        }
        void ProcessFeinzieleChildren(List<HubItemViewModel> hubItems, EntryLinkData[] links, List<HubItemViewModel> usedAsChildren)
        {
            ProcessChildrenCore<Feinziele.ViewModels.FeinzielViewModel>(hubItems, links, usedAsChildren, Raldero.Enums.SpecificEntryType.Feinziel);
        }

        /// <summary>
        /// Sets Children on each entry whose data is TDataType. A link with parentLinkType,
        /// ParentEntryId 5 and ChildEntryId 9 puts the entry with Id 9 under the TDataType entry
        /// with Id 5.
        /// </summary>
        void ProcessChildrenCore<TDataType>(
            List<HubItemViewModel> hubItems, EntryLinkData[] links, List<HubItemViewModel> usedAsChildren, Raldero.Enums.SpecificEntryType parentLinkType)
        {
            var items = hubItems.Where(x => x.Data is TDataType).ToArray();

            for(int i = 0; i < items.Length; ++i)
            {
                var item = items[i];
                var childLinkIds = links
                    .Where(x => x.SpecificParentEntryType == parentLinkType &&
                    x.ParentEntryId == item.Data.Id)
                    .Select(x => x.ChildEntryId)
                    .ToArray();

                // Ids are compared without the child's type, and entries of the parent's own type
                // are excluded. Each pass replaces Children on its parents.
                item.Children = hubItems
                    .Where(x => !(x.Data is TDataType) &&
                    childLinkIds.Contains(x.Data.Id))
                    .ToArray();

                // When any child is not yet listed, the whole Children array is appended, so
                // usedAsChildren can hold repeats.
                foreach(var child in item.Children)
                {
                    if (!usedAsChildren.Contains(child))
                        usedAsChildren.AddRange(item.Children);
                }
            }
        }

        /// <summary>
        /// On first use, builds the three adapters with tn and the dialog accessor. Later calls
        /// only switch the existing controllers to the new participant through ActivateTn.
        /// </summary>
        void InitializeControllers(Teilnahmeverlauf tn, Func<DevExpress.Mvvm.IDialogService>? getDialogAction)
        {
            if(Controllers is null)
                Controllers =
                [
                    new Feinziele.Controller.FeinzieleDataController(tn, getDialogAction).GetAdapter(),
                    new Praktika.Controller.TätigkeitenDataController(tn, getDialogAction).GetAdapter(),
                    new Unterrichte.DurchgeführteUnterrichteDataController(tn, getDialogAction).GetAdapter()
                ];
            else
                foreach (var c in Controllers)
                    c.ActivateTn(tn);
        }

        /// <summary>
        /// Accepts every load request without checking the message.
        /// </summary>
        public override bool LoadDataRequested(LoadEventMessage data)
        {
            return true;
        }

        public override bool SaveDataRequested(SaveEventMessage data)
        {
            return true;
        }

        /// <summary>
        /// Returns true without writing anything.
        /// </summary>
        public override bool SaveData(SaveEventMessage data)
        {
            return true;
        }
    }
}
