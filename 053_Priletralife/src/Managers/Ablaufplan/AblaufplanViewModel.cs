/*
 * Manages the ordered content sections of one lesson (Unterricht), loaded either by its own id or
 * by an order id, and writes every add, edit and delete straight to the database. LoadData reads
 * the navigation parameter and calls LoadDataAsync, which creates a lesson row for an order if
 * none exists yet. ActionCommand sends ADD, DUPLICATE, EDIT and DEL through an edit dialog or a
 * delete confirmation to UpdateItemAsync, which saves one item on a fresh data context and offers
 * a retry on failure. StartSelectAblaufplanByDialog copies the sections of a chosen plan into the
 * lesson.
 */
using DevExpress.Mvvm;
using Microsoft.EntityFrameworkCore;
using Priletra.life.Content.Ablaufpläne;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Infrastructure.Navigation;
using Priletra.life.Resources;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Priletra.life.Managers.Ablaufplan
{
    public class AblaufplanViewModel : ListDataItemsViewModel<AblaufplanInhaltViewModel>
    {
        /// <summary>
        /// Lesson whose contents are shown; stays 0 when the view is opened from an order until
        /// LoadData takes the id of the loaded or newly created lesson.
        /// </summary>
        private int UnterrichtId;
        /// <summary>
        /// Set only when the view is opened from an order; it switches the lesson lookup to
        /// AuftragID and stops a chosen plan from overwriting the lesson's name and goal.
        /// </summary>
        private int? OrderId;
        /// <summary>
        /// Wrapper taken from the navigation parameter; every command action runs inside it, so
        /// LoadData must have run before any command executes.
        /// </summary>
        private Action<Action> ProtectCommandAction;

        public IAblaufplanViewModel Ablaufplan
        {
            get => GetValue<IAblaufplanViewModel>();
            set => SetValue(value);
        }

        /// <summary>
        /// The getter builds a new RelayCommand on every access.
        /// </summary>
        public RelayCommand<string> ActionCommand { get => new RelayCommand<string>(ActionCommandExecuted, ActionCommandCanExecute); }

        /// <summary>
        /// Unknown parameters fall through to the default branch and do nothing.
        /// </summary>
        public void ActionCommandExecuted(string parameter)
            => ProtectCommandAction(() =>
            {
                switch (parameter)
                {
                    case "ADD":
                        StartAdd();
                        return;
                    case "DUPLICATE":
                        StartAdd(SelectedItem);
                        return;
                    case "EDIT":
                        StartEdit(SelectedItem);
                        return;
                    case "DEL":
                        // DEL acts on all selected items, although CanExecute checks only
                        // SelectedItem.
                        DeleteByDialog(SelectedItems.ToArray());
                        return;
                    default:
                        return;
                }
            }
            );

        public bool ActionCommandCanExecute(string parameter)
        {
            switch (parameter)
            {
                case "ADD":
                    return true;
                case "EDIT":
                case "DUPLICATE":
                case "DEL":
                    return SelectedItem is not null;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Starts an empty section for the current lesson, or a copy of template when duplicating,
        /// and sorts it after all existing sections.
        /// </summary>
        void StartAdd(AblaufplanInhaltViewModel template = null)
        {
            AblaufplanInhaltViewModel item = new(new UnterrichteInhalte() { UnterrichtID = UnterrichtId });
            if (template is not null)
            {
                // Values are copied from the template's stored entity, not from its possibly
                // edited view model values.
                item.ReadValues(template.OriginalItem);
                // Id 0 marks the copy as new, so EditByDialog and UpdateItemAsync insert it
                // instead of updating the template.
                item.Id = 0; // Neue ID wird bei EditByDialog gezogen
            }
            // höchste Reihenfolge ermitteln und in item übernehmen
            int high = Items.OrderByDescending(x => x.Reihenfolge).FirstOrDefault()?.Reihenfolge ?? 0;
            // Example: sections with Reihenfolge 1, 3 and 2 give high = 3, so the new item gets 4;
            // with no sections it gets 1.
            item.Reihenfolge = ++high;
            EditByDialog(item);
        }

        void StartEdit(AblaufplanInhaltViewModel item) => EditByDialog(item);

        /// <summary>
        /// Shows the edit dialog until a save succeeds or the user stops; a new item reaches Items
        /// only through a successful UpdateItemAsync, so cancelling an add simply drops it.
        /// </summary>
        async void EditByDialog(AblaufplanInhaltViewModel item)
        {
            bool isAdding = item.Id == 0;
            string dialogTitle = isAdding ? "Abschnitt hinzufügen" : "Abschnitt bearbeiten";
            var Dialog = GetService<IDialogService>("InhaltEditDialog");
            while (true)
            {
                // The result is the Id of the pressed UICommand, so it matches the MessageResult
                // values set on OkDialogCommand and CancelDialogCommand.
                var dlg = Dialog.ShowDialog(new[] { OkDialogCommand, CancelDialogCommand }, dialogTitle, new AblaufplanInhaltEditViewModel(item))!.Id;
                if (dlg is MessageResult.OK)
                {
                    if (await UpdateItemAsync(item)) // nur bei Erfolg aus Endlosschleife ausbrechen; andernfalls erneut anbieten
                        break;
                }
                else if (dlg is MessageResult.Cancel)
                {
                    // A new item has no stored state to go back to, so only edits are rolled back.
                    if (!isAdding)
                        item.RestoreOriginalValues(); // ursprüngliche Werte wiederherstellen
                    break;
                }
                else
                    break;
            }
        }

        /// <summary>
        /// Saves one item on a new data context per attempt and returns true on success, also when
        /// there was nothing to save; returns false only when the user chooses Abort or Ignore
        /// after an error.
        /// </summary>
        async Task<bool> UpdateItemAsync(AblaufplanInhaltViewModel item)
        {
            bool retry;
            do
            {
                retry = false;
                try
                {
                    UnterrichteInhalte dbItem;
                    QlDataContext db = ConnectionManager.NewDataContext();
                    try
                    {
                        bool IsAdding = item.Id == 0;
                        if (IsAdding) // neuen Eintrag hinzufügen, andernfalls vorhandenen aktualisieren
                        {
                            // The item's own entity is attached for insert, so after saving it
                            // holds the database-assigned ID.
                            dbItem = item.OriginalItem;
                            db.UnterrichteInhalte.Add(dbItem);
                        }
                        else
                        {
                            // SingleAsync throws if the row is missing, which leads to the error
                            // dialog below.
                            dbItem = await db.UnterrichteInhalte.SingleAsync(b => b.ID == item.Id);
                        }
                        item.WriteValues(dbItem);
                        // Only the change check decides whether anything is written; without
                        // changes nothing is saved and Items is not touched.
                        if (item.HasChanges)
                        {
                            dbItem.TechDaten.ChangedNow();
                            await db.SaveChangesAsync();
                            Log.Info($"Ablaufplaninhalt {(IsAdding ? "hinzugefügt" : "aktualisiert")}: Id {item.Id}");
                            // aktuelle Werte des EntityObject in item übertragen
                            item.ReadValues(dbItem);
                            item.OriginalItem = dbItem;
                            if (IsAdding)
                                Items.Add(item);
                            item.ResetChangeTracker();  // reset tracking information
                        }
                    }
                    finally
                    {
                        if (db != null)
                            await db.DisposeAsync();
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    Log.Info("AblaufplanViewModel::UpdateItemAsync - Exception: " + ex.Message);
                    // Only Retry repeats the loop; Abort and Ignore end it and the method returns
                    // false.
                    retry = Msg.Show("Ablaufplan",
                                     "Fehler beim Speichern",
                                     "Leider trat ein Fehler beim Speichern auf.<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.",
                                     MsgButtons.AbortRetryIgnore,
                                     MsgIcons.Custom,
                                     MsgResult.Retry,
                                     ex) == MsgResult.Retry;
                }
            } while (retry);
            return false;
        }

        internal async void DeleteByDialog(AblaufplanInhaltViewModel[] itemsToDelete)
        {
            string text = itemsToDelete.Length == 1 ? "Inhalt löschen" : "Inhalte löschen";
            // Example: three items give "die ausgewählten 3 Inhalte"; any answer other than Yes
            // deletes nothing.
            if (Msg.Show(text, text, $"Möchten Sie " + (itemsToDelete.Length == 1 ? "den ausgewählten Inhalt" : $"die ausgewählten {itemsToDelete.Length} Inhalte") + $" wirklich löschen?",
                MsgButtons.YesNo, MsgIcons.Question, MsgResult.None, null) == MsgResult.Yes)
                await DeleteItems(itemsToDelete);
        }

        /// <summary>
        /// Deletion is soft: each item is marked with DeletedNow and saved through UpdateItemAsync
        /// one after another, so a failure affects only that item.
        /// </summary>
        async Task DeleteItems(AblaufplanInhaltViewModel[] itemsToDelete)
        {
            foreach (var item in itemsToDelete)
            {
                item.TechDaten.DeletedNow();
                if (await UpdateItemAsync(item))
                    Items.Remove(item);
                else
                    item.RestoreOriginalValues(); // ursprüngliche Werte wiederherstellen
            }
        }

        /// <summary>
        /// If sections exist, Yes keeps them, No marks them for deletion before the plan is
        /// applied, and Cancel ends without opening the selection dialog.
        /// </summary>
        public void StartSelectAblaufplanByDialog()
        {
            bool OverrideInhalte = false;
            if (Items.Any())
            {
                var result = Msg.Show("Auftragsstammdaten",
                    "Inhalte bereits vorhanden",
                    "Im Folgenden werden Sie aufgefordert einen Ablaufplan auszuwählen. Allerdings sind bereits Inhalte vorhanden.<br/><br/>Sollen die derzeitigen Inhalte beibehalten werden?",
                    MsgButtons.YesNoCancel,
                    MsgIcons.Warning,
                    MsgResult.Cancel);
                if (result is MsgResult.Cancel)
                    return;
                if (result is MsgResult.No)
                    OverrideInhalte = true;
            }
            //  Dialog zur Auswahl und ggf. Anlage eines AblaufplanViewModel
            Dialog.ShowSelectDialog<IAblaufplanViewModel>(typeof(AblaufplänePage), "Ablaufplan auswählen",
                  (x) => OnAblaufplanSelected(x, OverrideInhalte));
        }

        /// <summary>
        /// Copies all non-deleted sections of the chosen plan, ordered by Abschnitt, into the
        /// lesson as new entries with status Ausstehend and saves them together with the lesson's
        /// new LehrplanID.
        /// </summary>
        async void OnAblaufplanSelected(IAblaufplanViewModel ablaufplan, bool overrideExistingInhalte)
        {
            SetBusy("Inhalte werden übernommen...");
            QlDataContext db = ConnectionManager.NewDataContext();
            try
            {
                // The lesson is loaded with tracking so that its changed fields and the new
                // entries are written by the single SaveChangesAsync below.
                var item = await db.Unterrichte.SingleAsync(x => x.ID == UnterrichtId);
                if (!OrderId.HasValue)
                {
                    item.Bezeichnung = ablaufplan.Bezeichnung;
                    item.Lernziel = ablaufplan.Lernziel;
                }
                item.LehrplanID = ablaufplan.Id;
                if (overrideExistingInhalte)
                    await DeleteItems(Items.ToArray());
                // Read without tracking, since only their values are copied into new lesson
                // entries.
                var AblaufplanInhalte = await db.LehrpläneInhalte.AsNoTracking()
                    .Where(x => x.LehrplanID == ablaufplan.Id && !x.TechDaten.Geloescht)
                    .OrderBy(x => x.Abschnitt)
                    .ToArrayAsync();
                foreach (var x in AblaufplanInhalte)
                {
                    UnterrichteInhalte inhalt = new()
                    {
                        Abschnitt = x.Abschnitt,
                        Abschnittsname = x.Abschnittsname,
                        BezugARP = x.BezugARP,
                        BezugRLP = x.BezugRLP,
                        Zeitraum = x.Zeitraum,
                        Kategorie = x.Kategorie,
                        KompetenzID = x.KompetenzID,
                        LehrplanabschnittID = x.ID,
                        Methode = x.Methode,
                        Reihenfolge = x.Reihenfolge,
                        Status = (int)Raldero.Types.Enums.LehrplanAbschnittStatus.Ausstehend,
                        Thema = x.Thema
                    };
                    item.Inhalte.Add(inhalt);
                }
                await db.SaveChangesAsync();
                // Every entry in the lesson's Inhalte collection after saving is wrapped in a view
                // model and appended to Items.
                foreach (var obj in item.Inhalte)
                    Items.Add(new(obj));
                Ablaufplan = ablaufplan;
            }
            finally
            {
                if (db != null)
                    await db.DisposeAsync();
                // Runs even when loading or saving throws, so the busy indicator is always
                // cleared.
                ClearBusy();
            }
        }

        /// <summary>
        /// Sets the ids from the navigation parameter, then loads lesson, plan and sections and
        /// replaces Items with a new collection.
        /// </summary>
        public override async void LoadData(Raldero.Infrastructure.Messages.LoadEventMessage data)
        {
            SetBusy("Ablaufplan wird abgerufen...");
            var Parameter = (AblaufplanViewParameter)NavigationParameter;
            ProtectCommandAction = Parameter.ProtectCommandAction;
            // Unterricht hinzufügen oder bearbeiten?
            if (Parameter.SourceType == typeof(Auftraege))
                OrderId = Parameter.IdentifierFunction();
            else
                UnterrichtId = Parameter.IdentifierFunction();
            try
            {
                var (unterricht, ablaufplan, inhalte) = await LoadDataAsync();
                // In the order case UnterrichtId is still 0 here, so the id of the found or
                // created lesson is stored for later saves and plan selection.
                if (UnterrichtId == 0)      // Unterricht ist neu hinzugefügt worden
                    UnterrichtId = unterricht.ID;
                // A missing or soft-deleted plan leaves Ablaufplan unchanged.
                if (ablaufplan is not null)
                    Ablaufplan = new Priletra.life.Content.Ablaufpläne.AblaufplanViewModel(ablaufplan);
                Items = new ObservableCollection<AblaufplanInhaltViewModel>(
                    inhalte.Select(x => new AblaufplanInhaltViewModel(x)).ToArray());
            }
            finally
            {
                ClearBusy();
            }
        }

        /// <summary>
        /// Returns the lesson, its plan if set and not deleted, and all non-deleted sections with
        /// their linked plan section, all read without tracking.
        /// </summary>
        async Task<(Unterrichte unterricht, Lehrpläne ablaufplan, UnterrichteInhalte[] inhalte)> LoadDataAsync()
        {
            QlDataContext db = ConnectionManager.NewDataContext();
            try
            {
                var item = EnsureUnterrichtExists(db, await db.Unterrichte.AsNoTracking().SingleOrDefaultAsync(x => OrderId.HasValue ? x.AuftragID == OrderId : x.ID == UnterrichtId));
                var ablaufplanId = item.LehrplanID;
                Lehrpläne ablaufplan = null;
                if (ablaufplanId.HasValue)
                    ablaufplan = await db.Lehrpläne.AsNoTracking().SingleOrDefaultAsync(x => (x.ID == ablaufplanId.Value) && (!x.TechDaten.Geloescht));
                var inhalte = await db.UnterrichteInhalte.AsNoTracking().Include("Lehrplanabschnitt")
                    .Where(x => x.UnterrichtID == item.ID && (!x.TechDaten.Geloescht)).ToArrayAsync();
                return (item, ablaufplan, inhalte);
            }
            finally
            {
                if (db != null)
                    await db.DisposeAsync();
            }
        }

        /// <summary>
        /// Returns the lesson as given; for an order with no lesson yet it inserts one named
        /// "Auftragskursdaten" and saves at once so that it has an ID, and without an order a
        /// missing lesson throws.
        /// </summary>
        Unterrichte EnsureUnterrichtExists(QlDataContext db, Unterrichte item)
        {
            var ret = item;
            if (ret is null)
            {
                if (OrderId.HasValue)
                {
                    ret = new Unterrichte()
                    {
                        Bezeichnung = "Auftragskursdaten",
                        AuftragID = OrderId,
                    };
                    db.Unterrichte.Add(ret);
                    db.SaveChanges();
                }
                else
                    throw new ArgumentNullException("Entity must not be null!");
            }
            return ret;
        }

        public override bool LoadDataRequested(Raldero.Infrastructure.Messages.LoadEventMessage data) => true;

        public override bool SaveDataRequested(Raldero.Infrastructure.Messages.SaveEventMessage data) => true;

        /// <summary>
        /// Returns true without writing, since each change is already saved when its dialog or
        /// deletion completes.
        /// </summary>
        public override bool SaveData(Raldero.Infrastructure.Messages.SaveEventMessage data) => true;

        /// <summary>
        /// Its Id of MessageResult.OK is the value that EditByDialog checks to start saving.
        /// </summary>
        readonly UICommand OkDialogCommand =
            new UICommand()
            {
                Id = MessageResult.OK,
                Caption = Strings.ButtonTextSaveAndClose,
                IsCancel = false,
                IsDefault = true
            };
        /// <summary>
        /// Marked as the cancel command; its MessageResult.Cancel makes EditByDialog restore
        /// original values of an edited item.
        /// </summary>
        readonly UICommand CancelDialogCommand =
            new UICommand()
            {
                Id = MessageResult.Cancel,
                Caption = Strings.ButtonTextCancelAndDiscard,
                IsCancel = true,
                IsDefault = false
            };
    }
}
