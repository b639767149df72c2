/*
 * Manages the tasks of one Feinziel. It loads them from the database, or takes entities passed
 * with the load message, and sorts them into one group per task kind that applies to the given
 * Auftragstyp. Commands then add, delete or set the status of single tasks. Deleted tasks that
 * already had a database id wait in DeletedItems until UpdateItemsAsync writes them back together
 * with every task that has text, each record in its own data context. A blank default task keeps
 * each group non-empty, and blank tasks are skipped when saving. InitializeData must run before
 * the commands or the save, because they work on the groups it builds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Runtime.Caching;
using System.Threading.Tasks;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Messages;
using Priletra.life.data.EntityClasses;
using Priletra.life.Extensions.ValueTypes;
using Raldero.Types;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;
using Microsoft.EntityFrameworkCore;

namespace Priletra.life.Content.Doku.Feinziele.ViewModels
{
    public class AufgabenViewModel : ListDataItemsViewModel<AufgabenGroupViewModel>
    {
        /// <summary>
        /// Id of the Feinziel that every loaded, new or saved task belongs to. It is also the
        /// filter when loading.
        /// </summary>
        internal long FeinzielId;
        private Auftragstyp Auftragstyp;
        private bool IsReadOnly;
        /// <summary>
        /// Removed tasks that have a database id; UpdateItemsAsync writes them and then clears the
        /// list. Tasks with Id 0 are dropped without an entry.
        /// </summary>
        private List<AufgabeViewModel> DeletedItems = new();

        public AufgabenViewModel(long feinzielId, Auftragstyp auftragstyp, bool isReadOnly)
        {
            this.FeinzielId = feinzielId;
            this.Auftragstyp = auftragstyp;
            this.IsReadOnly = isReadOnly;
            this.AddCommand = new Raldero.Components.Commands.RelayCommand<object>(this.AddCommandExecuted, this.AddCommandCanExecute);
            this.DeleteCommand = new Raldero.Components.Commands.RelayCommand<object>(this.DeleteCommandExecuted, this.DeleteCommandCanExecute);
            this.StatusCommand = new Raldero.Components.Commands.RelayCommand<object>(this.StatusCommandExecuted, this.StatusCommandCanExecute);
        }

        public Raldero.Components.Commands.RelayCommand<object> AddCommand { get; }
        /// <summary>
        /// Accepts either a single AufgabeViewModel, or an object array holding the task, an
        /// optional predefined text and an int count of extra positions to skip. A plain task means
        /// no text and no extra offset.
        /// </summary>
        void AddCommandExecuted(object? parameter)
        {
            AufgabeViewModel Aufgabe;
            string? PredefinedLine = null;
            int PredefinedIndexSpace = 0;
            if (parameter is object[] kvp)
            {
                Aufgabe = (AufgabeViewModel)kvp[0];
                PredefinedLine = kvp[1]?.ToString();
                // The third entry must be a boxed int, or this cast throws.
                PredefinedIndexSpace = (int)kvp[2];
            }
            else
            {
                Aufgabe = (AufgabeViewModel)parameter;
            }

            this.AddAufgabe(Aufgabe, PredefinedLine, PredefinedIndexSpace);
        }

        void AddAufgabe(AufgabeViewModel Aufgabe, string? PredefinedLine, int PredefinedIndexSpace)
        {
            // The new entity is unsaved (ID 0). The executor column holds the task kind's numeric
            // value as text, and the optional predefined line becomes its text.
            var item = new FeinzieleAufgaben()
            {
                FeinzielID = this.FeinzielId,
                Ausfuehrender = ((int)Aufgabe.Art).ToString(),
                Aufgabe = PredefinedLine
            };

            var group = Aufgabe.Parent;
            // Inserts after the given task plus the offset. For example, a task at index 2 with
            // offset 1 gives insert index 4. An index beyond Count makes Insert throw.
            var index = group.Items.IndexOf(Aufgabe) + 1 + PredefinedIndexSpace;
            group.Items.Insert(index, new AufgabeViewModel(group, item));
        }

        bool AddCommandCanExecute(object parameter) => (parameter != null && !this.IsReadOnly);

        public Raldero.Components.Commands.RelayCommand<object> DeleteCommand { get; }
        void DeleteCommandExecuted(object parameter)
        {
            var item = (AufgabeViewModel)parameter;
            // A task with empty text is first reset to its original values, then stamped as
            // deleted in its technical data.
            if (string.IsNullOrEmpty(item.Aufgabe)) item.RestoreOriginalValues();
            item.TechDaten.DeletedNow();
            var group = item.Parent;
            group.Items.Remove(item);
            // Only tasks with a database id need writing back; unsaved new ones simply disappear.
            if (item.Id != 0) this.DeletedItems.Add(item);

            // insert default aufgabe if group is empty
            if (!group.Items.Any()) EnsureDefaultGroupData(group);
        }

        bool DeleteCommandCanExecute(object parameter) => parameter != null && !this.IsReadOnly;

        /// <summary>
        /// Command to updates the Status
        /// </summary>
        public Raldero.Components.Commands.RelayCommand<object> StatusCommand { get; }
        void StatusCommandExecuted(object parameter)
        {
            // Expects an object array of the task and an AufgabenStatus. The status is only set on
            // the view model and reaches the database at the next save.
            var parameters = (object[])parameter;
            var item = (AufgabeViewModel)parameters[0];
            var status = (AufgabenStatus)parameters[1];
            item.Status = status;
        }

        bool StatusCommandCanExecute(object parameter) => parameter != null && !this.IsReadOnly;

        /// <inheritdoc />
        public override async void LoadData(LoadEventMessage data) 
        {
            // Always queries the database first. Entities passed in the message parameters, if
            // there are any, then replace the loaded tasks.
            var items = await this.LoadDataAsync();

            // use passed entity if specified
            var feinzielAufgaben = (FeinzieleAufgaben[]?)data.Parameters;
            if (feinzielAufgaben != null && feinzielAufgaben.Any()) items = feinzielAufgaben.Select(x => new AufgabeViewModel(x)).ToArray(); 

            this.InitializeData(items); 
        }

        internal async Task<AufgabeViewModel[]> LoadDataAsync()
        {
            // Uses a fresh context per call, disposed in finally even when the query throws.
            // Entities are read untracked, and the save later works in a new context.
            var db = ConnectionManager.NewDataContext("LoadDataAsync");
            try
            {
                // Loads only rows of this Feinziel that are not marked deleted in their technical
                // data.
                var items = await db.FeinzieleAufgaben.AsNoTracking()
                    .Where(x => x.FeinzielID == this.FeinzielId && !x.TechDaten.Geloescht).ToArrayAsync();
                return items.Select(x => new AufgabeViewModel(x)).ToArray();
            }
            finally { await db.DisposeAsync(); }
        }

        internal void InitializeData(AufgabeViewModel[] items) 
        {
            // Keeps each task kind whose DisplayAuftragstyp attribute names this Auftragstyp; that
            // attribute supplies the group's display name. SingleOrDefault throws if one kind
            // carries two attributes for the same Auftragstyp.
            var arten = Enum.GetValues(typeof(AufgabenArten))
                .Cast<AufgabenArten>()
                .Select(x => (Art: x, Display: x.GetAttributes<DisplayAuftragstypAttribute>().SingleOrDefault(y => y.Auftragstyp == this.Auftragstyp))) // get all AufgabenArten relevant for this Auftragstyp
                .Where(x => x.Display != null).ToArray();
            // If no kind matches, falls back to kinds tagged for Auftragstyp.Unknown. Tasks whose
            // kind ends up without a group are neither shown nor saved.
            if (!arten.Any()) arten = Enum.GetValues<AufgabenArten>()
                    .Select(x => (Art: x, Display: x.GetAttributes<DisplayAuftragstypAttribute>().SingleOrDefault(y => y.Auftragstyp == Auftragstyp.Unknown))) // workaround, get all AufgabenArten relevant to 'Unknown' Auftragstyp
                    .Where(x => x.Display != null).ToArray();

            // Groups follow the enum order of the chosen kinds.
            base.Items = new(this.GetGroupedAufgaben(arten, items).ToArray());
        }

        IEnumerable<AufgabenGroupViewModel> GetGroupedAufgaben((AufgabenArten Art, DisplayAuftragstypAttribute Display)[] arten, AufgabeViewModel[] items)
        {
            foreach (var art in arten)
            {
                var group = new AufgabenGroupViewModel(this, art.Art, art.Display.Name);
                var groupedItems = items.Where(x => x.Art == art.Art).ToArray();
                if (groupedItems.Any())
                {
                    group.Items = new(groupedItems);
                    // Loaded tasks get their Parent set here, so Add and Delete can find their
                    // group.
                    foreach (var item in groupedItems) item.Parent = group;
                }
                else
                {
                    // insert default aufgabe if group is empty
                    EnsureDefaultGroupData(group);
                }

                yield return group;
            }
        }

        /// <summary>
        /// Adds a task of the group's kind with no text. UpdateItemsAsync skips it until text is
        /// entered.
        /// </summary>
        void EnsureDefaultGroupData(AufgabenGroupViewModel group)
        {
            var feinzieleAufgaben = new FeinzieleAufgaben()
            {
                FeinzielID = this.FeinzielId,
                Ausfuehrender = ((int)group.Art).ToString()
            };

            group.Items.Add(new AufgabeViewModel(group, feinzieleAufgaben));
        }

        /// <inheritdoc />
        public override bool LoadDataRequested(LoadEventMessage data) => true;

        /// <inheritdoc />
        public override bool SaveDataRequested(SaveEventMessage data) => true;

        /// <inheritdoc />
        public override bool SaveData(SaveEventMessage data) => true;

        /// <summary>
        /// Saves the tasks with text from all groups plus the deleted tasks, one at a time. It
        /// returns false at the first task that fails without a retry, and DeletedItems is then
        /// left uncleared so a later call writes them again.
        /// </summary>
        internal async Task<bool> UpdateItemsAsync()
        {
            // We explicitly use an array to avoid loading data during save operation
            var items = this.Items.SelectMany(x => x.Items).Where(x => !string.IsNullOrEmpty(x.Aufgabe)).Concat(this.DeletedItems).ToArray();
            foreach (var item in items)
            {
                if (!await this.UpdateItemAsync(item)) return false;
            }

            this.DeletedItems.Clear();
            return true;
        }

        /// <summary>
        /// Writes one task in its own data context. A task with Id 0 is inserted using its original
        /// entity; any other is re-read by id and overwritten with the view model's values. Only
        /// when HasChanges is set are the technical timestamps updated and the record saved.
        /// </summary>
        private async Task<bool> UpdateItemAsync(AufgabeViewModel item)
        {
            var Retry = false;
            do
            {
                try
                {
                    var db = ConnectionManager.NewDataContext("UpdateItemAsync");
                    try
                    {
                        // Takes the id from the original entity first, so the add-or-update choice
                        // follows the stored ID.
                        if (item.Id != item.OriginalItem.ID) item.Id = item.OriginalItem.ID;
                        var IsAdding = item.Id == 0;

                        FeinzieleAufgaben dbItem;
                        if (IsAdding) { dbItem = item.OriginalItem; db.FeinzieleAufgaben.Add(dbItem); } // add original entity
                        else dbItem = await db.FeinzieleAufgaben.SingleAsync(b => b.ID == item.Id);

                        // A task without a Feinziel id gets this view model's id.
                        if (item.FeinzielId == 0) item.FeinzielId = this.FeinzielId;
                        item.WriteValues(dbItem);
                        if (item.HasChanges)
                        {
                            dbItem.TechDaten.ChangedNow();
                            await db.SaveChangesAsync();
                            Log.Info($"Feinziel-Aufgabe {(IsAdding ? "hinzugefügt" : "aktualisiert")}: Id {item.Id}");

                            // After saving, the entity carries its database ID. It becomes the new
                            // original, so the next save updates instead of adding again.
                            item.ReadValues(dbItem);
                            item.OriginalItem = dbItem;
                            item.ResetChangeTracker();
                        }
                        return true;
                    }
                    finally { await db.DisposeAsync(); }
                }
                catch (Exception ex)
                {
                    // On any error, logs it and asks the user. Retry repeats the whole attempt
                    // with a new context, and OK ends with false.
                    Log.Error(ex, $"AufgabenViewModel::UpdateItemAsync()-Exception: {ex.Message}");
                    Retry = Msg.Show("Feinziele", "Fehler beim Speichern", "Leider trat ein Fehler beim Speichern auf.<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.",
                                        MsgButtons.OkRetry, MsgIcons.Error, MsgResult.Retry, ex) == MsgResult.Retry;
                }
            } while (Retry);

            return false;
        }
    }
}
