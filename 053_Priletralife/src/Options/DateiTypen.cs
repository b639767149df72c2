/*
 * Lists the current client's file types on an options page and drives adding, editing and deleting
 * them. The action and context menu entries send "ADD", "EDIT" or "DELETE" through ActionCommand.
 * Each handler first checks write access for this page with PermissionManager.ProtectView. Adding
 * wraps a new entity in a DateiTypViewModel and passes it to the edit flow, which shows a dialog,
 * validates the input against the other loaded items and saves with UpdateItemAsync. Deleting asks
 * for confirmation and calls DeleteItemAsync for each selected item, while LoadData replaces Items
 * with rows read from the database.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using DevExpress.Mvvm;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Identity;
using Priletra.life.Managers.Permissions;
using Raldero.Components.ActionMenu;
using Raldero.Infrastructure.ActionMenu;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Messages;
using ViewModelBase = Raldero.Components.UI.ViewModelBase;

namespace Priletra.life.Options
{
    public class DateiTypenViewModel : ListDataItemsViewModel<DateiTypViewModel>, ISupportsActionMenu
    {
        /// <summary>
        /// Identifier passed to every ProtectView call on this page.
        /// </summary>
        public const string PermissionGUID = "0354729C-7B67-4891-9DE0-505CE800E34E";

        public DateiTypenViewModel()
        {
            ActionCommand = new RelayCommand<string>(ActionCommandExecuted);
        }

        /// <summary>
        /// Command strings other than the three cases are ignored.
        /// </summary>
        private void ActionCommandExecuted(string command)
        {
            switch (command)
            {
                case "ADD":
                    StartAdd();
                    break;
                case "EDIT":
                    StartEdit();
                    break;
                case "DELETE":
                    // Runs without being awaited, since DeleteByDialogAsync returns void.
                    DeleteByDialogAsync();
                    break;
            }
        }

        private async void DeleteByDialogAsync()
        {
            bool isAccessValid = false;

            // Only the callback sets the flag. If ProtectView does not invoke it, the method stops
            // before showing anything.
            PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, PermissionGUID, NavigationViewModel, () =>
            {
                isAccessValid = true;
            });

            if (!isAccessValid) return;

            string title = "Vorgehensweise nicht möglich";

            if (SelectedItems.Count == 0) return;

            string text = "Sind Sie sich sicher, ";

            // Example: with three selected items the question names the count 3; with a single
            // item it names that item's Bezeichnung instead.
            if (SelectedItems.Count > 1)
            {
                text = $"{text}dass Sie die {SelectedItems.Count} ausgewählten Dateitypen löschen möchten?";
            }
            else
            {
                // With exactly one selection SelectedItems[0] is read. An empty selection has
                // already returned above.
                text = $"{text}dass Sie den ausgewählten Dateitypen \"{SelectedItems[0].Bezeichnung}\" löschen möchten?";
            }

            do
            {
                try
                {
                    // Answering no ends the loop without deleting anything.
                    if (Msg.Show(title, SelectedItems.Count > 1 ? "Dateitypen löschen" : "Dateityp löschen", text, MsgButtons.yesno, MsgIcons.question, MsgResult.none) == MsgResult.no)
                    {
                        break;
                    }

                    // The loop walks a copy of the selection, so removing entries from Items
                    // cannot change the sequence being iterated. An item whose DeleteItemAsync
                    // returns false stays in the list.
                    foreach (DateiTypViewModel item in SelectedItems.ToArray())
                    {
                        if (await item.DeleteItemAsync())
                        {
                            Items.Remove(item);
                        }
                    }

                    break;
                }
                catch (Exception exc)
                {
                    // After an exception, retry shows the confirmation question again for the
                    // current selection, and cancel ends the loop.
                    if (Msg.Show("Vordefinierte Daten", "Fehler beim Speichern", "Leider trat ein Fehler beim Speichern auf." + "<br />" + "Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.",
                            MsgButtons.retrycancel, MsgIcons.error, MsgResult.retry, exc) == MsgResult.cancel)
                    {
                        break;
                    }
                }
            } while (true);
        }

        /// <summary>
        /// Shows the edit dialog for the given item, or for SelectedItem when none is passed. The
        /// dialog is shown again until the input passes validation and the save succeeds, or until
        /// the user cancels.
        /// </summary>
        private async void StartEdit(DateiTypViewModel viewModel = null)
        {
            bool isAccessValid = false;

            PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, PermissionGUID, NavigationViewModel, () =>
            {
                isAccessValid = true;
            });

            if (!isAccessValid) return;

            viewModel ??= SelectedItem;
            
            do
            {
                try
                {
                    var fileType = StartEditDialog(viewModel);

                    // Cancel leaves the loop without validating or saving.
                    if (fileType == MessageResult.Cancel)
                        break;
                    
                    var validation = ValidateInput(viewModel);

                    bool processDbUpdate = validation.Item1;

                    if (processDbUpdate)
                    {
                        processDbUpdate = await viewModel.UpdateItemAsync();
                    }

                    // Failed validation, or false from UpdateItemAsync, shows the dialog again for
                    // the same item.
                    if (!processDbUpdate) continue;
                    
                    // A new item joins the list only after its first successful save; an edited
                    // item is already in it.
                    if (!Items.Contains(viewModel))
                    {
                        Items.Add(viewModel);
                    }

                    break;
                }
                catch (Exception exc)
                {
                    if (Msg.Show("Vordefinierte Daten", "Fehler beim Speichern", "Es trat ein Fehler beim Speichern auf." + "<br />" + "Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.",
                            MsgButtons.retrycancel, MsgIcons.error, MsgResult.retry, exc) == MsgResult.cancel)
                    {
                        break;
                    }
                }
            } while (true);
        }

        private void StartAdd()
        {
            bool isAccessValid = false;

            PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, PermissionGUID, NavigationViewModel, () =>
            {
                isAccessValid = true;
            });

            if (!isAccessValid) return;

            // The entity starts out with Id 0, so StartEditDialog uses the create title and
            // UpdateItemAsync inserts it.
            DateiTypViewModel viewModel = new DateiTypViewModel(new Dokumententypen());
            StartEdit(viewModel);
        }

        /// <summary>
        /// Checks run in a fixed order and stop at the first failure, each showing a warning: a
        /// name is required, the name must be unique ignoring case, extensions are required, and no
        /// extension may already belong to another item. ReferenceEquals keeps the item out of its
        /// own comparison, so an edited item never conflicts with itself. Only the items already
        /// loaded into Items are checked.
        /// </summary>
        private (bool, MsgResult) ValidateInput(DateiTypViewModel newViewModel)
        {
            string title = "Vorgehensweise nicht möglich";

            if (String.IsNullOrEmpty(newViewModel.Bezeichnung))
            {
                return (false, ShowValidationError(title, "Bei der Validierung Ihrer Eingaben ist ein Fehler aufgetreten."
                                                          + "<br />" 
                                                          + "<br />" 
                                                          + $"{"Überprüfen Sie das Feld \"Bezeichnung\" und stellen Sie sicher, dass es korrekt ausgefüllt ist. Dieses Feld ist erforderlich und muss ausgefüllt werden."}" 
                                                          + "<br />" 
                                                          + "<br/>" 
                                                          + $"Der Vorgang wird nun abgebrochen."));
            }

            bool nameExists = Items.Any(i => !ReferenceEquals(i, newViewModel) &&
                                             i.Bezeichnung.Equals(newViewModel.Bezeichnung, StringComparison.OrdinalIgnoreCase));

            if (nameExists)
            {
                return (false, ShowValidationError(title, $"Die von Ihnen angegebene Bezeichnung \"{newViewModel.Bezeichnung}\" kann nicht verwendet werden, da diese bereits definiert wurde." 
                                                          + "<br />" 
                                                          + "<br />" 
                                                          + $"Wählen Sie eine andere Bezeichnung" 
                                                          + "<br />" 
                                                          + "<br/>" 
                                                          + $"Der Vorgang wird nun abgebrochen."));
            }

            if (String.IsNullOrEmpty(newViewModel.Dateierweiterungen))
            {
                return (false, ShowValidationError(title, "Bei der Validierung Ihrer Eingaben ist ein Fehler aufgetreten."
                                                          + "<br />"
                                                          + "<br />"
                                                          + $"{"Überprüfen Sie das Feld \"Dateierweiterungen\" und stellen Sie sicher, dass es korrekt ausgefüllt ist. Dieses Feld ist erforderlich und muss ausgefüllt werden."}"
                                                          + "<br />"
                                                          + "<br/>"
                                                          + $"Der Vorgang wird nun abgebrochen."));
            }

            // Extensions are split on ';', trimmed, and stripped of empty parts. Each one is then
            // matched exactly and case-sensitively against every other item's split and trimmed
            // extensions. Example: "pdf; docx;" gives pdf and docx; if another item has "docx;
            // xlsx", the result is only docx and the single-extension message appears.
            var newExtensions = newViewModel.Dateierweiterungen
                .Split(";")
                .Select(x => x.Trim())
                .Where(x => !String.IsNullOrEmpty(x))
                .Where(x => Items.Any(i => !ReferenceEquals(i, newViewModel) && 
                                            i.Dateierweiterungen
                                                .Split(";")
                                                .Select(a => a.Trim())
                                                .Contains(x)))
                .ToArray();

            if (newExtensions.Length != 0)
            {
                if (newExtensions.Length == 1)
                {
                    return (false, ShowValidationError(title, $"Die von Ihnen angegebene Dateierweiterung \"{newExtensions[0]}\" kann nicht verwendet werden, da diese bereits definiert wurde." 
                                                              + "<br />" 
                                                              + "<br />" 
                                                              + $"Korrigieren Sie Ihre Angaben oder brechen Sie den Vorgang ab."));
                }
                else
                {
                    // Several conflicts are listed joined by commas, for example "pdf,docx".
                    return (false, ShowValidationError(title, $"Die von Ihnen angegebenen Dateierweiterungen \"{string.Join(",", newExtensions)}\" können nicht verwendet werden, da diese bereits definiert wurden." 
                                                              + "<br />" 
                                                              + "<br />" 
                                                              + $"Korrigieren Sie Ihre Angaben oder brechen Sie den Vorgang ab."));
                }
            }

            return (true, MsgResult.yes);
        }
        
        /// <summary>
        /// Shows a warning with a single OK button under the shared caption and returns the
        /// dialog's answer.
        /// </summary>
        private MsgResult ShowValidationError(string title, string text)
        {
            return Msg.Show("Vordefinierte Daten", title, text, MsgButtons.ok, MsgIcons.warning, MsgResult.none);
        }

        /// <summary>
        /// The dialog title depends on Id: 0 means the item has not been saved yet, so the create
        /// title is used.
        /// </summary>
        private MessageResult StartEditDialog(DateiTypViewModel viewModel)
        {
            var service = GetDialogService("EditDialog");

            var dateiTypen = new DateiTypEditViewModel(viewModel);
            
            var dialogTitle = viewModel.Id == 0
                ? "Dateityp anlegen"
                : "Dateityp bearbeiten";

            var result = service.ShowDialog(MessageButton.OKCancel, dialogTitle, dateiTypen);

            // The chosen extensions are copied back only when the dialog was confirmed. An empty
            // selection leaves the old value in place.
            if (result == MessageResult.OK && dateiTypen.FileExtensions != null && dateiTypen.FileExtensions.Any())
            {
                // The extensions are joined with "; " so that ValidateInput's split on ';' plus
                // trimming reads the same list back. For example, pdf and docx become "pdf; docx".
                viewModel.Dateierweiterungen = String.Join("; ", dateiTypen.FileExtensions);
            }

            return result;
        }

        public ICommand ActionCommand { get; }

        /// <summary>
        /// Empties the list immediately and starts the load without awaiting it. LoadFileTypesAsync
        /// later replaces Items with a new collection.
        /// </summary>
        public override void LoadData(LoadEventMessage data)
        {
            Items.Clear();

            LoadFileTypesAsync();
        }

        private async void LoadFileTypesAsync()
        {
            bool retry = false;

            do
            {
                try
                {
                    SetBusy("Dateitypen werden abgerufen...");
                    Mouse.OverrideCursor = Cursors.AppStarting;

                    QlDataContext context = ConnectionManager.NewDataContext("LoadFileTypesAsync");

                    try
                    {
                        // Entities are read without tracking because this context is disposed
                        // right after the query, and saves later use a fresh context for each
                        // item. The filter keeps rows of the current client that are not marked
                        // deleted and whose Bezeichnung does not start with "[intern]", sorted by
                        // Bezeichnung.
                        DateiTypViewModel[] dbEntries = await context.Dokumententypen
                            .AsNoTracking()
                            .Where(dt => dt.MandantenId == IdentityManager.ClientId 
                                         && dt.TechDaten.Geloescht == false 
                                         && dt.Bezeichnung.StartsWith("[intern]") == false)
                            .OrderBy(dt => dt.Bezeichnung)
                            .Select(x => new DateiTypViewModel(x)).ToArrayAsync();

                        Items = new ObservableCollection<DateiTypViewModel>(dbEntries);

                        // Resetting retry lets a successful attempt that follows a retried failure
                        // end the loop.
                        retry = false;
                    }
                    finally
                    {
                        if (context != null)
                        {
                            await context.DisposeAsync();
                        }
                    }
                }
                catch (Exception)
                {
                    // The loop repeats only when the user picks retry. Cancel leaves Items empty,
                    // as LoadData cleared it.
                    retry = Msg.Show("Vordefinierte Daten", "Ladefehler", "Leider trat ein Fehler beim Speichern auf." + "<br />" + "Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.",
                            MsgButtons.retrycancel, MsgIcons.error, MsgResult.retry) == MsgResult.retry;
                }
                finally
                {
                    // Runs after every attempt, successful or not, so the busy state and the
                    // cursor are reset before any retry.
                    ClearBusy();
                    Mouse.OverrideCursor = null;
                }
            } while (retry);
        }

        public override bool LoadDataRequested(LoadEventMessage data)
        {
            return true;
        }

        /// <summary>
        /// Each item is saved on its own by UpdateItemAsync, so the page-level save does no work
        /// here and reports success.
        /// </summary>
        public override bool SaveDataRequested(SaveEventMessage data)
        {
            return true;
        }

        public override bool SaveData(SaveEventMessage data)
        {
            return true;
        }

        #region ISupportsActionMenu

        /// <summary>
        /// A new array is built on every read. The strings passed as command parameters must match
        /// the cases in ActionCommandExecuted.
        /// </summary>
        public ActionItemBase[] ActionMenuItems
        {
            get
            {
                return
                [
                    new ActionItem("Dateityp hinzufügen...", ActionIcons.Plus, ActionCommand, "ADD"),
                    new ActionItem("Dateityp bearbeiten...", ActionIcons.Edit, ActionCommand, "EDIT"),
                    new ActionSeparatorItem(),
                    new ActionItem("Dateityp löschen...", ActionIcons.Delete, ActionCommand, "DELETE"),
                ];
            }
        }

        /// <summary>
        /// The context menu shows the same entries as the action menu.
        /// </summary>
        public ActionItemBase[] ContextMenuItems => ActionMenuItems;

        public System.Action<ISupportsActionMenu> UpdateActionMenuItems { get; set; }

        #endregion
    }
    
    /// <summary>
    /// Holds one template together with a checked flag, and turns on the base class's change
    /// tracking for them.
    /// </summary>
    public class DateiTypIconViewModel : ViewModelBase
    {
        public object Template
        {
            get { return GetValue<object>(); }
            set { SetValue(value); }
        }

        public bool Checked
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }
        
        protected override bool ChangeTrackingEnabled => true;
    }
}
