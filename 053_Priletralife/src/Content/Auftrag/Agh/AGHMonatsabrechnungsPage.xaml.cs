/*
 * Shows the AGH monthly billings of one order (Auftrag) and lets the user add, edit, lock or
 * unlock, and soft-delete them through routed commands that act on the shared view model. Loading
 * is split across the base page's hooks. LoadDataAsyncBegin runs first and suspends the grid.
 * LoadDataAsync then queries the billings and passes each one through ReportProgress to
 * LoadDataAsyncPartial, which appends it to the list. For billings whose linked events carry no
 * sums yet, it also fills the sums from processed EMAW messages. LoadDataAsyncComplete ends the
 * grid update, and SaveData stamps change date and user on billings and participant rows before
 * writing, retrying on error until the user ignores or aborts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors.DateNavigator;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.Managers;
using Priletra.life.Resources;
using Raldero.Types.Enums;
using Priletra.life.emawUi;
using Priletra.Navigator;
using Priletra.life.Reporting;
using Raldero.Components.Dialogs;
using Priletra.common;
using Raldero.Infrastructure.Extensions;

namespace Priletra.life.Content.Auftrag.Agh
{
   public partial class AGHMonatsabrechnungsPage : BasePage
   {
      #region Command

      /// <summary>
      /// Each command name packs an id, a caption and a description separated by pipes;
      /// EditABCommand below is created without such a name.
      /// </summary>
      public static RoutedCommand AddCommand = new RoutedCommand(@"AGH-Abr-Add|Neue AGH-Monatsabrechnung erstellen|Erstellt eine neue AGH-Monatsabrechnung.", typeof(AGHMonatsabrechnungsPage));
      public static RoutedCommand LockCommand = new RoutedCommand(@"AGH-Abr-Lock|AGH-Abrechnung abschließen/freigeben|Gestattet das Abschließen und wieder Freigeben einer Abrechnung.", typeof(AGHMonatsabrechnungsPage));
      public static RoutedCommand EditABCommand = new RoutedCommand();
      public static RoutedCommand EditCommand = new RoutedCommand(@"AGH-Abr-Edit|AGH-Abrechnung bearbeiten|Gestattet das Bearbeiten von AGH-Abrechnungen", typeof(AGHMonatsabrechnungsPage));
      public static RoutedCommand DelCommand = new RoutedCommand(@"AGH-Abr-Del|AGH-Abrechnung löschen|Gestattet das Löschen von AGH-Abrechnungen im Status angelegt.", typeof(AGHMonatsabrechnungsPage));

      #endregion

      /// <summary>
      /// Resolved once in the constructor and used by every command handler, the loader and the
      /// save routine; it also serves as the page's DataContext.
      /// </summary>
      readonly AghAbrechnungenViewModel ViewModel;

      #region Initialization

      public AGHMonatsabrechnungsPage()
      {
         InitializeComponent();

         // The instance comes from the page's resource dictionary, so XAML bindings and this code
         // work on the same object; InitializeComponent must run first or the resource does not
         // exist yet.
         ViewModel = (AghAbrechnungenViewModel)FindResource("ViewModel");
         ViewModel.Parent = this;
         // Defaults to the globally active order; the overloaded constructor and NavigatedTo
         // replace it.
         ViewModel.AuftragId = AuftragContainer.AktivAuftragID;
         DataContext = ViewModel;
      }

      /// <summary>
      /// Chains to the parameterless constructor, so the active order id is set first and then
      /// overwritten with the given one.
      /// </summary>
      public AGHMonatsabrechnungsPage(int AuftragId) : this()
      {
         ViewModel.AuftragId = AuftragId;
      }

      /// <summary>
      /// Returns Dienststelle whatever page name or flag is passed.
      /// </summary>
      public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
      {
         return PageRightZuständigkeitart.Dienststelle;
      }

      /// <summary>
      /// Like the static variant, ignores the flag and always returns Dienststelle.
      /// </summary>
      public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
      {
         return PageRightZuständigkeitart.Dienststelle;
      }

      /// <summary>
      /// Only a single int parameter is taken as the order id; any other parameter shape leaves the
      /// page as it is and triggers no reload.
      /// </summary>
      public override void NavigatedTo(object[] Params)
      {
         if (Params.Length == 1 && Params[0] is int)
         {
            ViewModel.AuftragId = (int)Params[0];

            RefreshData(null);
         }
      }

      #endregion

      #region Commandhandling

      private async void AddCommandExecuted(object sender, ExecutedRoutedEventArgs e)
      {
         var AuftragId = ViewModel.AuftragId;

         // The two lookups are awaited one after the other for the same order id.
         var IsEmawActive = await AufträgeManager.GetIsEmawActiveAsync(AuftragId);
         var Ep = await AufträgeManager.GetEnhancedPropertiesAsync(AuftragId);
         // When profiles exist, Single requires exactly one of them to be marked default and
         // throws otherwise; a null array yields a null profile and skips the block below.
         var DefaultProfile = Ep.AghBillingProfiles?.Single(x => x.IsDefaultProfile);

         // Manual creation is refused only if EMAW is active, the default profile is the only
         // profile, and its data source is unset or the enum's zero value. Example: EMAW on with
         // one default profile whose DataSource is null shows the message; with a second profile
         // present, creation proceeds.
         if (IsEmawActive && DefaultProfile != null && Ep.AghBillingProfiles.Length == 1 && (!DefaultProfile.DataSource.HasValue || DefaultProfile.DataSource == (AuftraegeEnhancedProperties.AghBillingPositionSources)0))
         {
            Msg.Show("AGH-Abrechnung", "Abrechnung manuell erstellen", "Bei der aktuellen Maßnahme ist die EMAW-Unterstützung aktiviert. Bei AGH-Maßnahmen, die über EMAW abgewickelt werden, fordert die gE die Abrechnung an. Beim Verarbeiten einer solchen Anforderung wird die Abrechnung automatisch erstellt.<br /><br />Der Vorgang wurde abgebrochen.");
            return;
         }

         // The loader orders billings by year, month and id descending, so the first entry is the
         // newest; its MKP is carried into the new billing, and with an empty list MKP stays null.
         var lastAbr = ViewModel.Abrechnungen.FirstOrDefault();
         decimal? lastMkp = null;

         if (lastAbr != null)
         {
            lastMkp = lastAbr.Mkp;
         }

         // The new billing targets the previous calendar month. Example: run in March it gets
         // month 2 of the same year; run in January, AddMonths rolls back to month 12 of the
         // previous year.
         var now = DateTime.Now.Date;
         var LastMonth = now.AddMonths(-1);

         var Abr = new AghAbrechnungViewModel(new AghAbrechnungen
                                              {
                                                  AuftragID = ViewModel.AuftragId,
                                                  Monat = LastMonth.Month,
                                                  Jahr = LastMonth.Year,
                                                  Status = (int)AGHMonatsabrechnungStatus.Erstellt,
                                                  MKP = lastMkp
                                              })
                            {
                               // A new billing may still change its month in the dialog and may
                               // add participants automatically; editing switches both off.
                               CanAutoAddTn = true,
                               CanMonthChange = true
                            };

         CreateAbrechnungByDialog(Abr);
      }

      //************************************************************************************************

      private void CreateAbrechnungByDialog(AghAbrechnungViewModel Abr)
      {
         ViewModel.CreateAbrechnungByDialog(Abr);
      }

      //************************************************************************************************

      private void AddCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
      {
         // An order id of 0 means no order is selected, so nothing can be added.
         e.CanExecute = ViewModel.AuftragId != 0;
      }

      //************************************************************************************************

      private void LockCommandExecuted(object sender, ExecutedRoutedEventArgs e)
      {
         // Toggles the selected billing; CanExecute ensures one is selected.
         SwitchLockState(ViewModel.SelectedAbrechnung);
      }

      //************************************************************************************************

      private static async void SwitchLockState(AghAbrechnungViewModel Abrechnung, bool Silent = false)
      {
         // Read-only billings are unlocked and editable ones are locked; Silent skips the
         // confirmation. The unlock dialog defaults to No, the lock dialog to Yes.
         if (Abrechnung.IsReadOnly)
         {
            if (Silent || (Msg.Show("Abrechnung freigeben", "Abrechnung freigeben", "Möchten sie die Abrechnung wieder freigeben?<br />Dies ermöglicht es, die Abrechnung wieder zu bearbeiten. Entsperrt wird auch die Anwesenheitslisten, der in der Abrechnung enthaltenen Tn für den Monat der Abrechnung, es sei denn, diese werden auch aus anderen Gründen gesperrt.<br />Fortfahren?", MsgButtons.YesNo, MsgIcons.Question, MsgResult.No) == MsgResult.Yes))
            {
               Abrechnung.IsReadOnly = false;
            }
         }
         else
         {
            if (Silent || Msg.Show("Abrechnung abschließen", "Abrechnung abschließen", "Möchten sie die Abrechnung abschließen?<br />Es können danach keine weiteren Änderungen an der Abrechnung vorgenommen werden, bis sie ggfs. wieder freigegeben wird. Diese Aktion sperrt auch die Anwesenheitslisten der in der Abrechnung enthaltenen Tn für den Zeitraum dieser Abrechnung.<br />Fortfahren?", MsgButtons.YesNo, MsgIcons.Information, MsgResult.Yes) == MsgResult.Yes)
            {
               Abrechnung.IsReadOnly = true;
            }
         }

         // Runs whether or not the user confirmed, so after a declined dialog the unchanged item
         // is still sent through UpdateItem.
         await Abrechnung.UpdateItem();
      }

      //************************************************************************************************

      private void LockCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
      {
         // The null-conditional operator keeps this false before the view model is assigned.
         e.CanExecute = ViewModel?.SelectedAbrechnung != null;
      }

      //************************************************************************************************

      private void EditABCommandExecuted(object sender, ExecutedRoutedEventArgs e)
      {
         // Pending page changes are saved before the dialog opens; the result of the save is not
         // checked.
         SavePage(false);

         // An existing billing keeps its month and gets no automatic participant adding in the
         // dialog.
         ViewModel.SelectedAbrechnung.CanMonthChange = false;
         ViewModel.SelectedAbrechnung.CanAutoAddTn = false;

         ViewModel.EditAbrechnungByDialog(ViewModel.SelectedAbrechnung);
      }

      //************************************************************************************************

      private void EditABCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
      {
         // Requires exactly one selected billing that is not read-only; the property pattern is
         // also false when SelectedAbrechnung is null.
         e.CanExecute = ViewModel?.SelectedAbrechnungen?.Count() == 1 && ViewModel?.SelectedAbrechnung is { IsReadOnly: false };
      }

      //************************************************************************************************

      private void EditCommandExecuted(object sender, ExecutedRoutedEventArgs e)
      {
         // In modal use the selected id is handed back to the caller instead of navigating.
         if (IsModal)
         {
            ModalReturnValue = GetReturnValue();
         }
         else
         {
            var Abr = ViewModel.SelectedAbrechnung;
            // The wait cursor covers the navigation call; the page title combines the billing's
            // month/year with the active order name.
            Mouse.OverrideCursor = Cursors.Wait;
            MainModule.NavigateTo(typeof(AGHMonatsabrechnungBearbeitenPage), new object[] { Abr.Id }, $"AGH-Monatsabrechnung {Abr.MonthYear}-{AuftragContainer.AktivAuftragName} bearbeiten", false, null);
            Mouse.OverrideCursor = null;
         }
      }

      //************************************************************************************************

      private void EditCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
      {
         e.CanExecute = ViewModel?.SelectedAbrechnung != null;
      }

      //************************************************************************************************

      private void DelCommandExecuted(object sender, ExecutedRoutedEventArgs e)
      {
         // Copied to an array so that later removal from the bound collection does not change the
         // set being processed.
         var Del = ViewModel.SelectedAbrechnungen.ToArray();

         // EMAW billings are checked before read-only ones; a single blocked billing cancels the
         // whole deletion.
         if (Del.Any(x => x.IsEmawAbrechnung))
         {
            Msg.Show("AGH-Abrechnung", "EMAW-Abrechnung", "Sie haben mindestens eine Abrechnung zum Löschen ausgewählt, die im Rahmen der elektronischen Maßnahmeabwicklung der BA aufgrund einer entsprechenden Anforderung automatisch erstellt wurde.<br/>Aus diesem Grund kann sie nicht gelöscht werden.");
            return;
         }

         if (Del.Any(x => x.IsReadOnly))
         {
            Msg.Show("AGH-Abrechnung", "Abrechnung geschützt", "Sie haben mindestens eine Abrechnung zum Löschen ausgewählt, die - beispielsweise aufgrund ihres Status - schreibgeschützt ist.<br/>Aus diesem Grund kann sie nicht gelöscht werden.");
            return;
         }

         // The count chooses between the singular and plural texts, and the dialog defaults to No;
         // any answer other than No continues with deletion.
         if (Msg.Show("AGH-Abrechnung",
                      Del.Count().SelectCaseNz("Abrechnung löschen", "Abrechnungen löschen"),
                      $"Möchten Sie die gewählte{Del.Count().SelectCaseNz("Abrechnung", "n {} Abrechnungen")}, inklusive aller zugehöriger Daten tatsächlich löschen?<br/><br/>Das Löschen kann nicht rückgängig gemacht werden.",
                      MsgButtons.YesNo, MsgIcons.Delete, MsgResult.No) == MsgResult.No)
            return;

         foreach (var a in Del)
         {
            // Deletion is soft: rows stay in the database with the deleted flag, timestamp and
            // user acronym set, and the loader filters them out by that flag.
            a.TechDaten.Geloescht = true;
            a.TechDaten.GeloeschtDatum = DateTime.Now;
            a.TechDaten.GeloeschtUser = MainModule.ActUser.Acronym;
            a.AcceptValues();
         }

         // Only after a successful save are the ids logged and the billings removed from the list;
         // if the save is aborted, the deleted flags remain set on the tracked entities.
         if (SavePage(false))
         {
            Log.Info($"AGH-Maßnahmeabrechnung Id {string.Join(", ", Del.Select(x => x.Id))} gelöscht.");

            foreach (var a in Del)
            {
               ViewModel.Abrechnungen.Remove(a);
            }
         }
      }

      //************************************************************************************************
      
      private void DelCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
      {
         // Deletion is blocked while the background load is still filling the list.
         if (IsLoading)
         {
            e.CanExecute = false;
            return;
         }

         // Comparing with true turns a null selection into false.
         e.CanExecute = ViewModel?.SelectedAbrechnungen?.Any() == true;
      }

      //************************************************************************************************

      #endregion

      #region ActionMenu

      protected override void ActivateActionMenu()
      {
         // Builds the page's action menu; the order of the calls is the order of the entries.
         AddMenuItem(this.CloseAndSaveActionMenu, "Schließen");
         AddMenuItem(AddCommand, "Abrechnung hinzufügen", Priletra.Navigator.BasePageCore.Icons.plus, true);
         AddMenuItem(EditCommand, "Abrechnung bearbeiten", Priletra.Navigator.BasePageCore.Icons.pencil, false);
         AddMenuItem(EditABCommand, "Abrechnungsdaten bearbeiten", Priletra.Navigator.BasePageCore.Icons.edit, false);
         AddMenuItem(LockCommand, "Abrechnung abschließen/freigeben", Priletra.Navigator.BasePageCore.Icons.lock_open, true);
         AddMenuItem(DelCommand, "Abrechnung löschen", Priletra.Navigator.BasePageCore.Icons.trash_alt, true);
      }

      #endregion

      #region Async-Loading

      protected override bool LoadDataAsyncBegin(object Argument)
      {
         // Runs before the background work. After Reset the order id is read again from the active
         // order container. BeginDataUpdate holds grid refreshes until LoadDataAsyncComplete ends
         // them.
         ViewModel.SetBusy("Abrechnungen werden vom Server abgerufen...");
         ViewModel.Reset();
         ViewModel.AuftragId = AuftragContainer.AktivAuftragID;
         DataGrid.BeginDataUpdate();
         return true;
      }

      //************************************************************************************************

      protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
      {
         // Gets a fresh database context for this load before any query runs.
         RenewContext(worker);
         var EreignisIds = new List<Guid>();
         var EmawList = new List<AghAbrechnungViewModel>();

         // Excludes soft-deleted billings and orders newest first, with ID as tie-breaker within a
         // month; the link rows to events are included so they can be inspected per billing.
         var list = db.Set<AghAbrechnungen>().Include(x => x.Ereignisse).Where(ma => ma.TechDaten.Geloescht == false && ma.AuftragID == ViewModel.AuftragId).OrderByDescending(ma => ma.Jahr).ThenByDescending(ma => ma.Monat).ThenByDescending(ma => ma.ID).ToArray();

         EreignisIds.AddRange(list.SelectMany(y => y.Ereignisse).Select(x => x.EreignisEreignisID).ToList());

         // Loads every event referenced by any listed billing in one query instead of one query
         // per billing.
         var Ereignisse = db.Ereignisse.Where(x => EreignisIds.Contains(x.EreignisID)).ToArray();

         foreach (var m in list)
         {
            // On cancellation the loop stops streaming. Billings already reported stay in the
            // list, and the EMAW step below still runs for those queued so far.
            if (worker.CancellationPending)
            {
               break;
            }

            // A billing counts as having EMAW data if any of its event links carries at least one
            // of the six sum fields.
            var vm = new AghAbrechnungViewModel(m)
                     {
                        HasEmawAbrechnung = m.Ereignisse.Where(x => x.SummeFK.HasValue ||
                                                                    x.SummeGesamt.HasValue ||
                                                                    x.SummeMAE.HasValue ||
                                                                    x.SummeMKP.HasValue ||
                                                                    x.SummeTnStunden.HasValue ||
                                                                    x.SummeTNT.HasValue).Any()
                     };

            // Billings with linked events but no sums at all are queued so that their sums can be
            // filled from the stored EMAW messages.
            if (vm.HasEmawAbrechnung == false && vm.OriginalItem.Ereignisse.Any()) 
            {
               EmawList.Add(vm);
            }

            // The percentage is always 0; the view model itself is the payload handed to
            // LoadDataAsyncPartial.
            worker.ReportProgress(0, vm);
         }

         if (EmawList.Any())
         {
            // One document library is opened for all queued billings and disposed after the loop.
            using (var OLL = new Priletra.life.OnlineDokumentenBibliothek("EmawLib_LoadAGHAbrechnung", MainModule.DbConnectionString, "[intern] emaw_(EMAW-Nachrichten)", InterneBibliotheksarten.AstAbrechnung))
            {
               foreach (var item in EmawList)
               {
                  // Only processed events of the monthly AGH payout kind are read; other events
                  // linked to the billing are skipped.
                  foreach (var e in item.OriginalItem.Ereignisse.Select(x => x.Ereignis).Where(x => x.EreignisArt == "AGHNeuAuszahlungMonatsabrechnung" && x.Status == (int)EreignisStatus.Processed))
                  {
                     var EmawData = new emawMessageData(e, OLL) { db = db }.getEmawData();

                     // Each such event must have exactly one billing link row, otherwise Single
                     // throws. The message data is written into that link row and the billing, and
                     // the billing is then marked as having EMAW data.
                     EmawData.FillEreignis(e.AghAbrechnungenEreignisse.Single(), item.OriginalItem, db);
                     item.HasEmawAbrechnung = true;
                  }
               }
            }

            // Saves only when billings were queued, persisting the sums just filled in.
            db.SaveChanges();
         }

         // All results were already delivered through progress reports, so nothing is returned.
         return null;
      }

      //************************************************************************************************

      protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
      {
         // Called once for each reported billing, in the order the query produced them, so the
         // list stays newest first.
         ViewModel.Abrechnungen.Add((AghAbrechnungViewModel)PartialLoadedData);
      }

      //************************************************************************************************

      protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
      {
         // On a load error the user sees the error dialog. Abort clears the busy indicator; the
         // grid update is ended only on the successful, uncanceled path below.
         if (Exception != null) // Fehler beim Laden
         {
            var r = Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.YesNoCancel, MsgIcons.Error, MsgResult.Abort, Exception);
            switch (r)
            {
               case MsgResult.Abort:
                  ViewModel.ClearBusy();
                  break;
                  return false;
            }
         }
         else
         {
            if (!Canceled)
            {
               DataGrid.EndDataUpdate();
               ViewModel.ClearBusy();
            }
         }

         // Every path that reaches this point reports true to the base page.
         return true;
      }

      //************************************************************************************************

      protected override bool SaveData(bool Cancel, bool Closing = false)
      {
         // Repeats the save until it succeeds or the user chooses Ignore or Abort in the error
         // dialog; Retry runs another pass.
         while (true)
         {
            ViewModel.SetBusy(Strings.BusySaveData);
            try
            {
               // With Cancel set nothing is written, yet the method still clears busy and returns
               // true.
               if (!Cancel)
               {
                  // Only added or modified billings and billing participant rows get a change
                  // timestamp, user acronym and log entry; other changed entities are saved
                  // without stamping.
                  foreach (var sm in db.GetObjectStateEntries(EntityState.Added, EntityState.Modified))
                  {
                     if (sm.Entity is AghAbrechnungen m)
                     {
                        m.TechDaten.GeaendertDatum = DateTime.Now;
                        m.TechDaten.GeaendertUser = MainModule.ActUser.Acronym;
                        Log.Info($"AGH-Abrechnung mit der ID {m.ID} {(sm.State == EntityState.Added ? "hinzugefügt." : "geändert.")}");
                     }
                     else if (sm.Entity is AghAbrechnungenTn n)
                     {
                        n.TechDaten.GeaendertDatum = DateTime.Now;
                        n.TechDaten.GeaendertUser = MainModule.ActUser.Acronym;
                        Log.Info($"TN-Eintrag mit der ID {n.ID} zur AGH-Abrechnung {(sm.State == EntityState.Added ? "hinzugefügt." : "geändert.")}");
                     }
                  }

                  db.SaveChanges();
               }
               ViewModel.ClearBusy();
               return true;
            }
            catch (Exception Ex)
            {
               ViewModel.ClearBusy();
               var r = Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Abort, Ex);
               switch (r)
               {
                  case MsgResult.Ignore:
                     // Ignore reports success even though the changes were not written.
                     return true;
                  case MsgResult.Abort:
                     return false;
               }
            }
         }
      }

      #endregion

      #region Returnvalue

      /// <summary>
      /// Returns the selected billing's id, or null when nothing is selected; used for modal return
      /// values.
      /// </summary>
      public override object GetReturnValue()
      {
         if (ViewModel?.SelectedAbrechnung != null)
         {
            return ViewModel.SelectedAbrechnung.Id;
         }

         return null;
      }

      #endregion

      #region Drucken

      /// <summary>
      /// Printing, preview and design requests do nothing on this page.
      /// </summary>
      public override void Print(bool Preview, bool Design)
      {
      }

      #endregion

   }
}
