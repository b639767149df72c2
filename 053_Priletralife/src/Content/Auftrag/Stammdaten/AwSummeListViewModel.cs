/*
 * Manages the editable list of sum symbols stored as AnwesenheitsschluesselSummen records.
 * LoadData fills Items from the database, and row validation doubles as saving, because each valid
 * edited or new row is written at once in its own data context. Deletion validation looks for
 * attendance rows that use keys of the listed sums and offers archiving instead. The "Merge"
 * action moves the keys of the selected sums onto the first selected one and deletes the others.
 * SetBusy is called around loading and merging, and while the list is busy the per-row symbol
 * check in AwSummeViewModel returns success without querying.
 */
using DevExpress.Mvvm.Xpf;
using Microsoft.EntityFrameworkCore;
using Priletra.life.Infrastructure;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Raldero.Infrastructure.Messages;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Priletra.life.Content.Auftrag.Stammdaten
{
    public class AwSummeListViewModel : ListDataItemsViewModel<AwSummeViewModel>
    {
        public AwSummeListViewModel() : base()
        {
            // The action command takes a string argument, and ActionCommandExecuted accepts only
            // "Merge".
            ActionCommand = new RelayCommand<string>(ActionCommandExecuted);
            AddingNewRowCommand = new RelayCommand<NewRowArgs>(AddingNewRowCommandExecuted);
            ValidateRowDeletionCommand = new RelayCommand<ValidateRowDeletionArgs>(ValidateRowDeletionCommandExecuted);
            ValidateRowCommand = new RelayCommand<RowValidationArgs>(ValidateRowCommandExecuted);
        }

        private void AddingNewRowCommandExecuted(NewRowArgs Item)
        {
            // A new grid row wraps a fresh, unsaved entity, and ValidateRowCommandExecuted treats
            // an Id of 0 as an insert.
            Item.Item = new AwSummeViewModel(this, new AnwesenheitsschluesselSummen());
        }

        /// <summary>
        /// This is async void, so Item.Result is assigned only after the awaited queries finish; a
        /// row that passes is saved here rather than through SaveData.
        /// </summary>
        private async void ValidateRowCommandExecuted(RowValidationArgs Item)
        {
            var sItem = (AwSummeViewModel)Item.Item;
            // The trimmed value is used for the duplicate query and the error text; null or
            // whitespace-only symbols are rejected before any query runs.
            var NewSymbol = sItem.Symbol?.Trim();
            var Id  = sItem.Id;
            if (string.IsNullOrWhiteSpace(sItem.Symbol))
            {
                Item.Result = new ValidationErrorInfo("Das Summen-Symbol darf nicht leer sein.", ValidationErrorType.Critical);
            }
            else
            {
                using (var db = ConnectionManager.NewDataContext())
                {
                    // The row's own ID is excluded, so saving a row again with its unchanged
                    // symbol is not reported as a duplicate.
                    if (!await db.AnwesenheitsschluesselSummen.AnyAsync(x => x.ID != Id && x.Summe == NewSymbol))
                    {
                        AnwesenheitsschluesselSummen dbItem;
                        // Id 0 adds a new entity; any other Id loads the tracked row, and
                        // SingleAsync throws if that row no longer exists.
                        if (Id == 0)
                        {
                            dbItem = new AnwesenheitsschluesselSummen();
                            db.AnwesenheitsschluesselSummen.Add(dbItem);
                        }
                        else
                        {
                            dbItem = await db.AnwesenheitsschluesselSummen.SingleAsync(x => x.ID == Id);
                        }
                        sItem.WriteValues(dbItem);
                        await db.SaveChangesAsync();
                        // Reading back after SaveChanges copies the generated ID into the view
                        // model, so later edits of the same row update it instead of inserting
                        // again.
                        sItem.ReadValues(dbItem);
                        // A null message with ValidationErrorType.None marks the row as valid.
                        Item.Result = new ValidationErrorInfo(null, ValidationErrorType.None);
                    }
                    else
                    {
                        Item.Result = new ValidationErrorInfo("Das Summen-Symbol \"" + NewSymbol + "\" wird bereits verwendet.", ValidationErrorType.Critical);
                    }
                }
            }
        }

        public RelayCommand<NewRowArgs> AddingNewRowCommand { get; }

        public RelayCommand<ValidateRowDeletionArgs> ValidateRowDeletionCommand { get; }

        public RelayCommand<RowValidationArgs> ValidateRowCommand { get; }

        /// <summary>
        /// Result is set only when a key is in use; otherwise it is left as the caller passed it.
        /// </summary>
        private async void ValidateRowDeletionCommandExecuted(ValidateRowDeletionArgs Item)
        {
            using (var db = ConnectionManager.NewDataContext())
            {
                // Takes the IDs of every sum currently in Items.
                var SummenIds = Items.Select(x => x.Id).ToArray();
                var Summen = await db.AnwesenheitsschluesselSummen
                    .AsNoTracking()
                    .Include(nameof(AnwesenheitsschluesselSummen.Anwesenheitsschluessel))
                    .Where(x => SummenIds.Contains(x.ID))
                    .ToArrayAsync();

                // Flattens the keys of those sums into one list of key IDs.
                var Ids = Summen.SelectMany(x => x.Anwesenheitsschluessel.Select(l => l.ID)).ToArray();

                // Any attendance row that references one of these key IDs counts as use.
                var IsUsed = await db.AnwesenheitTn
                    .Where(x => x.AnwesenheitsschluesselID != null && Ids.Contains(x.AnwesenheitsschluesselID.Value))
                    .CountAsync() > 0;
                if (IsUsed)
                {
                    // OK requests archivation, and any other answer cancels the deletion; No is
                    // the default result.
                    Item.Result = Msg.Show("Auftragsmanager", "Summen-Symbole ist verwendet", "Die Summen-Symbole sind bereits verwendet und können nicht gelöscht werden.<br><br>Möchten Sie die Summen-Symbole archivieren?", MsgButtons.OkCancel, MsgIcons.Stop, MsgResult.No) == MsgResult.Ok
                        ? ValidateDeletionResult.RequestArchivation
                        : ValidateDeletionResult.CancelRequest;
                }
            }
        }

        private async void StartMerge()
        {
            // At least two sums must be selected, because merging keeps the first one and folds
            // the rest into it.
            if (SelectedItems.Count < 2)
            {
                Msg.Show("Auftragsmanager", "Zusammenführen nicht möglich", "Wählen Sie alle zusammenzuführenden Symbole aus, bevor Sie diese Funktion starten.<br><br>Der Vorgang wird abgebrochen.");
            }
            else
            {
                var First = SelectedItems.First();
                var Last = SelectedItems.Last();
                // For a selection A, B, C, D this gives First A, Rest B and C, Last D, and Names
                // "A, B, C und D"; with only A and B, Rest is empty and Names is "A und B".
                var Rest = SelectedItems.Skip(1).Take(SelectedItems.Count - 2).ToArray();
                var Names = First.Symbol + (Rest.Any() ? $", {string.Join(", ", Rest.Select(x => x.Symbol))}" : "") + $" und {Last.Symbol}";                
                if (Msg.Show("Auftragsmanager", "Summen zusammenführen", $"Sind Sie sicher, dass Sie folgende Summen-Schlüssel zusammenführen möchten?<br/><br/>{Names}<br/><br/>Das Symbol \"{First.Symbol}\" wird verwendet, kann jedoch nach der Zusammenführung geändert werden.", MsgButtons.YesNo, MsgIcons.Question, MsgResult.No) == MsgResult.Yes)
                {
                    SetBusy("Summen werden zusammengeführt...");
                    // A snapshot is taken because Merge removes the merged-away entries from the
                    // SelectedItems list it is given.
                    var Merged = SelectedItems.ToArray();
                    // The first selected item is the target, and its record survives the merge.
                    SelectedItem = await Merge(SelectedItems, First);
                    foreach (var Item in Merged)
                    {
                        if (Item != First)
                        {
                            // Every selected item other than First is removed from Items, so the
                            // grid matches the deleted records.
                            Items.Remove(Item);
                        }
                    }
                    ClearBusy();
                }
            }
        }

        /// <summary>
        /// Inside one transaction, the keys of every other listed sum are pointed at ResultItem's
        /// sum and those sums are deleted. The passed list is changed in place, and the entry with
        /// ResultItem.Id is returned.
        /// </summary>
        private async Task<AwSummeViewModel> Merge(List<AwSummeViewModel> Items, AwSummeViewModel ResultItem)
        {
            using (var db = ConnectionManager.NewDataContext())
            {
                using (var Tran = await db.Database.BeginTransactionAsync())
                {
                    var Ids = Items.Select(x => x.Id).ToArray();

                    var DbLists = await db.Anwesenheitsschluessel
                        .Include(x => x.Summen)
                        .Where(x => x.SummenID != null && Ids.Contains(x.SummenID.Value))
                        .ToArrayAsync();

                    // Loads the sums to be removed, which are the listed IDs minus the target,
                    // together with their keys.
                    var Summen = await db.AnwesenheitsschluesselSummen
                        .Include(nameof(AnwesenheitsschluesselSummen.Anwesenheitsschluessel))
                        .Where(x => Ids.Contains(x.ID) && x.ID != ResultItem.Id)
                        .ToArrayAsync();
                    var Update = Summen.SelectMany(x => x.Anwesenheitsschluessel).ToArray();
                    foreach (var Item in Update)
                    {
                        // Each key is attached to the tracked target entity; Single throws if the
                        // target record is missing.
                        Item.Summen = db.AnwesenheitsschluesselSummen.Single(x => x.ID == ResultItem.Id);
                        db.Update(Item);
                    }

                    foreach (var Item in Summen)
                    {
                        // A sum is deleted only if the list holds an entry with its ID;
                        // SingleOrDefault throws if two entries share that ID.
                        if (Items.SingleOrDefault(x => x.Id == Item.ID) is AwSummeViewModel vm && vm != ResultItem)
                        {
                            Items.Remove(vm);
                            db.Remove(Item);
                        }
                    }

                    // All changes go in one SaveChanges call before the commit. If an exception is
                    // thrown first, the transaction is disposed without a commit and the changes
                    // are rolled back.
                    await db.SaveChangesAsync();
                    await Tran.CommitAsync();

                    // Single throws if no entry with ResultItem's ID is left in the list.
                    return Items.Single(x => x.Id == ResultItem.Id);
                }
            }
        }

        public RelayCommand<string> ActionCommand { get; }

        private void ActionCommandExecuted(string Arg)
        {
            if (Arg == "Merge")
            {
                StartMerge();
            }
            else
            {
                // Any other argument is rejected with an ArgumentException.
                throw new ArgumentException();
            }
        }

        public override async void LoadData(LoadEventMessage data)
        {
            // Block..
            SetBusy("Daten werden geladen...");

            // Update Lists..
            try
            {
                // Replaces the whole collection instead of filling the existing one, so bindings
                // receive a new Items instance.
                Items = new System.Collections.ObjectModel.ObservableCollection<AwSummeViewModel>(await LoadDataAsync());

                // Unblock..
                ClearBusy();
            }
            catch (Exception ex)
            {
                // A loading error is shown to the user together with the exception.
                Msg.Show("Auftragsmanager", "Fehler beim Laden", ex.Message, ex);
            }
        }

        private async Task<AwSummeViewModel[]> LoadDataAsync()
        {
            using (var db = ConnectionManager.NewDataContext())
            {
                // The keys are included because AwSummeViewModel.ReadValues throws when that
                // collection is null; AsNoTracking suits this read-only load.
                var Lists = await db.AnwesenheitsschluesselSummen
                    .Include(nameof(AnwesenheitsschluesselSummen.Anwesenheitsschluessel))
                    .AsNoTracking()
                    .ToArrayAsync();
                return Lists.Select(x => new AwSummeViewModel(this, x)).ToArray();
            }
        }

        public override bool LoadDataRequested(LoadEventMessage data)
        {
            // Loading is always accepted.
            return true;
        }

        public override bool SaveDataRequested(SaveEventMessage data)
        {
            // Saving happens per row in ValidateRowCommandExecuted, so these save hooks report
            // false.
            return false;
        }

        public override bool SaveData(SaveEventMessage data)
        {
            return false;
        }

        public async Task<bool> SaveDataAsync()
            => await Task.FromResult(false);
    }
}
