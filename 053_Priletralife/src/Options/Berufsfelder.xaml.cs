/*
 * Lists the Berufsfelder of the accessible client and lets the user add, edit and soft-delete them
 * through modal dialogs. LoadData takes the client list from the navigation parameter, resets its
 * caches and starts LoadDataAsync, which fills Items with BerufsfeldViewModel wrappers. Each
 * command checks rights in CanExecute and passes its dialog method to
 * PermissionManager.ProtectView. The dialog methods save through AddItemAsync or UpdateItemAsync,
 * each of which opens its own short-lived data context and offers a retry on failure. Edits are
 * bound directly to the selected view model, so Cancel has to restore its original values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using DevExpress.Data;
using DevExpress.Mvvm;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.Resources;
using Strings = Priletra.life.Resources.Strings;
using Raldero.Components.UI;


namespace Priletra.life.Options
{
    public class BerufsfelderViewModel : Raldero.Infrastructure.BaseClasses.ListDataItemsViewModel<BerufsfeldViewModel>
    {
        Dictionary<int, string> Mandanten { get; set; } = new();

        public BerufsfelderViewModel()
        {
            EditCommand = new Raldero.Components.Commands.RelayCommand(EditCommandExecuted, EditCommandCanExecute);
            AddCommand = new Raldero.Components.Commands.RelayCommand(AddCommandExecuted, AddCommandCanExecute);
            DeleteCommand = new Raldero.Components.Commands.RelayCommand(DeleteCommandExecuted, DeleteCommandCanExecute);
        }



        public override void LoadData(Raldero.Infrastructure.Messages.LoadEventMessage data)
        {
            // NavigationParameter must be a List<Mandanten>, or the cast throws. Clearing
            // _ClientIdCache makes AccessableClientIDs re-read the current client ID for this
            // load.
            AccessableClients = (List<Mandanten>)NavigationParameter;
            _ClientIdCache = null;
            Items.Clear();
            Mandanten.Clear();
            // This call is not awaited, so LoadData returns while the query is still running and
            // Items fills in afterwards.
            LoadDataAsync();
        }

        public async void LoadDataAsync()
        {
            var context = ConnectionManager.NewDataContext("Berufsfelder");
            try
            {
                // Only Berufsfelder whose MandantID is in AccessableClientIDs are fetched. The
                // matching Mandanten rows are then loaded in one query to supply display names.
                var berufsfelder =
                    await context.Berufsfelder.Where(bf => AccessableClientIDs.Contains(bf.MandantID)).ToArrayAsync();
                var MandantenIDs = berufsfelder.Select(g => g.MandantID).Distinct().ToArray();
                var myMandanten = await context.Mandanten.Where(m => MandantenIDs.Contains(m.ID)).ToArrayAsync();

                foreach (var item in berufsfelder)
                {
                    // First throws if a Berufsfeld's MandantID has no Mandanten row. That ends the
                    // load with an exception after the finally block disposes the context.
                    BerufsfeldViewModel g = new(item)
                    {
                        Mandant = myMandanten.First(m => m.ID == item.MandantID).Anzeigename
                    };
                    Items.Add(g);
                }
            }
            finally
            {
                await context.DisposeAsync();
            }
        }


        List<Mandanten> AccessableClients { get; set; }

        int[] _ClientIdCache;

        /// <summary>
        /// Built lazily from the identity's current client ID and reused until LoadData clears it.
        /// For client 7 it is [7], so only MandantID 7 passes the load filter and the edit and
        /// delete checks.
        /// </summary>
        int[] AccessableClientIDs
        {
            get
            {
                if (_ClientIdCache == null)
                {
                    _ClientIdCache = new[] { Identity.IdentityManager.ClientId };
                }
                return _ClientIdCache;
            }
        }



        #region Command EditCommand

        public Raldero.Components.Commands.RelayCommand EditCommand { get; private set; }
        bool EditCommandCanExecute(object Arg)
        {
            // Editing needs a selection plus either global admin rights or a selected item that
            // belongs to an accessible client.
            return SelectedItem != null && (MainModule.GetRightsManager().User.IsGlobalAdmin
                                           || AccessableClientIDs.Contains(SelectedItem.MandantID));
        }

        void EditCommandExecuted(object Arg) =>
            Managers.Permissions.PermissionManager.ProtectView(Managers.Permissions.AccessLevelPage.L02_WriteAccess,
                                                            "B301D73D-B4FC-4D76-BBCE-17A1C7C11DE9",
                                                            NavigationViewModel,
                                                            EditByDialog);

        async void EditByDialog()
        {
            // The loop reopens the dialog after a failed save, with the user's entries still on
            // SelectedItem.
            while (true)
            {
                switch ((MessageResult)DialogService.ShowDialog(new[] { OkDialogCommand, CancelDialogCommand },
                        "Berufsfeld bearbeiten",
                        new BerufsfeldEditViewModel(SelectedItem, AccessableClients)).Id)
                {
                    case MessageResult.OK:
                        // UpdateItemAsync returns false only when the user cancels its retry
                        // prompt. In that case the loop shows the edit dialog again.
                        if (await UpdateItemAsync(SelectedItem))
                        {
                            return;
                        }

                        break;
                    case MessageResult.Cancel:
                        // The dialog edits SelectedItem directly, so cancelling must roll its
                        // properties back.
                        SelectedItem.RestoreOriginalValues();
                        return;
                    // Any other result, such as closing the dialog, returns without restoring
                    // values.
                    default:
                        return;
                }
            }
        }
        #endregion

        #region Command AddCommand


        public Raldero.Components.Commands.RelayCommand AddCommand { get; private set; }
        /// <summary>
        /// Adding requires global or client admin rights and does not need a selection.
        /// </summary>
        bool AddCommandCanExecute(object Arg) => MainModule.GetRightsManager().User.IsGlobalAdmin ||
                                                 MainModule.GetRightsManager().User.IsClientAdmin;

        void AddCommandExecuted(object Arg) =>
            Managers.Permissions.PermissionManager.ProtectView(Managers.Permissions.AccessLevelPage.L02_WriteAccess,
                                                           "B301D73D-B4FC-4D76-BBCE-17A1C7C11DE9",
                                                           NavigationViewModel,
                                                           AddByDialog);

        #endregion

        #region Command DeleteCommand

        public Raldero.Components.Commands.RelayCommand DeleteCommand { get; private set; }
        bool DeleteCommandCanExecute(object Arg)
        {
            return SelectedItem != null && (MainModule.GetRightsManager().User.IsGlobalAdmin
                                            || AccessableClientIDs.Contains(SelectedItem.MandantID));
        }

        void DeleteCommandExecuted(object Arg) =>
            Managers.Permissions.PermissionManager.ProtectView(Managers.Permissions.AccessLevelPage.L02_WriteAccess,
                                                           "B301D73D-B4FC-4D76-BBCE-17A1C7C11DE9",
                                                           NavigationViewModel,
                                                           DeleteByDialog);

        async void DeleteByDialog()
        {
            if (Raldero.Components.Dialogs.Msg.Show("Löschen bestätigen",
                "Wirklich löschen?",
                "Soll das Berufsfeld \"" + SelectedItem.Bezeichnung + "\" wirklich gelöscht werden?", Raldero.Components.Dialogs.MsgButtons.YesNo, Raldero.Components.Dialogs.MsgIcons.QuestionGreen, Raldero.Components.Dialogs.MsgResult.No) == Raldero.Components.Dialogs.MsgResult.Yes)
            {
                // Deletion is soft: the Geloescht flags are set on the view model's TechDaten and
                // saved through UpdateItemAsync, so the row stays in the database.
                var tech = SelectedItem.TechDaten;
                tech.Geloescht = true;
                tech.GeloeschtDatum = DateTime.Now;
                tech.GeloeschtUser = MainModule.ActUser.Acronym;

                if (await UpdateItemAsync(SelectedItem))
                {
                    Log.Info($"Berufsfeld gelöscht: ID {SelectedItem.ID}");
                    // The item leaves the list only after the update succeeded.
                    Items.Remove(SelectedItem);
                }
            }
        }
        #endregion


        async void AddByDialog()
        {
            // The new item defaults to the current client and its display name. It also gets fresh
            // TechDaten for WriteValues to copy.
            BerufsfeldViewModel NewItem = new BerufsfeldViewModel
            {
                MandantID = Identity.IdentityManager.ClientId,
                Mandant = MainModule.ActMandant.Anzeigename,
                TechDaten = new TechDatenType()
            };

            // NewItem is reused on every pass, so after a failed save the dialog reopens with the
            // values already entered.
            while (true)
            {
                switch ((MessageResult)DialogService.ShowDialog(new[] { OkDialogCommand, CancelDialogCommand },
                        "Neues Berufsfeld",
                        new BerufsfeldEditViewModel(NewItem, AccessableClients)).Id)
                {
                    case MessageResult.OK:
                        if (await AddItemAsync(NewItem))
                        {
                            return;
                        }

                        break;
                    default:
                        return;
                }



            }
        }

        async Task<bool> AddItemAsync(BerufsfeldViewModel Item)
        {
            while (true)
            {
                try
                {
                    // Each attempt gets a fresh context, so a retry does not reuse the state of a
                    // failed save.
                    await using (var db = ConnectionManager.NewDataContext("AddItemAsync"))
                    {
                        var DbItem = new Berufsfelder();
                        Item.WriteValues(DbItem);

                        db.Berufsfelder.Add(DbItem);
                        await db.SaveChangesAsync();
                        // Reading the saved entity back carries any values assigned during
                        // SaveChangesAsync into the view model before its ID is logged.
                        Item.ReadValues(DbItem);
                    }

                    // The item is added to the list and selected only after a successful save.
                    Items.Add(Item);
                    SelectedItem = Item;

                    Log.Info($"Berufsfeld hinzugefügt: ID {Item.ID}");
                    return true;
                }
                catch (Exception exc)
                {
                    Log.Info("BerufsfelderViewModel-AddItem-Exception: " + exc.Message);
                    // Retry repeats the whole attempt with a new context. Cancel leaves the loop,
                    // and the method returns false.
                    if (Raldero.Components.Dialogs.Msg.Show("Auswahllistenverwaltung", "Fehler beim Speichern", "Leider trat ein Fehler beim Speichern auf.<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.", Raldero.Components.Dialogs.MsgButtons.RetryCancel,
                            Raldero.Components.Dialogs.MsgIcons.ErrorRed, Raldero.Components.Dialogs.MsgResult.Retry, exc) == Raldero.Components.Dialogs.MsgResult.Retry)
                    { continue; }
                    else
                    { break; }
                }
            }
            return false;
        }

        async Task<bool> UpdateItemAsync(BerufsfeldViewModel Item)
        {
            // Repeats this page's write-access check, this time with no action passed.
            Managers.Permissions.PermissionManager.ProtectView(Managers.Permissions.AccessLevelPage.L02_WriteAccess,
                                                           "B301D73D-B4FC-4D76-BBCE-17A1C7C11DE9",
                                                           NavigationViewModel);
            while (true)
            {
                try
                {
                    await using var db = ConnectionManager.NewDataContext("UpdateItemAsync");
                    // Single throws if the row is missing or duplicated, and the catch turns that
                    // into the retry prompt.
                    var DbItem = db.Berufsfelder.Single(b => b.ID == Item.ID);
                    Item.WriteValues(DbItem);

                    // The change stamps and the save happen only when the context reports
                    // modifications. An unchanged item still returns true.
                    if (db.HasChanges(true))
                    {
                        DbItem.TechDaten.GeaendertDatum = DateTime.Now;
                        DbItem.TechDaten.GeaendertUser = MainModule.ActUser.Acronym;
                        await db.SaveChangesAsync();
                        Log.Info($"Berufsfeld aktualisiert: ID {Item.ID}");
                        // Reloading from the saved entity keeps the view model in step with what
                        // was written, including the new change stamps.
                        Item.ReadValues(DbItem);
                    }
                    return true;
                }
                catch (Exception exc)
                {
                    Log.Info("BerufsfelderViewModel-UpdateItem-Exception: " + exc.Message);
                    if (Raldero.Components.Dialogs.Msg.Show("Auswahllistenverwaltung", "Fehler beim Speichern", "Leider trat ein Fehler beim Speichern auf.<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.", Raldero.Components.Dialogs.MsgButtons.RetryCancel,
                            Raldero.Components.Dialogs.MsgIcons.ErrorRed, Raldero.Components.Dialogs.MsgResult.Retry, exc) == Raldero.Components.Dialogs.MsgResult.Retry)
                    { continue; }
                    else
                    { break; }
                }
            }
            return false;
        }



        public override bool LoadDataRequested(Raldero.Infrastructure.Messages.LoadEventMessage data)
        {
            return true;
        }

        public override bool SaveDataRequested(Raldero.Infrastructure.Messages.SaveEventMessage data)
        {
            return true;
        }

        /// <summary>
        /// Nothing is written here, because each dialog saves its own changes at once.
        /// </summary>
        public override bool SaveData(Raldero.Infrastructure.Messages.SaveEventMessage data)
        {
            return true;
        }


        /// <summary>
        /// The Id values are MessageResult members, which is why the dialog methods can cast the Id
        /// returned by ShowDialog back to MessageResult.
        /// </summary>
        static readonly UICommand OkDialogCommand = new()
            { Id = MessageResult.OK, Caption = Strings.ButtonTextSaveAndClose, IsCancel = false, IsDefault = true };
        static readonly UICommand CancelDialogCommand = new()
            { Id = MessageResult.Cancel, Caption = Strings.ButtonTextCancelAndDiscard, IsCancel = true, IsDefault = false };
    }

}
