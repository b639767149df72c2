/*
 * Manages the list of attribute fields on a configuration page. An edit dialog reopens until the
 * field name is unique or the user cancels. The field then gets group and field sort indices, is
 * saved through a fresh database context and is placed into Items next to the others in its group.
 * Caches and filter lists are invalidated after each save. Group names for the dialog are derived
 * from Items, and the page's own load and save hooks do no work.
 */
using System.Collections.Generic;
using System.Linq;
using DevExpress.Mvvm;

using System;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data.EntityClasses;
using data = Priletra.life.data;
using Priletra.life.Enumerations;
using Raldero.Infrastructure.Messages;

namespace Priletra.life
{
    public class MerkmaleConfigPageViewModel : Raldero.Components.BaseClasses.ListDataItemsViewModel<AttributeItemViewModel>
    {

        /// <summary>
        /// Single instances, because the dialog result is compared by reference against
        /// OkDialogCommand.
        /// </summary>
        private readonly UICommand OkDialogCommand, CancelDialogCommand;

        public MerkmaleConfigPageViewModel()
        {
            OkDialogCommand = new UICommand { Id = MessageResult.OK, Caption = Resources.Strings.ButtonTextSaveAndClose, IsCancel = false, IsDefault = true };
            CancelDialogCommand = new UICommand { Id = MessageResult.Cancel, Caption = "Abbre_chen", IsCancel = true, IsDefault = false };
        }

        public void AttributeEditDialog(AttributeItemEditViewModel AttributeField)
        {
            var dialogService = GetService<IDialogService>("AttributeEditDialog");
            // The dialog gets the group names sorted alphabetically, not in the group sort order
            // that Gruppierungen itself uses.
            AttributeField.Gruppierungen = Gruppierungen.OrderBy(x => x).ToArray();
            while (true)
            {
                // A null dialog result is treated as OK.
                var result = dialogService.ShowDialog(new[] { OkDialogCommand, CancelDialogCommand }, "Merkmal " + (AttributeField.ID == 0 ? "erstellen" : "ändern"), AttributeField) ?? OkDialogCommand;
                if (result != OkDialogCommand)
                    return;
                // A name counts as a duplicate only on an exact, case-sensitive match with an item
                // of another ID. On a duplicate, a message is shown and the loop reopens the
                // dialog with the entered values.
                if (!Items.Any(x => x.ID != AttributeField.ID && x.Feldname == AttributeField.Feldname))
                    break;
                Raldero.Components.Dialogs.Msg.Show("Merkmale", "Vorgang nicht möglich", @"Der eingegebene Feldname ist bereits vorhanden." + "<br/><br/>" + @"Die Feldnamen müssen eindeutig sein. Korrigieren Sie Ihre Eingabe oder brechen Sie den Vorgang ab.");
            }
            Log.Info("Merkmal " + (AttributeField.ID == 0 ? "erstellt: " + AttributeField.Feldname : "geändert: ID " + AttributeField.ID + " - " + AttributeField.Feldname));

            CreateOrUpdateAttributeField(AttributeField);
        }

