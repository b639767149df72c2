/*
 * Routed-command handlers for the Postfach page, each command split into a CanExecute and an
 * Executed method. Most handlers switch on IsNewPageType. The new layout works on
 * ViewModel.SelectedEreignis or SelectedEreignisse, while the old layout takes the item from the
 * DataContext of the FrameworkElement in e.OriginalSource. The CanExecute methods check the same
 * type and status conditions that the Executed casts rely on. Processing builds an
 * emawMessageData, forces PageIsInEditMode while it runs Process, then calls SavePage. If the save
 * succeeds the item and view are refreshed; if it fails, RefreshData reloads the data.
 */
#define DEBUG
#undef DEBUG

using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Mvvm.UI.ViewInjection;
using DevExpress.Pdf.Native;
using DevExpress.Xpf;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Commands;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.Native;
using Microsoft.Win32;
using seltania.framework.controls.ListView3.OLV;
using Raldero.Components;
using Raldero.Components.ActionMenu;
using Raldero.Components.Dialogs;
using Raldero.Components.Extensions;
using Raldero.Components.FlexGrid;
using Raldero.Components.LookupEdit;
using Raldero.Components.Palettes;
using Raldero.Components.Rb.Request;
using Raldero.Components.Rb.Request.Controls;
using Raldero.Components.Rb.Request.Conversion;
using Raldero.Components.Threading;
using Ql.components.viewmodels;
using Raldero.Infrastructure.Extensions;
using Raldero.Infrastructure.FileHandling;
using Priletra.emaw.Core;
using Priletra.emaw.Core.emaw218;
using Priletra.life.emawUi;
using Priletra.life.Misc;
using Priletra.life.Misc.Printing;
using Priletra.life.Util;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.ServiceModel;
using System.Text;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using static DevExpress.Xpf.Grid.Native.HyperlinkEditManager;

namespace Priletra.life {
  public abstract partial class PostfachPageBase {

    /// <summary>
    /// In the new layout the command is enabled only outside the archive view and when the selected
    /// Ereignis reports NeedsMassnahme; a null selection yields false through the ?. == true
    /// comparison. The old-layout alternative requires the element under the command to carry an
    /// EmawMnGroup as DataContext.
    /// </summary>
    internal void LinkAuftragCommandCanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e) {
      emawPostfachPageBaseViewModel vm = ViewModel;
      if (IsNewPageType) {
        e.CanExecute = (!vm.ShowArchiv && vm.SelectedEreignis?.NeedsMassnahme == true);
      } else {
        e.CanExecute = vm != null && (IsNewPageType == true && vm.SelectedEreignis != null && vm.SelectedEreignis.EreignisStatus == EreignisState.Maßnahme || IsNewPageType == false && e.OriginalSource is FrameworkElement && (e.OriginalSource as FrameworkElement).DataContext is EmawMnGroup);
      }
    }

