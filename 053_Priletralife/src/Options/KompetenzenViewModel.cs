/*
 * Shows the competencies the current user may see and lets them be added, edited and soft-deleted
 * through a modal dialog. LoadData takes the client list from the navigation parameter, clears the
 * cached client IDs and the collections, and starts LoadDataAsync. That method queries according
 * to the user's rights and drops its result if a newer load began meanwhile. Each command checks
 * rights in CanExecute and runs its dialog through PermissionManager.ProtectView. AddItemAsync and
 * UpdateItemAsync open a fresh data context per attempt and offer Retry on failure; their bool
 * result tells the dialog loops whether to close or reopen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DevExpress.Mvvm;
using Microsoft.EntityFrameworkCore;
using Priletra.life.Identity;
using Priletra.life.Managers.Permissions;
using Priletra.life.Resources;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Raldero.Infrastructure.Messages;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using RelayCommand = Raldero.Components.Commands.RelayCommand;

namespace Priletra.life.Options
{
   /// <summary>
   /// Diese Klasse kümmert sich um die Liste der Kompetenzen und den dazugehörigen Erfassungsdialog.
   /// </summary>
   public class KompetenzenViewModel : ListDataItemsViewModel<KompetenzViewModel>
   {
      /// <summary>
      /// Annotation für die Dialog-Buttons "Ok"
      /// </summary>
      private static readonly UICommand OkDialogCommand = new() { Id = MessageResult.OK, Caption = Strings.ButtonTextSaveAndClose, IsCancel = false, IsDefault = true };

      /// <summary>
      /// Annotation für die Dialog-Buttons "Abbruch"
      /// </summary>
      private static readonly UICommand CancelDialogCommand = new() { Id = MessageResult.Cancel, Caption = Strings.ButtonTextCancelAndDiscard, IsCancel = true, IsDefault = false };

      /// <summary>
      /// Map für den Zugriff per ClientId auf die Mandanten
      /// </summary>
      Dictionary<int, string> Mandanten { get; set; } = new Dictionary<int, string>();

      #region Container
      public KompetenzenViewModel()
      {
         // Each command pairs its action with a CanExecute check that reads the selected item and
         // the user's rights.
         this.EditCommand = new RelayCommand(this.EditCommandExecuted, this.EditCommandCanExecute);
         this.AddCommand = new RelayCommand(this.AddCommandExecuted, this.AddCommandCanExecute);
         this.DeleteCommand = new RelayCommand(this.DeleteCommandExecuted, this.DeleteCommandCanExecute);
      }

      public override void LoadData(LoadEventMessage data)
      {
         // The navigation parameter must be a List<Mandanten> or null, since any other type makes
         // this cast throw. The list is only passed on to the edit dialogs.
         AccessableClients = (List<Mandanten>)NavigationParameter;

         // Clearing the cache makes AccessableClientIDs re-read the user's rights for this load.
         this._ClientIdCache = null;
         Items.Clear();
         Mandanten.Clear();
         // LoadDataAsync is not awaited, so LoadData returns at once and the collections fill once
         // the queries complete.
         LoadDataAsync();
      }

      /// <summary>
      /// Incremented at the start of each load; a load writes its results only while it still holds
      /// the latest number.
      /// </summary>
      int _LoadVersion;

      public async void LoadDataAsync()
      {
         // Example: load A takes 1, then load B takes 2 before A's queries finish. When A resumes,
         // 1 differs from 2, so A returns without touching Items.
         var loadVersion = ++_LoadVersion;
         var UserIsGlobalAdmin = MainModule.GetRightsManager().User.IsGlobalAdmin;

         await using var qlctx = ConnectionManager.NewDataContext("KompetenzenViewModel");
         
         // Global admins get every row; everyone else gets global rows (MandantID null) plus those
         // of AccessableClientIDs. Example: a client admin of client 7 sees rows with MandantID
         // null or 7, while a user without admin rights sees only the null rows.
         var Daten = await qlctx.Kompetenzen
                                .Where(k => UserIsGlobalAdmin || k.MandantID == null || AccessableClientIDs.Contains(k.MandantID.Value))
                                .ToArrayAsync();

         // The distinct client IDs of the loaded rows, null included, decide which client names
         // are fetched next.
         var MandantenIDs = Daten.Select(g => g.MandantID).Distinct().ToArray();
         
         var mandanten = await qlctx.Mandanten
                                    .Where(m => MandantenIDs.Contains(m.ID))
                                    .ToArrayAsync();

         // A newer load has started meanwhile, so this one leaves the collections to it.
         if (loadVersion != _LoadVersion)
            return;


         // Key -1 holds the entry for global competencies and exists only for global admins.
         if (UserIsGlobalAdmin)
         {
            Mandanten.Add(-1, "Globale Kompetenzen");
         }

         // Of the fetched clients, only the signed-in client gets an entry.
         foreach (var m in mandanten)
         {
            if (m.ID == Identity.IdentityManager.ClientId)
               Mandanten.Add(m.ID, m.Anzeigename);
         }

         for (int i = 0; i < Daten.Length; i++)
         {
            Items.Add(new KompetenzViewModel(Daten[i]));
         }

         // The first item becomes selected so the commands have a target right after loading; an
         // empty result leaves SelectedItem as it was.
         if (Items.Count > 0)
            SelectedItem = Items[0];
      }

      #endregion

      #region Properties
      /// <summary>
      /// Mandanten, die als Navigationsparameter übergeben und im Bearbeitungsdialog angeboten werden.
      /// </summary>
      List<Mandanten> AccessableClients { get; set; }

      /// <summary>
      /// Die IDs der Mandanten, die ein Client-Admin bearbeiten darf: genau sein aktueller Mandant.
      /// Für alle anderen Anwender ist die Menge leer.
      /// </summary>
      int[] AccessableClientIDs
      {
         get
         {
            // Computed once per load and kept until LoadData clears the cache.
            if (_ClientIdCache == null)
            {
               var Sec = MainModule.GetRightsManager().User;
               if (Sec.IsClientAdmin)
                  _ClientIdCache = new int[] { IdentityManager.ClientId };
               else
                  _ClientIdCache = Array.Empty<int>();
            }
            return _ClientIdCache;

         }
      }
      int[] _ClientIdCache;

      /// <summary>
      /// Das Kommando zum Anzeigen der Eingabemaske
      /// </summary>
      public RelayCommand EditCommand { get; private set; }

      /// <summary>
      /// Darf der aktive Anwender das Bearbeiten-Kommando ausführen?
      /// </summary>
      /// <param name="Arg">Command-Parameter (nicht genutzt)</param>
      /// <returns>Kommando verfügbar?</returns>
      private bool EditCommandCanExecute(object Arg)
      {
         // The else belongs to the innermost if. No selection, or a selection without MandantID,
         // yields false for every user. A client-bound item is editable by a global admin, and by
         // others only when its client is in AccessableClientIDs. Example: a client admin of 7 may
         // edit an item of client 7 but not one of client 9.
         if (this.SelectedItem != null)
            if (this.SelectedItem.MandantID.HasValue)
               if (!MainModule.GetRightsManager().User.IsGlobalAdmin)
                  return this.AccessableClientIDs.Contains(this.SelectedItem.MandantID.Value);
               else
                  return true;

         return false;
      }

      /// <summary>
      /// Soll der Detail-Dialog angezeigt werden?
      /// </summary>
      /// <param name="Arg">Command-Parameter (nicht genutzt)</param>
      private void EditCommandExecuted(object Arg)
      {
         // ProtectView receives the write access level, a fixed page key and EditByDialog as the
         // action to run.
         PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, "972CA39A-05BF-47DB-9AB1-6CCAF2DF60FA", this.NavigationViewModel, EditByDialog);
      }

      private async void EditByDialog()
      {
         // The loop reopens the dialog, with the entered values kept, whenever saving fails and
         // the user declines Retry.
         while (true)
         {
            // The dialog edits SelectedItem itself, so its fields change while the dialog is open;
            // Cancel undoes that through RestoreOriginalValues.
            var editVm = new KompetenzEditViewModel(SelectedItem, this.AccessableClients);

            switch ((MessageResult)DialogServiceExtensions.ShowDialog(this.DialogService, new[] { OkDialogCommand, CancelDialogCommand }, "Kompetenz bearbeiten", editVm).Id)
            {
               case MessageResult.OK:
                  // False means the save failed and Retry was declined; break leaves only the
                  // switch, so the loop shows the dialog again.
                  if (await UpdateItemAsync(SelectedItem))
                     return;
                  break;
               case MessageResult.Cancel:
                  SelectedItem.RestoreOriginalValues();
                  return;
               // Any other result closes without saving or restoring.
               default:
                  return;
            }
         }
      }

      /// <summary>
      /// Das Kommando zum Anzeigen der Eingabemaske
      /// </summary>
      public RelayCommand AddCommand { get; private set; }

      /// <summary>
      /// Darf der aktive Anwender das Eingabekommando ausführen?
      /// </summary>
      /// <param name="Arg">Command-Parameter (nicht genutzt)</param>
      /// <returns>Kommando verfügbar?</returns>
      bool AddCommandCanExecute(object Arg)
         => MainModule.GetRightsManager().User.IsGlobalAdmin || MainModule.GetRightsManager().User.IsClientAdmin;

      /// <summary>
      /// Soll der Detail-Dialog angezeigt werden?
      /// </summary>
      /// <param name="Arg">Command-Parameter (nicht genutzt)</param>
      private void AddCommandExecuted(object Arg)
      {
         PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, "972CA39A-05BF-47DB-9AB1-6CCAF2DF60FA", this.NavigationViewModel, AddByDialog);
      }


      /// <summary>
      /// Das Kommando zum Löschen der ausgewählten Kompetenz
      /// </summary>
      public RelayCommand DeleteCommand { get; private set; }

      /// <summary>
      /// Darf der aktive Anwender das Löschen-Kommando ausführen?
      /// </summary>
      /// <param name="Arg">Command-Parameter (nicht genutzt)</param>
      /// <returns>Kommando verfügbar?</returns>
      bool DeleteCommandCanExecute(object Arg)
      {
         // A global admin may delete any selected item, including global ones, which
         // DeleteByDialog then refuses with a message. Other users need a client-bound item whose
         // client is in AccessableClientIDs.
         if (this.SelectedItem != null)
            if (MainModule.GetRightsManager().User.IsGlobalAdmin)
               return true;
            else if (this.SelectedItem.MandantID is int _ClientId)
               return this.AccessableClientIDs.Contains(_ClientId);

         return false;
      }

      /// <summary>
      /// Löscht die ausgewählte Kompetenz.
      /// </summary>
      /// <param name="Arg">Command-Parameter (nicht genutzt)</param>
      private void DeleteCommandExecuted(object Arg)
      {
         PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, "972CA39A-05BF-47DB-9AB1-6CCAF2DF60FA", this.NavigationViewModel, DeleteByDialog);
      }

      async void DeleteByDialog()
      {
         // Competencies without MandantID are never deleted; only a message is shown.
         if (!SelectedItem.MandantID.HasValue)
            Msg.Show(
               "Verwaltung",
               "Löschen nicht möglich",
               "Diese Basiskompetenz wird softwareintern verwendet und kann deshalb nicht gelöscht werden.",
               MsgButtons.Ok);

         else if (Msg.Show(
            "Löschen bestätigen",
            "Wirklich löschen?",
            "Soll die Kompetenz \"" + SelectedItem.Bezeichnung + "\" wirklich gelöscht werden?",
            MsgButtons.YesNo,
            MsgIcons.Question,
            MsgResult.No) == MsgResult.Yes)
         {
            // Deletion is a soft delete: the flag, time and user acronym are set on the item's
            // TechDaten, and WriteValues passes them on through WriteTechDaten in UpdateItemAsync.
            var techDaten = SelectedItem.TechDaten;
            techDaten.Geloescht = true;
            techDaten.GeloeschtDatum = DateTime.Now;
            techDaten.GeloeschtUser = MainModule.ActUser.Acronym;

            // Only a successful save removes the row from the list.
            if (await UpdateItemAsync(SelectedItem))
               Items.Remove(SelectedItem);
         }
      }

      async void AddByDialog()
      {
         // The new item starts bound to the signed-in client and its display name, with empty
         // TechDaten.
         KompetenzViewModel NewItem = new KompetenzViewModel()
         {
            MandantID = Identity.IdentityManager.ClientId,
            Mandant = MainModule.ActMandant.Anzeigename,
            TechDaten = new TechDatenType()
         };

         // Each OK tries to save. If the save fails and Retry is declined, the dialog shows again
         // with the same input; Cancel or any other result ends without writing.
         while ((MessageResult)DialogServiceExtensions.ShowDialog(this.DialogService, new[] { OkDialogCommand, CancelDialogCommand }, "Neue Kompetenz", new KompetenzEditViewModel(NewItem, this.AccessableClients)).Id == MessageResult.OK)
            if (await AddItemAsync(NewItem))
               break;
      }

      async Task<bool> AddItemAsync(KompetenzViewModel Item)
      {
         // Each attempt, including a Retry, uses a new data context and a new entity.
         while (true)
            try
            {
               await using (var db = ConnectionManager.NewDataContext("AddItemAsync"))
               {
                  var DbItem = new Kompetenzen();
                  Item.WriteValues(DbItem);

                  db.Kompetenzen.Add(DbItem);
                  await db.SaveChangesAsync();

                  // Reading the saved entity back gives the item the values it holds after the
                  // save, including the ID used in the log line.
                  Item.ReadValues(DbItem);
               }
               // The item joins the list and becomes selected only after a successful save.
               Items.Add(Item);
               SelectedItem = Item;
               Log.Info($"Kompetenz hinzugefügt: ID {Item.ID}");
               return true;
            }
            catch (Exception ex)
            {
               Log.Info($"KompetenzenViewModel-AddItem-Exception: {ex.Message}");

               // Retry repeats the whole attempt; any other answer leaves the loop and returns
               // false.
               if (Msg.Show("Auswahllistenverwaltung",
                       "Fehler beim Speichern",
                       "Leider trat ein Fehler beim Speichern auf.<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.",
                       MsgButtons.RetryCancel,
                       MsgIcons.Error,
                       MsgResult.Retry,
                       ex) != MsgResult.Retry)
                  break;
            }

         return false;
      }

      async Task<bool> UpdateItemAsync(KompetenzViewModel Item)
      {
         // Hier wird getestet, ob der Anwender genug Rechte hat, dieses Script überhaupt auszuführen
         // Falls das UI sauber entwickelt wurde, kann dieser Fall nicht auftreten
         PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, "972CA39A-05BF-47DB-9AB1-6CCAF2DF60FA", this.NavigationViewModel);

         while (true)
            try
            {
               await using (var db = ConnectionManager.NewDataContext("UpdateItemAsync"))
               {
                  // Single throws when no row, or more than one row, has the ID, and that
                  // exception is handled below like a save error.
                  var DbItem = db.Kompetenzen.Single(b => b.ID == Item.ID);
                  Item.WriteValues(DbItem);

                  // Change stamps are set and the save runs only when the context reports changes;
                  // without changes the method still returns true.
                  if (db.HasChanges(true))
                  {
                     DbItem.TechDaten.GeaendertDatum = DateTime.Now;
                     DbItem.TechDaten.GeaendertUser = MainModule.ActUser.Acronym;
                     await db.SaveChangesAsync();
                     Log.Info($"Kompetenz aktualisiert: ID {Item.ID}");
                     Item.ReadValues(DbItem);
                  }
               }
               return true;
            }
            catch (Exception ex)
            {
               Log.Info($"KompetenzenViewModel-UpdateItem-Exception: {ex.Message}");

               if (Msg.Show("Auswahllistenverwaltung",
                       "Fehler beim Speichern",
                       "Leider trat ein Fehler beim Speichern auf.<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.",
                       MsgButtons.RetryCancel,
                       MsgIcons.Error,
                       MsgResult.Retry,
                       ex) != MsgResult.Retry)
                  break;
            }

         return false;
      }
      #endregion

      public override bool LoadDataRequested(LoadEventMessage data) => true;

      /// <summary>
      /// Saving happens per dialog action in AddItemAsync and UpdateItemAsync, so the page-level
      /// load and save requests report success without further work.
      /// </summary>
      public override bool SaveDataRequested(SaveEventMessage data) => true;

      public override bool SaveData(SaveEventMessage data) => true;
   }
}
