/*
 * Shows the list of reasons ("Verbleibsgründe") the current user may see and lets them add, edit
 * and soft-delete them through dialogs. LoadData resets the caches and starts LoadDataAsync, which
 * queries the rows, wraps each in a VerbleibsgrundViewModel and fills in display names through
 * LoadAdditionalData, reusing the three lookup dictionaries. The Edit, Add and Delete commands
 * check rights in their CanExecute methods and run their dialog through
 * PermissionManager.ProtectView. The dialogs save through AddItemAsync or UpdateItemAsync, each on
 * a fresh data context with its own retry prompt. SaveData writes every listed item back in one
 * pass and clears the cached list.
 */
using DevExpress.Mvvm;
using Microsoft.EntityFrameworkCore;
using Priletra.emaw.Core;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Enumerations;
using Priletra.life.Identity;
using Priletra.life.Managers.Auftrag;
using Priletra.life.Managers.Permissions;
using Priletra.life.Resources;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Raldero.Infrastructure.Messages;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Threading.Tasks;

namespace Priletra.life.Options
{
    public partial class VerbleibsgründeViewModel : ListDataItemsViewModel<VerbleibsgrundViewModel>
    {
        #region Data Members

        /// <summary>
        /// Backing store for AccessableClientIDs. LoadData sets it to null so the rights are read
        /// again on the next access.
        /// </summary>
        private int[] _ClientIdCache;

        /// <summary>
        /// ID-to-name lookups shared by every LoadAdditionalData call. They let each client, order
        /// or stage be queried once per load rather than once per item.
        /// </summary>
        private Dictionary<int, string> Mandanten { get; set; } = new Dictionary<int, string>();
        private Dictionary<int, string> Aufträge { get; set; } = new Dictionary<int, string>();
        private Dictionary<int, string> Abschnitte { get; set; } = new Dictionary<int, string>();

        #endregion

        #region Constructors

        public VerbleibsgründeViewModel()
        {
            EditCommand = new RelayCommand(EditCommandExecuted, EditCommandCanExecute);
            AddCommand = new RelayCommand(AddCommandExecuted, AddCommandCanExecute);
            DeleteCommand = new RelayCommand(DeleteCommandExecuted, DeleteCommandCanExecute);
            // Read once here and handed to every edit dialog this view model opens.
            EmawGründe = Helper.GetVerbleibsgründe();
        }

        #endregion

        #region Data Loading

        public override void LoadData(LoadEventMessage data)
        {
            // The navigation parameter must be a List<Mandanten>, or the cast throws. The list is
            // passed on to the edit dialogs.
            AccessableClients = (List<Mandanten>)NavigationParameter;
            _ClientIdCache = null;
            Items.Clear();
            Mandanten.Clear();
            Aufträge.Clear();
            Abschnitte.Clear();
            // Not awaited, so LoadData returns before any items arrive.
            LoadDataAsync();
        }

        #endregion

        #region Public Properties

        public List<VerbleibsgrundModel> EmawGründe { get; set; }

        #endregion

        #region Sicherheitsprüfungen

        private List<Mandanten> AccessableClients { get; set; }
        private int[] AccessableClientIDs
        {
            get
            {
                // ??= binds looser than ?:, so the whole conditional is cached. A client admin
                // gets just their own client ID; any other user gets an empty array, so the check
                // passes for them only if they are a global admin.
                return _ClientIdCache ??= MainModule.GetRightsManager().User.IsClientAdmin ? [IdentityManager.ClientId] : [];                
            }
        }

        #endregion

        #region Edit Command

        public RelayCommand EditCommand { get; private set; }

        private bool EditCommandCanExecute(object Arg)
        {
            // A global admin may edit any selected item. Anyone else needs an item whose MandantID
            // is among the accessible IDs, so items with no client are open only to global admins.
            return SelectedItem != null ? MainModule.GetRightsManager().User.IsGlobalAdmin || SelectedItem.MandantID.HasValue && AccessableClientIDs.Contains(SelectedItem.MandantID.Value) : false;
        }

        private void EditCommandExecuted(object Arg)
        {
            PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, "E2DD257D-71F8-4CFD-895B-1A5D1DA2AE2F", NavigationViewModel, EditByDialog);
        }

