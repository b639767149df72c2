/*
 * Keeps the list of debtor links for a single order and saves each change as soon as it is made,
 * without a shared save step. The constructor wraps the given records as DebitorViewModel items
 * and wires the four commands. Add and Edit open a dialog loop in EditByDialog, which ends by
 * calling UpdateItemAsync. UpdateItemAsync opens a new data context on every attempt and either
 * inserts the record or loads it by ID. SetActive moves the primary flag and saves both affected
 * items. Delete first checks that no participation entries of the order still use the debtor, then
 * soft-deletes the record through the same UpdateItemAsync path.
 */
using DevExpress.Mvvm;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data.EntityClasses;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Resources;
using Priletra.life.Types;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Raldero.Infrastructure.Messages;
using Priletra.Resources;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace Priletra.life.Content.Auftrag.Stammdaten
{
    public class DebitorConfigViewModel : ListDataItemsViewModel<DebitorViewModel>
    {
        /// <summary>
        /// Its Id of MessageResult.OK is the result that EditByDialog treats as a request to save;
        /// it is also the default button.
        /// </summary>
        readonly UICommand OkDialogCommand = new UICommand()
        {
            Id = MessageResult.OK,
            Caption = Priletra.life.Resources.Strings.ButtonTextSaveAndClose,
            IsCancel = false,
            IsDefault = true
        };
        /// <summary>
        /// Its Id of MessageResult.Cancel makes EditByDialog discard edits to existing items with
        /// RestoreOriginalValues.
        /// </summary>
        readonly UICommand CancelDialogCommand = new UICommand()
        {
            Id = MessageResult.Cancel,
            Caption = Priletra.life.Resources.Strings.ButtonTextCancelAndDiscard,
            IsCancel = true,
            IsDefault = false
        };               
        /// <summary>
        /// Configuration supplies the order ID used for new records and the dialog service; each
        /// debitoren record becomes one list item.
        /// </summary>
        public DebitorConfigViewModel(ConfigurationViewModel Configuration, AuftraegeDebitoren[] debitoren)
        {
            SetActiveCommand = new RelayCommand<DebitorViewModel>(SetActiveCommandExecuted, SetActiveCommandCanExecute);
            AddCommand = new RelayCommand<DebitorViewModel>(AddCommandExecuted, AddCommandCanExecute);
            EditCommand = new RelayCommand<DebitorViewModel>(EditCommandExecuted, EditCommandCanExecute);
            DeleteCommand = new RelayCommand<DebitorViewModel>(DeleteCommandExecuted, DeleteCommandCanExecute);

            this.Items = new ObservableCollection<DebitorViewModel>(debitoren.Select(x => new DebitorViewModel(x)).ToArray());

            this.Parent = Configuration;
        }

        public ConfigurationViewModel Parent { get; }




        #region SetActive Command
        public RelayCommand<DebitorViewModel> SetActiveCommand { get; }

        /// <summary>
        /// Only a selected debtor that is not already primary can be made primary.
        /// </summary>
        bool SetActiveCommandCanExecute(DebitorViewModel parameter)
        {
            return parameter != null && !parameter.IsPrimary;
        }
        /// <summary>
        /// Both flags are changed in memory before any save, and the old primary is saved before
        /// the new one.
        /// </summary>
        async void SetActiveCommandExecuted(DebitorViewModel parameter)
        {
            // SingleOrDefault throws if more than one item is marked primary, so the list must
            // hold at most one primary.
            var oldActive = Items.SingleOrDefault(x => x.IsPrimary);
            if (oldActive != null)
                oldActive.IsPrimary= false;
            
            parameter.IsPrimary = true;

            if (oldActive != null)
            {
                await UpdateItemAsync(oldActive);
            }
            await UpdateItemAsync(parameter);
        }
        #endregion

        #region Add Command
        public RelayCommand<DebitorViewModel> AddCommand { get; }
        /// <summary>
        /// Adding needs no selection: a null parameter gives an empty record, and a selected item
        /// serves only as a template.
        /// </summary>
        bool AddCommandCanExecute(DebitorViewModel parameter)
        {
            return true;
        }
        void AddCommandExecuted(DebitorViewModel parameter)
        {
            StartAdd(parameter);
        }
        #endregion

        #region Edit Command
        public RelayCommand<DebitorViewModel> EditCommand { get; }

        bool EditCommandCanExecute(DebitorViewModel parameter)
        {
            return parameter is not null;
        }

        void EditCommandExecuted(DebitorViewModel parameter)
        {
            StartEdit(parameter);
        }
        #endregion

        #region Delete Command
        public RelayCommand<DebitorViewModel> DeleteCommand { get; }

        bool DeleteCommandCanExecute(DebitorViewModel parameter)
        {
            return parameter is not null;
        }

        void DeleteCommandExecuted(DebitorViewModel parameter)
        {
            DeleteByDialog(parameter);
        }

        #endregion


        #region Editieren


        /// <summary>
        /// Only DebitorID and DebitorAnsprechpartnerID are copied from the template, so the copy is
        /// a new record of the same order; later code treats Id 0 as a new record.
        /// </summary>
        private DebitorViewModel CreateNewItem(DebitorViewModel template)
        {
            var dbItem = new AuftraegeDebitoren() { AuftragID = Parent.AuftragId };
            if (template is not null)
            {
                dbItem.DebitorID = template.DebitorId;
                dbItem.DebitorAnsprechpartnerID = template.DebitorAnsprechpartnerId;
            }
            return new DebitorViewModel(dbItem);
        }

        private void StartAdd(DebitorViewModel template=null)
        {
            EditByDialog(this.CreateNewItem(template));
        }
        private void StartEdit(DebitorViewModel item)
        {
            this.EditByDialog(item);
        }
        /// <summary>
        /// Loops until the user cancels or a save succeeds. A missing debtor shows a warning and
        /// opens the dialog again. A failed save where the user declines the retry also opens the
        /// dialog again, with the values as they were entered.
        /// </summary>
        private async void EditByDialog(DebitorViewModel item)
        {
            // Computed once before the loop, so the title and the cancel handling stay the same
            // across every repeat of the dialog.
            var IsAdding = (item.Id == 0);
            var dialogTitle = IsAdding ? "Debitor hinzufügen" : "Debitor bearbeiten";
            var dialog = this.Parent.GetDialogService("DebitorEditDialog");
            while (true)
            {
                // The dialog model holds this same item instance, so its edits change item
                // directly; that is why Cancel has to restore the original values.
                var result = dialog.ShowDialog(new[] { OkDialogCommand, CancelDialogCommand }, dialogTitle, new DebitorEditViewModel(item));
                switch (result.Id)
                {
                    case MessageResult.Cancel:
                        // A new item is not in Items yet, so dropping it on Cancel is enough.
                        if (IsAdding == false)
                            item.RestoreOriginalValues();
                        return;
                    case MessageResult.OK: break;
                    // Any other result closes the dialog without restoring values.
                    default: return;
                }

                // A DebitorId of 0 means no debtor was chosen.
                if (item.DebitorId == 0)
                {
                    Msg.Show(dialogTitle, "Fehlende Angabe", "Der Debitor wurde nicht angegeben.<br/><br/>Geben Sie einen Debitor an und wiederholen Sie den Vorgang.", MsgButtons.OK, MsgIcons.Warning);
                    continue;
                }


                // A false result means the save failed and the user chose Cancel, so the dialog is
                // shown again.
                if (await UpdateItemAsync(item))
                {
                    return;
                }
            }

        }
        /// <summary>
        /// Returns true after a successful save, or when there is nothing to save. Returns false
        /// only when saving failed and the user chose Cancel. Retry repeats the whole attempt with
        /// a new context.
        /// </summary>
        private async Task<bool> UpdateItemAsync(DebitorViewModel item)
        {
            var retry = false;
            do
            {
                try
                {
                    await using var db = ConnectionManager.NewDataContext("UpdateItemAsync");

                    bool IsAdding = item.Id == 0;
                    AuftraegeDebitoren dbItem;
                    if (IsAdding)
                    {
                        // The item's own entity is added, so the database-generated key is set on
                        // that entity.
                        dbItem = item.OriginalItem;
                        db.AuftraegeDebitoren.Add(dbItem);
                    }
                    else
                        dbItem = await db.AuftraegeDebitoren.SingleAsync(b=>b.ID == item.Id);

                    // Copies the edited values onto the tracked entity. HasChanges then decides
                    // whether anything is written at all.
                    item.WriteValues(dbItem);

                    if (item.HasChanges)
                    {
                        // The change timestamp is updated only when a write actually happens.
                        dbItem.TechDaten.ChangedNow();

                        await db.SaveChangesAsync();

                        Log.Info($"Debitor {(IsAdding ? "hinzugefügt" : "aktualisiert")}: Id {item.Id}");

                        // Reading back after the save gives the item the generated ID, so later
                        // saves take the update path.
                        item.ReadValues(dbItem);
                        item.OriginalItem = dbItem;

                        // New items join the list only after a successful insert, so cancelled or
                        // failed adds never appear.
                        if (IsAdding)
                        {
                            this.Items.Add(item);
                        }

                        // Sets the saved state as the new baseline for HasChanges.
                        item.ResetChangeTracker();
                    }

                    return true;
                }
                catch (Exception ex)
                {
                    Log.Info("DebitorConfigViewModel::UpdateItemAsync - Exception: " + ex.Message);

                    // Retry is the default answer. Retry sets retry to true and loops again;
                    // Cancel ends the loop and returns false.
                    var dialogResult = Msg.Show("Debitoren", "Fehler beim Speichern", "Leider trat ein Fehler beim Speichern auf.<br/>Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.", MsgButtons.RetryCancel, MsgIcons.Error, MsgResult.Retry, ex);
                    retry = dialogResult == MsgResult.Retry;
                }
            }
            while (retry);
            return false;
        }
        /// <summary>
        /// The primary debtor is always refused. For any other debtor, deletion is blocked while it
        /// is still used as payer or as care contact in the non-deleted participation entries of
        /// this order.
        /// </summary>
        private async void DeleteByDialog(DebitorViewModel item)
        {
            if (item.IsPrimary)
            {
               Msg.Show("Debitor entfernen", "Vorgang nicht möglich", "Der primäre Debitor kann nicht entfernt werden.<br/><br/>Bearbeiten Sie den Debitor oder fügen Sie einen weiteren Debitor hinzu, markieren diesen als primären Debitor und wiederholen Sie den Vorgang.", MsgButtons.OK, MsgIcons.Warning);
               return;
            }

            string Errors = null;

            await using var db = ConnectionManager.NewDataContext("DeleteByDialog");

            // This only builds the query; each Any below runs its own database query against this
            // filter.
            var teilnahme=db.Teilnahmeverlauf
                .AsNoTracking()
                .Where(x =>x.AuftragID.HasValue && x.AuftragID.Value == this.Parent.AuftragId && !x.TechDaten.Geloescht);

            //Prüfen, ob der Debitor evtl in den Teilnahmen des Auftrags genutzt wird.
            var inKostenträger=teilnahme.Any(x =>      (x.DebitorID.HasValue && x.DebitorID.Value == item.DebitorId) 
                                                    || (item.DebitorAnsprechpartnerId.HasValue? (x.DebitorAnsprechpartnerID.HasValue && x.DebitorAnsprechpartnerID.Value == item.DebitorAnsprechpartnerId.Value):false));

            // Compares the care contact fields with the debtor and contact IDs of this item. The
            // contact part only counts when the item has a contact ID.
            var inBetreuung=teilnahme.Any(x => (x.BetreuungKontaktID.HasValue && x.BetreuungKontaktID.Value == item.DebitorId) 
                                            || (item.DebitorAnsprechpartnerId.HasValue? (x.BetreuungKontaktAnsprechpartnerID.HasValue && x.BetreuungKontaktAnsprechpartnerID.Value == item.DebitorAnsprechpartnerId.Value):false));

            // Picks the message. For example, a debtor used both as payer and as care contact gets
            // the combined text.
            if (inKostenträger && inBetreuung)
            {
                Errors = "Der Debitor wurde als Kostenträger und Maßnahmebetreuung in den Teilnahmen dieses Auftrags verwendet.";
            }
            else if (inKostenträger)
            {
                Errors = "Der Debitor wurde als Kostenträger in den Teilnahmen dieses Auftrags verwendet.";

            }
            else if (inBetreuung)
            {
                Errors = "Der Debitor wurde als Maßnahmebetreuung in den Teilnahmen dieses Auftrags verwendet.";
            }


            if (inKostenträger || inBetreuung)
            {
                Msg.Show("Debitor entfernen", "Vorgang nicht möglich", $"{Errors}<br/><br/>Wenn Sie den Debitor entfernen wollen, prüfen Sie im Teilnahmeverlauf der Tn die entsprechenden Zuständigkeiten und entfernen diese.", MsgButtons.OK, MsgIcons.Error);
                return;
            }

            // The user must confirm before the record is soft-deleted.
            if (Msg.Show("Debitor löschen", "Debitor löschen", $"Möchten Sie den ausgewählten Debitor wirklich löschen?", MsgButtons.YesNo, MsgIcons.Delete) == MsgResult.Yes)
            {
                await DeleteItem(item);
            }
        }

        /// <summary>
        /// Sets the deletion marker and saves it through UpdateItemAsync. The item leaves the list
        /// only if that save succeeds.
        /// </summary>
        private async Task DeleteItem(DebitorViewModel item)
        {
            item.TechDaten.DeletedNow();

            if (await UpdateItemAsync(item))
            {
                this.Items.Remove(item);
            }
        }
        #endregion

        #region ViewModelBase implementation

        /// <summary>
        /// Empty because the items are already supplied to the constructor.
        /// </summary>
        public override void LoadData(LoadEventMessage data)
        {
        }


        /// <summary>
        /// All four overrides report success, since every change is saved right away by
        /// UpdateItemAsync.
        /// </summary>
        public override bool LoadDataRequested(LoadEventMessage data)
        {
            return true;
        }

        public override bool SaveDataRequested(SaveEventMessage data)
        {
            return true;
        }

        public override bool SaveData(SaveEventMessage data)
        {
            return true;
        }
        #endregion
    }
}