        /// <summary>
        /// Callers do not await this; AttributeEditDialog returns once the first await here has not
        /// yet completed.
        /// </summary>
        async private void CreateOrUpdateAttributeField(AttributeItemEditViewModel AttributeField)
        {
            var db = ConnectionManager.NewDataContext("CreateOrUpdateAttributeField");

            try
            {
                // Die GruppierungIndex für das neu Merkmal bestimmmen
                var foundGruppenSortIndex = (from x in Items where x != AttributeField && x.Gruppierung == AttributeField.Gruppierung select (int?)x.Gruppensortierung).FirstOrDefault();
                // A group already used by another item keeps that item's group sort index. A new
                // group gets the highest index in Items plus 2, e.g. a maximum of 4 gives 6, or 2
                // when Items is empty.
                var Gruppensortierung = foundGruppenSortIndex.HasValue ? foundGruppenSortIndex.GetValueOrDefault() : ((from x in Items select x.Gruppensortierung).DefaultIfEmpty().Max()) + 2;
                // Die Feldsortierung bestimmmen (wenn neues Merkmal, oder die Gruppe geändert wurde)
                if ((AttributeField.Feldsortierung == 0) || (AttributeField.Gruppensortierung != Gruppensortierung))
                {
                    AttributeField.Feldsortierung = (from x in Items where x.Gruppierung == AttributeField.Gruppierung select x.Feldsortierung).DefaultIfEmpty().Max() + 1;
                }
                AttributeField.Gruppensortierung = Gruppensortierung;

                // By adding an item to the DbContext we omit a roundtrip after SaveChanges
                var IsAdding = AttributeField.ID == 0;
                Filterfelder DbItem;
                if (IsAdding)
                {
                    DbItem = AttributeField.OriginalItem; // original item is a clone without Id!
                    db.Filterfelder.Add(DbItem);
                }
                else
                {
                    // Eintraege is loaded with the row so the removal check below can compare
                    // against its entries.
                    DbItem = await db.Filterfelder.Include("Eintraege").SingleAsync(x => x.ID == AttributeField.ID);
                }
                AttributeField.WriteValues(DbItem);

                // Any persisted original entry whose ID no longer appears in DbItem.Eintraege
                // after WriteValues is deleted from the context.
                FilterfelderEintraege[] OriginalItems = AttributeField.OriginalItem.Eintraege.Where(x => x.ID != 0).ToArray();
                foreach (var item in OriginalItems)
                {
                    var resultItem = DbItem.Eintraege.SingleOrDefault(x => x.ID == item.ID);
                    if (resultItem == null)
                    {
                        // item was removed
                        db.FilterfelderEintraege.Remove(db.FilterfelderEintraege.Single(x => x.ID == item.ID));
                    }
                }
                // Read before saving, so repositioning below follows this edit's group change.
                bool groupHasChanged = AttributeField.AnyPropertyChanged(nameof(AttributeField.Gruppierung));

                await db.SaveChangesAsync();
                if (IsAdding)
                {
                    var newItem = new AttributeItemViewModel(DbItem);
                    // New items are inserted within their group rather than appended.
                    AddItem(newItem);
                }
                else
                {
                    // update item in the UI list
                    SelectedItem.OriginalItem = DbItem;
                    SelectedItem.ReadValues(DbItem);
                    if (groupHasChanged)
                    {
                        // if group has changed, the item has to be repositioned
                        var item = SelectedItem;
                        // Removing and re-adding through AddItem moves the item behind the
                        // highest-sorted field of its new group.
                        Items.Remove(item);
                        AddItem(item);
                    }
                }
                TeilnehmerFilter.TnFilterListe.Changed("FilterSet");
                Listings.ClearCache(CachedListToClear.Filterfelder);
                WeitereZuordnungenControl.RefreshFilter = true;
            }
            finally
            {
                // The context is disposed even when loading or saving throws.
                if (db != null) await db.DisposeAsync();
            }
        }

        /// <summary>
        /// Inserts the item right after the field with the highest Feldsortierung in its group. For
        /// example, if the group's top field is at index 3, the item goes to index 4; a group with
        /// no items sends it to the end.
        /// </summary>
        private void AddItem(AttributeItemViewModel item)
        {
            var lastInGroup = Items.Where(x => x.Gruppierung == item.Gruppierung).MaxBy(x => x.Feldsortierung);
            if (lastInGroup != null)
            {
                var lastInGroupIndex = Items.IndexOf(lastInGroup) + 1;
                Items.Insert(lastInGroupIndex, item);
            }
            else
            {
                Items.Add(item);
            }
        }

        public Type PageType { get; set; }

        /// <summary>
        /// Gruppierungen is computed from Items, so bindings must be told explicitly to re-read it.
        /// </summary>
        public void FelderChanged()
        {
            this.RaisePropertyChanged(nameof(Gruppierungen));
        }

        /// <summary>
        /// These hooks only report success; saving happens in CreateOrUpdateAttributeField.
        /// </summary>
        public override void LoadData(LoadEventMessage data) { }
        public override bool LoadDataRequested(LoadEventMessage data) { return true; }

        public override bool SaveDataRequested(SaveEventMessage data) { return true; }
        public override bool SaveData(SaveEventMessage data) { return true; }

        public IEnumerable<string> Gruppierungen
        {
            get
            {
                var items = this.Items;
                // Returns null when Items is null. Otherwise it skips blank group names and yields
                // each name once, ordered by group sort index and then by name.
                return items?.Where(x => !string.IsNullOrWhiteSpace(x.Gruppierung))
                            .OrderBy(x => x.Gruppensortierung).ThenBy(x => x.Gruppierung).Select(x => x.Gruppierung).Distinct();
            }
        }

        public bool IsInternalFieldsVisible { get; set; }
    }
}