        private async void EditByDialog()
        {
            // Shows the dialog again whenever the save returns false, so the user keeps their
            // edits and can try again.
            while (true)
            {
                switch (DialogService.ShowDialog(dialogCommands: [OkDialogCommand, CancelDialogCommand], title: "Verbleibsgrund bearbeiten", viewModel: new VerbleibsgrundEditViewModel(SelectedItem, EmawGründe, AccessableClients)).Id)
                {
                    case MessageResult.OK:
                        if (await UpdateItemAsync(SelectedItem))
                            goto closeAndExit;
                        break;

                    case MessageResult.Cancel:
                        // Cancel puts back the values the dialog changed on the listed item. Any
                        // other result leaves without restoring.
                        SelectedItem.RestoreOriginalValues();
                        goto closeAndExit;

                    default:
                        goto closeAndExit;
                }
            }
        closeAndExit:;
        }

        #endregion

        #region Add Command

        public RelayCommand AddCommand { get; private set; }

        private bool AddCommandCanExecute(object Arg)
        {
            // Adding needs no selection, only global or client admin rights.
            return MainModule.GetRightsManager().User.IsGlobalAdmin || MainModule.GetRightsManager().User.IsClientAdmin;
        }

        private void AddCommandExecuted(object Arg)
        {
            PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, "E2DD257D-71F8-4CFD-895B-1A5D1DA2AE2F", NavigationViewModel, AddByDialog);
        }

        #endregion

        #region Delete Command

        public RelayCommand DeleteCommand { get; private set; }

        private bool DeleteCommandCanExecute(object Arg)
        {
            // Same rule as EditCommandCanExecute.
            return SelectedItem != null ? MainModule.GetRightsManager().User.IsGlobalAdmin || SelectedItem.MandantID.HasValue && AccessableClientIDs.Contains(SelectedItem.MandantID.Value) : false;
        }

        private void DeleteCommandExecuted(object Arg)
        {
            PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, "E2DD257D-71F8-4CFD-895B-1A5D1DA2AE2F", NavigationViewModel, DeleteByDialog);
        }

        private async void DeleteByDialog()
        {
            var Result = Msg.Show("Löschen bestätigen", "Wirklich löschen?", $"Soll der Verbleibsgrund \"{SelectedItem.Bezeichnung}\" wirklich gelöscht werden?",
                MsgButtons.Yes_No, MsgIcons.Question, MsgResult.No);
            // The default button is No, so only an explicit Yes deletes.
            if (Result == MsgResult.Yes)
            {
                // Deletion is soft: the row stays in the database, flagged with time and user.
                // LoadDataAsync filters such rows out.
                var TD = SelectedItem.TechDaten;
                TD.Geloescht = true;
                TD.GeloeschtDatum = DateTime.Now;
                TD.GeloeschtUser = MainModule.ActUser.Acronym;

                if (await UpdateItemAsync(SelectedItem))
                {
                    Log.Info($"Verbleibsgrund gelöscht: ID {SelectedItem.ID}");
                    // Removed from the list only once the save succeeds.
                    Items.Remove(SelectedItem);
                }
            }
        }

        private async void AddByDialog()
        {
            // Created once outside the loop, so the entries survive a failed save and show up
            // again in the reopened dialog.
            var NewItem = new VerbleibsgrundViewModel()
            {
                MandantID = IdentityManager.ClientId,
                Mandant = MainModule.ActMandant.Anzeigename,
                TechDaten = new TechDatenType()
            };

            MessageResult Result;
            while (true)
            {
                Result = (MessageResult)this.DialogService.ShowDialog(dialogCommands: [OkDialogCommand, CancelDialogCommand], title: "Neuer Verbleibsgrund", viewModel: new VerbleibsgrundEditViewModel(NewItem, EmawGründe, AccessableClients)).Id;
                // Cancel and any unknown result close the dialog; the new item is then dropped,
                // because only AddItemAsync puts it into Items.
                if (Result == MessageResult.Cancel)
                    break;
                else if (Result == MessageResult.OK)
                {
                    if (await AddItemAsync(NewItem))
                        break;
                }
                else
                    break;
            }
        }

        #endregion

        #region Data Editing

        /// <summary>
        /// Inserts the item, then adds it to the list and selects it. On an exception the user
        /// chooses: Retry runs the whole attempt again on a new context, while Abort or Ignore
        /// return false.
        /// </summary>
        private async Task<bool> AddItemAsync(VerbleibsgrundViewModel Item)
        {
            bool LoopAgain;
            do
            {
                try
                {
                    await using (var db = ConnectionManager.NewDataContext())
                    {
                        var DbItem = new Verbleibsgruende();
                        Item.WriteValues(DbItem);

                        db.Verbleibsgruende.Add(DbItem);
                        await db.SaveChangesAsync();
                        // Reads the saved row back into the item, so generated values such as the
                        // ID reach the view model.
                        Item.ReadValues(DbItem);
                    }

                    Items.Add(Item);
                    SelectedItem = Item;
                    Log.Info($"Verbleibsgrund hinzugefügt: ID {Item.ID}");

                    return true;
                }
                catch (Exception Exc)
                {
                    Log.Info("VerbleibsgründeViewModel-AddItem-Exception: " + Exc.Message);
                    LoopAgain = Msg.Show("Auswahllistenverwaltung", "Fehler beim Speichern", "Leider trat ein Fehler beim Speichern auf.<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.", MsgButtons.Abort_Retry_Ignore, MsgIcons.Error, MsgResult.Retry, Exc) == MsgResult.Retry;
                }
            } while (LoopAgain);
            return false;
        }

        private async Task<bool> UpdateItemAsync(VerbleibsgrundViewModel Item)
        {
            // Called without a callback, unlike the command handlers.
            PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, "E2DD257D-71F8-4CFD-895B-1A5D1DA2AE2F", NavigationViewModel);
            
            bool LoopAgain;
            do
            {
                try
                {
                    await using var db = ConnectionManager.NewDataContext();
                    // Single throws if the row is gone, which lands in the catch and its retry
                    // prompt.
                    var DbItem = db.Verbleibsgruende.Single(b => b.ID == Item.ID);
                    Item.WriteValues(DbItem);
                    // The change stamp is set and the database written only when WriteValues
                    // actually changed something. An unchanged item still returns true, so the
                    // dialog closes.
                    if (db.HasChanges())
                    {
                        DbItem.TechDaten.GeaendertDatum = DateTime.Now;
                        DbItem.TechDaten.GeaendertUser = MainModule.ActUser.Acronym;
                        await db.SaveChangesAsync();
                        Log.Info($"Verbleibsgrund aktualisiert: ID {Item.ID}");
                        Item.ReadValues(DbItem);
                        // Refreshes the display names in the background without waiting for them.
                        _ = LoadAdditionalData(Item);
                    }
                    return true;
                }
                catch (Exception Exc)
                {
                    Log.Info("VerbleibsgründeViewModel-UpdateItem-Exception: " + Exc.Message);
                    LoopAgain = Msg.Show("Auswahllistenverwaltung", "Fehler beim Speichern", "Leider trat ein Fehler beim Speichern auf.<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.", MsgButtons.Abort_Retry_Ignore, MsgIcons.Error, MsgResult.Retry, Exc) == MsgResult.Retry;
                }
            } while (LoopAgain);
            return false;
        }

        /// <summary>
        /// Counts started loads. Each LoadDataAsync call keeps its own number and stops once a
        /// newer call has raised the counter.
        /// </summary>
        int _LoadVersion;

        /// <summary>
        /// Loads the reasons the user may see (every one for a global admin, else those of the
        /// accessible clients; deleted ones not), then each one's display names.
        /// </summary>
        private async void LoadDataAsync()
        {
            // For example, if LoadData runs twice, the first call holds 1 and the counter becomes
            // 2, so the first loop stops before its next Add.
            var loadVersion = ++_LoadVersion;
            await using var db = ConnectionManager.NewDataContext();
            var items = await db.Verbleibsgruende
                .AsNoTracking()
                .Where(b => (MainModule.GetRightsManager().User.IsGlobalAdmin || (b.MandantID.HasValue && AccessableClientIDs.Contains(b.MandantID.Value)))
                            && (b.TechDaten == null || b.TechDaten.Geloescht == false))
                .OrderBy(g => g.MandantID)
                .ThenBy(g => g.Bezeichnung)
                .ToArrayAsync();

            foreach (var item in items.Select(b => new VerbleibsgrundViewModel(b)))
            {
                // A newer load has started meanwhile, so this one leaves the collections to it.
                if (loadVersion != _LoadVersion)
                    return;
                Items.Add(item);
                // Awaited one item at a time, so each item sees the names the earlier items
                // cached. Two items of the same client therefore cause one client query, not two.
                await LoadAdditionalData(item);
            }
        }

        /// <summary>
        /// Sets the item's client, order, order type and stage names. It only queries IDs that are
        /// not yet in the dictionaries, and uses an empty array when the ID is null or already
        /// cached.
        /// </summary>
        private async Task LoadAdditionalData(VerbleibsgrundViewModel item)
        {
            await using var db = ConnectionManager.NewDataContext();

            var Mand = item.MandantID.HasValue && !Mandanten.ContainsKey(item.MandantID.Value) ? await db.Mandanten.AsNoTracking().Where(m => m.ID == item.MandantID.Value).ToArrayAsync() : [];
            var Auftr = item.AuftragID.HasValue && !Aufträge.ContainsKey(item.AuftragID.Value) ? await db.Auftraege.AsNoTracking().Where(m => m.ID == item.AuftragID.Value).ToArrayAsync() : [];
            var AuftrStufen = item.AbschnittID.HasValue && !Abschnitte.ContainsKey(item.AbschnittID.Value) ? await db.AuftraegeStufen.AsNoTracking().Where(m => m.ID == item.AbschnittID.Value).ToArrayAsync() : [];
            foreach (var m in Mand)
                Mandanten.Add(m.ID, m.Anzeigename);
            foreach (var a in Auftr)
                Aufträge.Add(a.ID, a.Anzeigename);
            foreach (var a in AuftrStufen)
                Abschnitte.Add(a.ID, a.Bezeichnung);

            var g = item;
            g.Mandant = g.MandantID.HasValue ? Mandanten[g.MandantID.Value] : null;
            // Order types come from the cached Listings, not from the database. Single requires
            // exactly one match.
            g.Auftragstyp = g.AuftragstypID.HasValue ? Listings.Auftragstypen.Single(a => a.ID == g.AuftragstypID.Value).KürzelAnzeige : null;
            g.Auftrag = g.AuftragID.HasValue ? Aufträge[g.AuftragID.Value] : null;
            g.Abschnitt = g.AbschnittID.HasValue ? Abschnitte[g.AbschnittID.Value] : null;
        }
        #endregion

        #region ViewModelBase Implementations

        public override bool LoadDataRequested(LoadEventMessage data)
        {
            // Loading is always allowed.
            return true;
        }

        public override bool SaveDataRequested(SaveEventMessage data)
        {
            // Asks to save only when at least one listed item has unsaved changes.
            return Items.Any(x => x.HasChanges);
        }

        public override bool SaveData(SaveEventMessage data)
        {
            using var db = ConnectionManager.NewDataContext();
            // Loads all matching rows in one query rather than one query per item.
            var itemIds = Items.Select(x => x.ID).ToList();
            var dbItems = db.Verbleibsgruende.Where(x => itemIds.Contains(x.ID)).ToArray();
            foreach (var item in Items)
            {
                // Every item is written back, not just the changed ones; rows with no changes are
                // left out of SaveChanges.
                item.WriteValues(dbItems.Single(x => x.ID == item.ID));
            }
            db.SaveChanges();
            // Clears the shared reasons list so the next read picks up the saved values.
            Listings.ClearCache(CachedListToClear.Verbleibsgründe);
            return true;
        }

        #endregion

        #region Private fields

        /// <summary>
        /// Static and shared by all instances. The Id is the MessageResult that the dialog loops
        /// compare against; OK is the default button and Cancel answers the cancel key.
        /// </summary>
        private static readonly UICommand OkDialogCommand = new() { Id = MessageResult.OK, Caption = Priletra.life.Resources.Strings.ButtonTextSaveAndClose, IsCancel = false, IsDefault = true };
        private static readonly UICommand CancelDialogCommand = new() { Id = MessageResult.Cancel, Caption = Priletra.life.Resources.Strings.ButtonTextCancelAndDiscard, IsCancel = true, IsDefault = false };

        #endregion
    }
}
