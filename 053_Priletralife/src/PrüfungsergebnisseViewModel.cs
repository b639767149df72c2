/*
 * Lists the exam results of the active registrations of the current participant, and lets the user
 * add, edit, copy to other people and soft-delete them through dialogs. LoadData takes the
 * registration ids, history id and permission service from the navigation parameter, then starts
 * LoadDataAsync, which fills Items with one view model per stored result. The command handlers
 * check the selection and the rights service before acting. Edits and additions run in dialog
 * loops that call UpdateItemAsync or AddItemAsync, and each of these opens its own data context
 * and offers a retry on failure. The categories loaded once per load are shared by every item view
 * model and by AvailableTags.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

using Raldero.Components.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Raldero.Types.Enums;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Messages;

using DevExpress.Mvvm;

using Priletra.life.data;
using EntityClasses = Priletra.life.data.EntityClasses;

using Priletra.life.Managers;
using System.Net.NetworkInformation;
using Priletra.life.Extensions;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Query.Interfaces;
using Priletra.life.Query;
using Microsoft.EntityFrameworkCore;

namespace Priletra.life
{   
    public class PrüfungsergebnisseViewModel : ListDataItemsViewModel<PrüfungsergebnisViewModel>, ISupportsTagsList
    {
        /// <summary>
        /// Dialog button whose id MessageResult.OK makes the edit and add loops try to save; it is
        /// the default button, so Enter picks it.
        /// </summary>
        private static readonly UICommand OkDialogCommand = new UICommand
        {
            Id = MessageResult.OK,
            Caption = Resources.Strings.ButtonTextSaveAndClose,
            IsCancel = false,
            IsDefault = true
        };

        /// <summary>
        /// Cancel button; in the edit loop it leads to RestoreOriginalValues, discarding what was
        /// changed in the dialog.
        /// </summary>
        private static readonly UICommand CancelDialogCommand = new UICommand
        {
            Id = MessageResult.Cancel,
            Caption = Resources.Strings.ButtonTextCancelAndDiscard,
            IsCancel = true,
            IsDefault = false
        };

        public readonly IMessenger Messenger;

        /// <summary>
        /// New results are created under this history id, and it is the id handed to the
        /// person-selection dialog when copying.
        /// </summary>
        private int TeilnahmeverlaufID;
        /// <summary>
        /// LoadDataAsync shows only results whose TeilnahmeverlaufID is in this set.
        /// </summary>
        private IEnumerable<int> ActiveRegistrationIDs;
        /// <summary>
        /// Stays null until LoadData has run; every CanExecute compares AllowCommand with true, so
        /// a null service disables all commands.
        /// </summary>
        private IRightsguardResolverService RightsguardService;

        /// <summary>
        /// Shared with each item view model and exposed through AvailableTags; null before the
        /// first load.
        /// </summary>
        private EntityClasses.EntryCategories[] Categories;

        /// <summary>
        /// Exam types for which CheckPrüfungsergebnisAlreadyExsits warns about an existing entry;
        /// other types can be entered repeatedly without a warning.
        /// </summary>
        private readonly IEnumerable<Prüfungsarten> DistinctPrüfungsart;

        /// <summary>
        /// Does nothing unless LoadDataRequested agrees; Items is cleared first so a reload
        /// replaces rather than appends. The navigation parameter must be an
        /// ErgebnisNavigationParameter, or the cast throws.
        /// </summary>
        public override void LoadData(LoadEventMessage data)
        {
            if (LoadDataRequested(data))
            {
                Items.Clear();

                var parameter = (ErgebnisNavigationParameter)NavigationParameter;

                ActiveRegistrationIDs = parameter.ActiveRegistrationIDs;
                TeilnahmeverlaufID = parameter.AssociatedTeilnahmeverlauf.ID;
                RightsguardService = parameter.PermissionService;

                // Not awaited, so LoadData returns while the query still runs and the page stays
                // busy until it ends.
                LoadDataAsync();
            }
        }


        /// <summary>
        /// Being async void, it can't be awaited; the busy state and wait cursor are the only sign
        /// that it is still running.
        /// </summary>
        public async void LoadDataAsync()
        {
            // Lock Page
            SetBusy("Prüfungsergebnisse werden abgerufen...");

            Mouse.OverrideCursor = Cursors.AppStarting;

            // The context is disposed at the end of this block, so the entities handed to the item
            // view models are no longer tracked by it.
            await using (var db = ConnectionManager.NewDataContext(nameof(this.LoadDataAsync)))
            {
                try
                {
                    // alle Kategorien der verwendeten Tags abrufen
                    Categories = await MainModule.Queries.GetMarkierungenForErgebnisse(db, Identity.IdentityManager.ClientId).ToArrayAsync();
                    // Soft-deleted rows are left out; results are sorted by exam type, then by
                    // later date first, so two results of one type show the newer one on top.
                    var pQuery = db.Pruefungsergebnisse
                       .Include(nameof(EntityClasses.Pruefungsergebnisse.Categories))
                       .Where(a => ActiveRegistrationIDs.Contains(a.TeilnahmeverlaufID) && a.TechDaten.Geloescht == false)
                       .OrderBy(a => a.Pruefungsart)
                       .ThenByDescending(a => a.Datum);

                    // The whole result is read before any item is added, so Items changes only
                    // once the query has succeeded.
                    foreach (var item in await pQuery.ToArrayAsync())
                        Items.Add(new PrüfungsergebnisViewModel(item, Categories));
                }
                catch
                {
                    // The page is unlocked and the error goes on to the application's handler,
                    // which logs and shows it.
                    ClearBusy();
                    Mouse.OverrideCursor = null;
                    throw;
                }
            }

            // Raised after Categories is replaced, so bindings rebuild their tag display view
            // models.
            Changed(nameof(AvailableTags));

            ClearBusy();

            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Loading needs an active participant with an active registration; the message itself is
        /// not looked at.
        /// </summary>
        public override bool LoadDataRequested(LoadEventMessage data)
        {
            return (MainModule.TeilnehmerOperations?.HasActive == true && MainModule.TeilnehmerOperations.HasActiveRegistration);
        }

        /// <summary>
        /// This list never reacts to a save message; changes are stored by AddItemAsync and
        /// UpdateItemAsync as each dialog is confirmed.
        /// </summary>
        public override bool SaveDataRequested(SaveEventMessage data)
        {
            return false;
        }

        public override bool SaveData(SaveEventMessage data)
        {
            return false;
        }

        public RelayCommand EditCommand { get; private set; }

        /// <summary>
        /// Needs a selection and the edit right; a missing service gives false.
        /// </summary>
        private bool EditCommandCanExecute(object Arg) => (SelectedItem != null && (RightsguardService?.AllowCommand(ErgebnissePage.EditEntryCommand)) == true);

        private void EditCommandExecuted(object Arg)
        {
            EditByDialog();
        }

        /// <summary>
        /// Loops so that a failed save, where the user declines a retry, reopens the dialog with
        /// the edited values still on SelectedItem.
        /// </summary>
        private async void EditByDialog()
        {
            while (true)
            {
                // A fresh edit view model over the same SelectedItem is built on each pass; any
                // result id other than OK or Cancel ends editing without saving or restoring.
                switch ((MessageResult)DialogService.ShowDialog(new[] { OkDialogCommand, CancelDialogCommand, SelectedItem.HandlungsbedarfDialogCommand, SelectedItem.MarkierungenDialogCommand }, "Prüfungsergebnis bearbeiten", new PrüfungsergebnisEditViewModel(SelectedItem)).Id)
                {
                    case MessageResult.OK:
                        if (await UpdateItemAsync(SelectedItem))
                            return;
                        continue;

                    case MessageResult.Cancel:
                        SelectedItem.RestoreOriginalValues();
                        return;

                    default:
                        return;
                }
            }
        }

        public RelayCommand AddCommand { get; private set; }

        private bool AddCommandCanExecute(object Arg) => ((RightsguardService?.AllowCommand(ErgebnissePage.AddEntryCommand)) == true);

        private void AddCommandExecuted(object Arg)
        {
            AddByDialog();
        }

        public RelayCommand CopyCommand { get; private set; }

        private bool CopyCommandCanExecute(object Arg) => (SelectedItem != null && (RightsguardService?.AllowCommand(ErgebnissePage.CopyEntryCommand)) == true);

        /// <summary>
        /// Copies the selected results onto other participants chosen in a dialog.
        /// </summary>
        private async void CopyCommandExecuted(object Arg)
        {
            // A deferred projection over SelectedItems, read when the database query below is
            // built.
            var selectedIDs = SelectedItems.Select(p => p.ID);
            var SelectedEntries = Array.Empty<EntityClasses.Pruefungsergebnisse>();

            List<int> Teilnahmeverlauf = [];

            await using (var db = ConnectionManager.NewDataContext(nameof(this.CopyCommandExecuted)))
            {
                // The entities are read fresh with their categories in a separate context rather
                // than taken from the item view models.
                SelectedEntries = await db.Pruefungsergebnisse
                   .Include(nameof(EntityClasses.Pruefungsergebnisse.Categories))
                   .Where(p => selectedIDs.Contains(p.ID)).ToArrayAsync();
            }

            Teilnahmeverlauf.Add(TeilnahmeverlaufID);

            // The current history id and the four statuses go to the person-selection dialog;
            // nothing is copied when it returns null.
            var SelectedTns = Dialog.ShowSelectDialog<IEnumerable<TeilnehmerPage.TeilnehmerAnschrift>>(typeof(TeilnehmerPage), "Personen auswählen", 0, Teilnahmeverlauf.ToArray(), new[] { Teilnahmestatus.Entered, Teilnahmestatus.Cancelled, Teilnahmestatus.Zurückgewiesen, Teilnahmestatus.Waitinglist });

            if (SelectedTns != null)
            {
                // Chosen persons without a history id are skipped.
                var TnVIDs = SelectedTns.Where(x => x.TvID.HasValue).Select(x => x.TvID.Value).ToArray();

                Log.Info($"Prüfungsergebnisse: {SelectedEntries.Length} Einträge kopieren auf TnV-IDs {string.Join(",", TnVIDs)}");

                // Passed by ref so CopyEntitiesToTn can set it; its value is not read afterwards
                // here.
                bool AbortAllEntries = false;

                // Kopieren..
                TeilnahmeManager.CopyEntitiesToTn(SelectedEntries, TnVIDs, ref AbortAllEntries, [nameof(EntityClasses.Pruefungsergebnisse.Datum), nameof(EntityClasses.Pruefungsergebnisse.Note), nameof(EntityClasses.Pruefungsergebnisse.NoteAlpha)]);
            }
        }

        public RelayCommand DeleteCommand { get; private set; }

        private bool DeleteCommandCanExecute(object Arg) => (SelectedItem != null && (RightsguardService?.AllowCommand(ErgebnissePage.DeleteEntryCommand)) == true);

        private void DeleteCommandExecuted(object Arg)
        {
            DeleteByDialog();
        }

        /// <summary>
        /// Soft delete: marks TechDaten deleted with the current time and user acronym, then saves
        /// through UpdateItemAsync; the question defaults to No.
        /// </summary>
        private async void DeleteByDialog()
        {
            if (Msg.Show("Löschen bestätigen", "Wirklich löschen?", "Soll das Prüfungsergebnis wirklich gelöscht werden?", MsgButtons.YesNo, MsgIcons.None, MsgResult.No) == MsgResult.Yes)
            {
                var tc = SelectedItem.TechDaten;

                // If the save fails and is not retried, these flags stay set on the item view
                // model while it remains in the list.
                tc.Geloescht = true;
                tc.GeloeschtDatum = DateTime.Now;
                tc.GeloeschtUser = MainModule.ActUser.Acronym;

                if (await UpdateItemAsync(SelectedItem))
                {
                    Log.Info($"Prüfungsergebnis gelöscht: ID {SelectedItem.ID}");

                    // The item leaves the list only after the deletion was stored.
                    Items.Remove(SelectedItem);
                }
            }
        }

        /// <summary>
        /// The new entity is tied to the current history, with default status and exam type and
        /// empty TechDaten and Handlungsbedarf objects.
        /// </summary>
        private async void AddByDialog()
        {
            var e = new EntityClasses.Pruefungsergebnisse()
            {
                TeilnahmeverlaufID = TeilnahmeverlaufID,
            };

            var NewItem = new PrüfungsergebnisViewModel(e, Categories)
            {
                Status = Prüfungsstatus.bestanden,
                Prüfungsart = Prüfungsarten.Other,
                TechDaten = new(),
                Handlungsbedarf = new()
            };

            // The var pattern always matches, so the loop ends only through break; each pass
            // reopens the dialog over the same NewItem and keeps the values already entered.
            while (DialogService.ShowDialog(new[] { OkDialogCommand, CancelDialogCommand, NewItem.HandlungsbedarfDialogCommand, NewItem.MarkierungenDialogCommand }, "Neues Prüfungsergebnis", new PrüfungsergebnisEditViewModel(NewItem)) is var dr)
            {
                // The duplicate check runs before the dialog result is looked at; Cancel in the
                // warning reopens the dialog, OK goes on.
                if (CheckPrüfungsergebnisAlreadyExsits(NewItem.Prüfungsart))
                {
                    var Pruefart = NewItem.Prüfungsart.GetAttribute<DescriptionAttribute>().Description;

                    // Neu anlegen verweigern, da Prüfungsergebnis der Prüfungsart bereits vorhanden..
                    if (Msg.Show("Neues Prüfungsergebnis", "Prüfungsergebnis bereits vorhanden", $"Die Prüfungsart \"{Pruefart}\" wurde bereits eingeben.<br />Normalerweise sollte diese Prüfungsart <u>nur einmal</u> erfasst werden. Verwenden Sie ggfs. die entsprechende Wiederholungsprüfung.<br />Wenn Sie denoch mehrere Einträge dieser Art speichern, wird in Auswertungen, wie z.B. einer Beurteilung, immer der letzte Eintrag verwendet.", MsgButtons.OKCancel, MsgIcons.Warning, MsgResult.Cancel) == MsgResult.Cancel)
                        continue;
                }                    

                switch ((MessageResult)dr.Id)
                {
                    // A failed add reopens the dialog; a successful add or any non-OK result
                    // reaches the final break.
                    case MessageResult.OK: if (await AddItemAsync(NewItem)) break;
                        continue;

                    default: break;
                }

                break;
            }
        }

        /// <summary>
        /// True only for types in DistinctPrüfungsart that already have a non-deleted item in
        /// Items; a type whose only entry is deleted gives false.
        /// </summary>
        private bool CheckPrüfungsergebnisAlreadyExsits(Prüfungsarten Prüfungsart)
        {
            if (DistinctPrüfungsart.Contains(Prüfungsart) == false)
                return false;

            return Items.Where(p => !(p.TechDaten.Geloescht) && p.Prüfungsart == Prüfungsart).FirstOrDefault() != null;
        }

        /// <summary>
        /// Retry repeats the whole attempt, while Abort or Cancel returns false. Values go into the
        /// original entity, which is inserted through EntryBase and read back after saving, so the
        /// item gets the stored id.
        /// </summary>
        private async Task<bool> AddItemAsync(PrüfungsergebnisViewModel Item)
        {
            do
            {
                try
                {
                    await using (var db = ConnectionManager.NewDataContext(nameof(this.AddItemAsync)))
                    {
                        Item.WriteValues(Item.OriginalItem);

                        db.EntryBase.Add(Item.OriginalItem);

                        await db.SaveChangesAsync();

                        Item.ReadValues(Item.OriginalItem);
                    }

                    // Added to the list and selected only after the save succeeded.
                    Items.Add(Item);

                    SelectedItem = Item;

                    Log.Info($"Prüfungsergebnis hinzugefügt: ID {Item.ID}");

                    return true;
                }
                catch (Exception ex)
                {
                    Log.Info("PrüfungsergebnisseViewModel-AddItem-Exception: " + ex.Message);

                    if (Msg.Show("Prüfungsergebnisse", "Fehler beim Speichern", "Leider trat ein Fehler beim Speichern auf.<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.", MsgButtons.AbortRetryCancel, MsgIcons.Error, MsgResult.Retry, ex) == MsgResult.Retry)
                        continue;
                }

                break;
            } while (true);

            return false;
        }

        /// <summary>
        /// Loads the current row with categories and writes the view model values onto it; if the
        /// context reports no change, nothing is written and true is still returned.
        /// </summary>
        private async Task<bool> UpdateItemAsync(PrüfungsergebnisViewModel Item)
        {
            do
            {
                try
                {
                    await using (var db = ConnectionManager.NewDataContext(nameof(this.UpdateItemAsync)))
                    {
                        // Single throws when the row is missing; that is caught below and offered
                        // for retry.
                        var b = db.Pruefungsergebnisse.Include(nameof(EntityClasses.Pruefungsergebnisse.Categories)).Single(b => b.ID == Item.ID);

                        Item.WriteValues(b);

                        // ChangedNow is called only when something changed, before
                        // SaveChangesAsync, so it is stored in the same save.
                        if (db.HasChanges(true))
                        {
                            // Änderung in TechDaten merken..
                            b.TechDaten.ChangedNow();

                            await db.SaveChangesAsync();

                            Log.Info($"Prüfungsergebnis aktualisiert: ID {Item.ID}");

                            Item.ReadValues(b);

                            // neue Originaldatensatz und "unverändert" setzen..
                            Item.OriginalItem = b;

                            // The saved entity becomes the new baseline, so later restores and
                            // change checks compare against what is stored.
                            Item.ResetChangeTracker();
                        }
                    }

                    return true;
                }
                catch (Exception ex)
                {
                    Log.Info("PrüfungsergebnisseViewModel-UpdateItem-Exception: " + ex.Message);

                    if (Msg.Show("Prüfungsergebnisse", "Fehler beim Speichern", "Leider trat ein Fehler beim Speichern auf.<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.", MsgButtons.AbortRetryCancel, MsgIcons.Error, MsgResult.Retry, ex) == MsgResult.Retry)
                        continue;
                }

                break;
            } while (true);

            return false;
        }

        /// <summary>
        /// Builds new display view models on every read and gives null before the first load; the
        /// setter throws, so bindings must be one-way.
        /// </summary>
        public CategoryDisplayViewModel[] AvailableTags
        {
            get => Categories?.Select(x => new CategoryDisplayViewModel(x)).ToArray();
            set => throw new NotSupportedException();
        }
    }
}