    /// <summary>
    /// In the new layout only selected Ereignisse with status Fehler that are not DeniedSend are
    /// considered. With exactly one, the stored FehlerBA rejection text is shown and confirmation
    /// is asked; if FehlerBA is blank, nothing happens at all.
    /// </summary>
    internal void SendEntryCommandExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
      if (IsNewPageType) {
        EmawEreignis[] selectedSendErrorEreignisse = ViewModel.SelectedEreignisse.Where(x => x.EmawEreignisStatus == EreignisState.Fehler && x.DeniedSend == false).ToArray();
        if (selectedSendErrorEreignisse.Count() == 1) {
          EmawEreignis singleEreignis = selectedSendErrorEreignisse.Single();
          if (string.IsNullOrWhiteSpace(singleEreignis.Data.FehlerBA) == false && Msg.Show("EMAW", "Nachricht erneut senden", $"Diese Nachricht wurde mit folgender Meldung abgelehnt:<br /><br />{singleEreignis.Data.FehlerBA}<br /><br />Möchten sie die Nachricht erneut senden?", MsgButtons.YesNo, MsgIcons.Question, MsgResult.No) == MsgResult.Yes) {
            string message = ReSendEreignis(singleEreignis);
            if (string.IsNullOrWhiteSpace(message) == false) {
              Msg.Show("Erneut senden", "Senden nicht möglich", $"Die Nachricht kann nicht erneut gesendet werden:<br /><br />{message}", MsgButtons.OK, MsgIcons.Error);
            }
          }
        } else {
          // Rejection texts are grouped so that repeated reasons are shown once with a count; null
          // or blank texts fall into one "" group. Example: two messages with text X and one
          // without give "2x X" and "1x ".
          string[] ReasonsOfError = selectedSendErrorEreignisse.Select(erg => string.IsNullOrWhiteSpace(erg.FehlerBA) ? "" : erg.FehlerBA).GroupBy(erg => erg).Select(FehlerBA => $"{FehlerBA.Count()}x {FehlerBA.Key}").ToArray();
          if (Msg.Show("EMAW", "Nachrichten erneut senden", $"Möchten sie die {selectedSendErrorEreignisse.Count()} Nachrichten erneut senden?<br />Sie wurden mit folgenden Meldungen abgelehnt:<br /><br />{string.Join("<br />", ReasonsOfError)}", MsgButtons.YesNo, MsgIcons.Question, MsgResult.No) == MsgResult.Yes) {
            int failCount = 0;
            StringBuilder errorMessages = new StringBuilder();
            // Every message is re-sent in turn. Any non-null return from ReSendEreignis counts as
            // a failure and adds one " - text<br />" line, so one failure does not stop the
            // remaining sends.
            foreach (EmawEreignis singleEreignis in selectedSendErrorEreignisse) {
              string singleMessage = ReSendEreignis(singleEreignis);
              if (singleMessage != null) {
                errorMessages.Append(" - ");
                errorMessages.Append(singleMessage);
                errorMessages.Append("<br />");

                failCount++;
              }
            }
            if (failCount > 0) {
              // The heading depends on failCount: 1 gives the singular sentence, and for example 3
              // gives "3 Nachrichten können nicht erneut gesendet werden:".
              Msg.Show("EMAW", "Nachrichten erneut senden", $"{(failCount == 1 ? "Die Nachricht kann nicht erneut gesendet werden:" : $"{failCount} Nachrichten können nicht erneut gesendet werden:")}<br /><br />{errorMessages?.ToString()}", MsgButtons.OK, MsgIcons.Error);
            }
          }
        }
      } else {
        // The old layout casts the DataContext directly; SendEntryCommandCanExecute has already
        // required it to be an EmawEreignis. A re-send is offered only for Data.Status 14 with a
        // non-blank FehlerBA text.
        EmawEreignis selectedEreignis = (EmawEreignis)(e.OriginalSource as FrameworkElement).DataContext;
        if (selectedEreignis.Data.Status == 14 && string.IsNullOrWhiteSpace(selectedEreignis.Data.FehlerBA) == false && Msg.Show("EMAW", "Möchten sie die Datei erneut senden?", $"Diese Datei wurde aufgrund folgender Meldung nicht ordnungsgemäß versendet:<br /><br />{selectedEreignis.Data.FehlerBA}", MsgButtons.YesNo, MsgIcons.Warning, MsgResult.No) == MsgResult.Yes) {
          string message = ReSendEreignis(selectedEreignis);
          if (string.IsNullOrWhiteSpace(message) == false) {
            Msg.Show("Erneut Senden", "Kann nicht erneut gesendet werden!", message, MsgButtons.OK, MsgIcons.Error);
          }
        }
      }
    }

    internal void SendEntryCommandCanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e) {
      emawPostfachPageBaseViewModel vm = ViewModel;
      // Disabled in the archive view and without a view model. The new layout needs at least one
      // selected Ereignis with status Fehler that is not DeniedSend. The old layout needs the
      // source element's DataContext to be an EmawEreignis that is not DeniedSend.
      e.CanExecute = (vm != null && vm.ShowArchiv == false && ((IsNewPageType == true && vm.SelectedEreignisse?.Any(x => x.EmawEreignisStatus == EreignisState.Fehler && x.DeniedSend == false) == true) || (IsNewPageType == false && e.OriginalSource != null && e.OriginalSource is FrameworkElement && (((FrameworkElement)e.OriginalSource).DataContext) != null && ((FrameworkElement)e.OriginalSource).DataContext is EmawEreignis && ((EmawEreignis)(((FrameworkElement)e.OriginalSource).DataContext)).DeniedSend == false)));
    }


    internal void DelAllEntryCommandExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
      // The flag is flipped first and then mirrored into DelAllDP, so the DP always receives the
      // new value.
      ViewModel.DeleteAll = !ViewModel.DeleteAll;
      DelAllDP.ObjectInstance = ViewModel.DeleteAll;
    }

    internal void DelAllEntryCommandCanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e) {
      e.CanExecute = ViewModel?.ShowArchiv == false;
    }

    internal void ShowCoSachCommandExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
      // A true parameter rebuilds the action menu. Any other parameter, including null, toggles
      // the boolean held in ShowCoSachDP.
      if (e.Parameter != null && (bool)e.Parameter) {
        InitializeActionMenu(null);
      } else {
        ShowCoSachDP.ObjectInstance = !((bool)ShowCoSachDP.ObjectInstance);
      }
    }

    internal void ShowCoSachCommandCanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e) {
      e.CanExecute = true;
    }

    internal void OpenXMLCommandExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
      // Only the parameter strings "OPEN" and "EDIT" act on the selected Ereignis's XMLFile; any
      // other value does nothing.
      switch (e.Parameter.ToString()) {
        case "OPEN":
          ViewModel.SelectedEreignis.XMLFile.Open();
          break;
        case "EDIT":
          ViewModel.SelectedEreignis.XMLFile.Edit();
          break;
      }
    }

    internal void OpenXMLCommandCanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e) {
      // Restricted to client admins or support users, and only while an Ereignis is selected.
      e.CanExecute = (MainModule.ActUser?.IsClientAdmin == true || MainModule.ActUser?.IsSeltaniaSupport == true) && ViewModel?.SelectedEreignis != null;
    }

    internal void OpenAnhangCommandExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
      // The attachment's DokumentID is resolved to a file through EmawLibrary and opened;
      // OpenAnhangCommandCanExecute ensures the parameter is an EmawAnlagen.
      int DokumentIDUri = ((EmawAnlagen)e.Parameter).DokumentID;

      var Doku = EmawLibrary.GetFileByID(DokumentIDUri);
      Doku.Open();
    }

    internal void OpenAnhangCommandCanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e) {
      e.CanExecute = e.Parameter is EmawAnlagen;
    }

    internal void CollectInfoCommandExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
      if (Msg.Show("EMAW-Verlauf", "Informationen ergänzen",
        "Diese Funktion ergänzt die EMAW-Nachrichten um weitere Informationen. Momentan hat dies nur Auswirkung auf maßnahmeabhängige Nachrichten zu AGH-Maßnahmen. Optimaler Weise wird diese Funktion einmal pro AGH-Maßnahme im Programmbereich \"Nachrichten zur Maßnahme\" aufgerufen.<br />Dieser Vorgang kann, in Abhängigkeit von der Anzahl der Nachrichten, einige Zeit in Anspruch nehmen.",
        MsgButtons.OKCancel, MsgIcons.Warning) == MsgResult.OK) {
        // Collecting is set before the background work starts so that CollectInfoCommandCanExecute
        // disables the command until the callback clears it.
        Collecting = true;
        ViewModel.SetBusy("Informationen werden ergänzt...", true);
        ThreadHelper.BeginAsyncThenDispatcher((o) => {
          try {
            // Exceptions are returned instead of thrown, so the second callback can report them.
            // Collecting and the busy state are reset whether or not CollectInfo failed.
            CollectInfo((IEnumerable<EmawObject>)o);
            return null;
          } catch (Exception ex) {
            return ex;
          }
        }, (o) => {
          if (o is Exception) {
            Msg.Show("Fehler", "Fehler bei Infromationsergänzung", (o as Exception).Message, o as Exception, MsgIcons.Error);
          }
          Collecting = false;
          ViewModel.ClearBusy();
        }, ViewModel.FlatDaten.ToArray());
      }
    }

    internal void CollectInfoCommandCanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e) {
      // Requires a non-empty FlatDaten, no collection already running, and a page that is not
      // read-only.
      e.CanExecute = ViewModel?.FlatDaten != null && ViewModel.FlatDaten.Any() && !Collecting && !IsReadOnly;
    }

    internal void DoEntryCommandExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
      // IsProcessing stays true for the whole run and is reset in the outer finally, including
      // after the early returns. This keeps DoEntryCommandCanExecute disabled meanwhile.
      IsProcessing = true;

      try {
        if (IsNewPageType) {
          bool OverwriteAGHCorrectionAnforderer = e.Parameter?.ToString() == "AGHABRECHNUNGKORREKTUR";
          AnforderungsArtTyp? overrideAghAnforderungsart = null;
          bool DoEntryAgain = e.Parameter?.ToString() == "DoEntryAgain";
          // DoEntryEreignisFilter(DoEntryAgain) chooses which selected Ereignisse qualify; the
          // same filter drives DoEntryCommandCanExecute.
          var SelEre = ViewModel.SelectedEreignisse.Where(DoEntryEreignisFilter(DoEntryAgain)).ToArray();
          int selCount = SelEre.Count();
          // Any Status other than 0 counts as already processed. decided is true only when at
          // least one such Ereignis exists and the user answers Yes.
          int alreadyAcceptedCount = SelEre.Count(x => x.Status != 0);
          bool decided = alreadyAcceptedCount > 0 && Msg.Show(Priletra.life.Resources.Strings.EmawSchnittstelle, $"Nachricht{alreadyAcceptedCount.SelectCaseNz(new string[] { "", "en" })} erneut verarbeiten",
            $"{selCount.SelectCaseNz(new string[] { "Diese Nachricht wurde", "Eine dieser Nachrichten wurde", "{} dieser Nachrichten wurden" })} bereits verarbeitet.<br/>Ein erneutes Verarbeiten normalerweise nur zur Fehlerbehebung erforderlich.<br /><br />Wollen Sie die Nachricht{alreadyAcceptedCount.SelectCaseNz(new string[] { "", "en" })} erneut verarbeiten?",
            MsgButtons.YesNo, MsgIcons.Question) == MsgResult.Yes;
          // On the AGH correction path, processing is aborted before anything runs if the check
          // fails or the dialog returns no Anforderungsart.
          if (OverwriteAGHCorrectionAnforderer) {
            if (CheckAghAnforderungCorrection(SelEre)) {
              overrideAghAnforderungsart = StartAghAnforderungCorrectionDialog();
              if (overrideAghAnforderungsart == null) { return; }
            } else {
              return;
            }
          }

          MainModule.ActivateSplashScreen("Nachricht wird überprüft...", true, true, SplashScreenPosition.CenterPage);

          // Event types that normally cannot be reprocessed are listed in lower case. Both sides
          // of the comparison are lowered, so casing in EreignisArt does not matter.
          string[] blockedErgEventTypes = (new string[] {
                                        EreignisArtTyp.Stundenabrechnung.ToString().ToLower()
                                        ,  EreignisArtTyp.AnforderungAGH.ToString().ToLower()
                                        ,  EreignisArtTyp.AnforderungMassnahme.ToString().ToLower()
                                        ,  EreignisArtTyp.AnforderungMassnahmeUebersicht.ToString().ToLower()
                                        ,  EreignisArtTyp.MassnahmeMonatsabrechnungUebersicht.ToString().ToLower()
                                        ,  EreignisArtTyp.MassnahmeMonatsabrechnungTeilnehmer.ToString().ToLower()
                                        ,  EreignisArtTyp.MassnahmeMonatsabrechnungKorrektur.ToString().ToLower()
                                        ,  EreignisArtTyp.MassnahmeMonatsabrechnungTeilnehmerKorrektur.ToString().ToLower()
                                        ,  EreignisArtTyp.MassnahmeMonatsabrechnungKorrektur.ToString().ToLower()}
            );

          foreach (EmawEreignis s in SelEre) {
            // The warning appears only for an already processed Ereignis of a blocked type after
            // the user agreed to reprocess. Support users get Retry, which falls through to
            // processing; everyone else can only cancel, which skips this Ereignis.
            if (decided && s.Status != 0 && blockedErgEventTypes.Contains(s.Data.EreignisArt.ToLower())) {
              if (s.Data.EreignisArt.ToLower() == EreignisArtTyp.Stundenabrechnung.ToString().ToLower()) {
                MainModule.DeactivateSplashScreen();
                switch (Msg.Show($"Ereignis{((SelEre.Count() > 1) ? "se" : "")} verarbeiten", "Nachricht verarbeiten",
                  $"Diese Nachricht kann nicht erneut verarbeitet werden.<br/>Sie finden die zugehörige Anforderung im Bereich AUFTRAG→Maßnahmeberichte.{(MainModule.ActUser.IsSeltaniaSupport ? " Nachricht als Seltania-Support neu verarbeiten (zur Fehlerbehebung)" : "")}",
                  MainModule.ActUser.IsSeltaniaSupport ? MsgButtons.RetryCancel : MsgButtons.Cancel, MsgIcons.Warning)) {
                  // Cancel, Ignore and No skip to the next event. Retry continues to the
                  // processing step below.
                  case MsgResult.Cancel:
                  case MsgResult.Ignore:
                  case MsgResult.No:
                    MainModule.ReactivateSplashScreen();
                    continue;
                }
              } else {
                // Other blocked types point to the Monatsabrechnungen area instead of the
                // Maßnahmeberichte area; the button handling is the same.
                MainModule.DeactivateSplashScreen();
                switch (Msg.Show($"Ereignis{((SelEre.Count() > 1) ? "se" : "")} verarbeiten", "Nachricht verarbeiten",
                  $"Diese Nachricht kann nicht erneut verarbeitet werden.<br/>Sie finden die zugehörige Abrechnung im Bereich AUFTRAG→Monatsabrechnungen.{(MainModule.ActUser.IsSeltaniaSupport ? " Nachricht als Seltania-Support neu verarbeiten (zur Fehlerbehebung!)" : "")}",
                  MainModule.ActUser.IsSeltaniaSupport ? MsgButtons.RetryCancel : MsgButtons.Cancel, MsgIcons.Warning)) {
                  case MsgResult.Cancel:
                  case MsgResult.Ignore:
                  case MsgResult.No:
                    continue;
                }
              }
            }
            // Unprocessed Ereignisse are always handled, and processed ones only when decided is
            // true. Example: with one Status 0 and one Status 2 selected and the answer No, only
            // the Status 0 Ereignis is processed.
            if (s.Status == 0 || decided) {
              emawUi.emawMessageData data = new emawUi.emawMessageData(s.Data, EmawLibrary) {
                db = db,
                OverrideAghAnforderungsart = overrideAghAnforderungsart
              };
              // Edit mode is forced on during Process and restored afterwards only if it is still
              // on. If Process leaves edit mode off, it stays off.
              bool bcm = PageIsInEditMode;
              PageIsInEditMode = true;
              try {
                MainModule.ActivateSplashScreen("Verarbeitung wird gestartet...", true, true, SplashScreenPosition.CenterPage);
                // The first argument is true only for an Ereignis that has not been processed yet.
                data.Process(s.Status == 0, true);
              } finally {
                if (PageIsInEditMode) {
                  PageIsInEditMode = bcm;
                }
              }
              // After a successful save, only this Ereignis is refreshed and the view update is
              // started. A failed save reloads the page data.
              if (SavePage()) {
                s.Refresh();
                ViewModel.StartUpdateView.Start();
              } else {
                RefreshData(null, true);
              }
            }
          }
        } else {
          if (((e.OriginalSource as FrameworkElement).DataContext) is EmawEreignis) {
            EmawEreignis ms = (EmawEreignis)(((FrameworkElement)e.OriginalSource).DataContext);

            // For an already processed Ereignis of a blocked type, a notice is shown and the
            // handler returns unless the dialog result is Ignore.
            if (ms.Status != 0) {
              if ((new object[] {EreignisArtTyp.Stundenabrechnung.ToString().ToLower()
                                        ,  EreignisArtTyp.AnforderungAGH.ToString().ToLower()
                                        ,  EreignisArtTyp.AnforderungMassnahme.ToString().ToLower()
                                        , EreignisArtTyp.AnforderungMassnahmeUebersicht.ToString().ToLower()
                                        , EreignisArtTyp.MassnahmeMonatsabrechnungUebersicht.ToString().ToLower()
                                        ,  EreignisArtTyp.MassnahmeMonatsabrechnungTeilnehmer.ToString().ToLower()
                                        ,  EreignisArtTyp.MassnahmeMonatsabrechnungTeilnehmerKorrektur.ToString().ToLower()
                                        })
                                        .Contains(ms.Data.EreignisArt.ToLower())) {
                if (ms.Data.EreignisArt.ToLower() == EreignisArtTyp.Stundenabrechnung.ToString().ToLower()) {
                  if (Msg.Show($"Ereignis verarbeiten", "Nachricht verarbeiten",
                      $"Diese Nachricht kann nicht erneut verarbeitet werden.<br/>Sie finden die zugehörige Anforderung im Bereich AUFTRAG→Maßnahmeberichte.", MainModule.ActUser.IsSeltaniaSupport ? MsgButtons.Cancel : MsgButtons.OK, MsgIcons.Warning) != MsgResult.Ignore) {
                    return;
                  }
                } else {
                  if (Msg.Show($"Ereignis verarbeiten", "Nachricht verarbeiten",
              $"Diese Nachricht kann nicht erneut verarbeitet werden.<br/>Sie finden die zugehörige Abrechnung im Bereich AUFTRAG→Monatsabrechnungen.", MainModule.ActUser.IsSeltaniaSupport ? MsgButtons.Cancel : MsgButtons.OK, MsgIcons.Warning) != MsgResult.Ignore) {
                    return;
                  }
                }
              }
            }
            // Status 0 is processed without asking; anything else needs an explicit Yes.
            if (ms.Status == 0 || Msg.Show("Ereignis verarbeiten", "Nachricht verarbeiten", "Diese Nachricht wurde bereits verarbeitet. Ein erneutes Verarbeiten ist im Regelfall nur zu Problemkorrekturen erforderlich. Ggfs. werden damit Daten überschrieben.<br /><br />Wollen Sie die Nachricht wirklich erneut verarbeiten?", MsgButtons.YesNo, MsgIcons.Exclam) == MsgResult.Yes) {
              emawUi.emawMessageData data = new emawUi.emawMessageData(ms.Data, EmawLibrary) {
                db = db
              };
              bool bcm = PageIsInEditMode;
              PageIsInEditMode = true;
              try {
                // The first argument is true unless Left Ctrl is held while reprocessing. Example:
                // Status 2 with Ctrl down passes false, while Status 0 always passes true.
                data.Process(Keyboard.IsKeyDown(Key.LeftCtrl) == false || ms.Status == 0, true);
              } finally {
                if (PageIsInEditMode) {
                  PageIsInEditMode = bcm;
                }
              }
              if (SavePage()) {
                // Raising a change notification for Status lets bindings on this Ereignis show the
                // new state before the broader view update runs.
                ms.Changed("Status");
                ViewModel.StartUpdateView.Start();
              } else {
                RefreshData(null, true);
              }
            }
          } else {
            // This branch treats the DataContext as an EmawTnGroup, which DoEntryCommandCanExecute
            // requires. The wait cursor is cleared in both catch and finally.
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
            try {
              var teilne = ((EmawTnGroup)(((FrameworkElement)e.OriginalSource).DataContext)).SubItems.OfType<EmawEreignis>().ToArray();
              bool bcm = PageIsInEditMode;
              PageIsInEditMode = true;
              List<bool> AllEntryRes = new List<bool>();

              foreach (var s in teilne) {
                // Only sub-items with Status below 10 are processed. Holding Left Ctrl passes
                // false for each of them.
                if (s.Status < 10) {
                  emawUi.emawMessageData data = new emawUi.emawMessageData(s.Data, EmawLibrary) {
                    db = db
                  };
                  // Each Process result is collected so that the success message appears only if
                  // at least one sub-item returned true.
                  AllEntryRes.Add(data.Process(Keyboard.IsKeyDown(Key.LeftCtrl) == false, false));
                }
              }
              // Edit mode is restored with the same rule as the single-item path.
              if (PageIsInEditMode) {
                PageIsInEditMode = bcm;
              }
              if (SavePage()) {
                // After a successful save, every sub-item raises a Status change, including those
                // that were skipped.
                foreach (var ms in teilne) {
                  ms.Changed("Status");
                }
                ViewModel.StartUpdateView.Start();
                if (AllEntryRes.Contains(true)) {
                  Msg.Show("Ereignis verarbeiten", "Nachrichten verarbeiten", "Die Nachrichten wurden erfolgreich verarbeitet.", MsgButtons.OK, MsgIcons.Information);
                }
              } else {
                RefreshData(null, true);
              }
            } catch (System.Exception) {
              System.Windows.Input.Mouse.OverrideCursor = null;
              throw;
            } finally {
              System.Windows.Input.Mouse.OverrideCursor = null;
            }
          }
        }
      } finally {
        IsProcessing = false;
      }
    }

    internal void DoEntryCommandCanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e) {
      if (IsNewPageType) {
        bool DoEntryAgain = e.Parameter?.ToString() == "DoEntryAgain";
        // The new layout requires a non-archive, writable page with no run in progress, and at
        // least one selected Ereignis that passes DoEntryEreignisFilter.
        e.CanExecute = ViewModel?.ShowArchiv != true && !IsReadOnly && !IsProcessing && ((ViewModel?.SelectedEreignisse)?.Any(DoEntryEreignisFilter(DoEntryAgain))) == true;
      } else {
        if (e.OriginalSource is FrameworkElement) {
          // For an EmawEreignis, the item must not be DeniedProcess. It must be either Status 0
          // with a parameter of false, or Status 2 with a parameter of true. It must also be a
          // Teilnehmer, or a Massnahme without Kunde. Example: Status 2, parameter true,
          // Teilnehmer gives enabled. Alternatively, an EmawTnGroup that is not DeniedProcess with
          // Status -4 and no parameter enables the command.
          e.CanExecute = (
            (!IsReadOnly && !IsProcessing && ((e.OriginalSource as FrameworkElement).DataContext is EmawEreignis)
              && !((EmawEreignis)((e.OriginalSource as FrameworkElement).DataContext)).DeniedProcess
              && (((EmawEreignis)((e.OriginalSource as FrameworkElement).DataContext)).Status == 0 && e.Parameter != null && ((bool)e.Parameter) == false || ((EmawEreignis)((e.OriginalSource as FrameworkElement).DataContext)).Status == 2 && e.Parameter != null && ((bool)e.Parameter))
              && (((EmawEreignis)((e.OriginalSource as FrameworkElement).DataContext)).Type == EmawEreignis.EreignissType.Teilnehmer
              || (!(((EmawEreignis)((e.OriginalSource as FrameworkElement).DataContext)).HasKunde) && ((EmawEreignis)(((e.OriginalSource as FrameworkElement).DataContext))).Type == EmawEreignis.EreignissType.Massnahme))
            )
            || (IsNewPageType == false
              && (((e.OriginalSource as FrameworkElement).DataContext) is EmawTnGroup
              && ((EmawTnGroup)((e.OriginalSource as FrameworkElement).DataContext)).DeniedProcess == false && ((EmawTnGroup)((e.OriginalSource as FrameworkElement).DataContext)).Status == -4 && e.Parameter == null))
            );
        } else {
          // A source that is not a FrameworkElement has no DataContext to inspect, so the command
          // stays disabled.
          e.CanExecute = false;
        }
      }
    }
  }
}
