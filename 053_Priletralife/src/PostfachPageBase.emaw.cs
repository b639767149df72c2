using DevExpress.Xpf.Core;
using DevExpress.Xpf.Data;
using DevExpress.Xpf.Editors;
using Raldero.Components;
using Raldero.Components.Dialogs;
using Priletra.life.Managers.Permissions;
using Priletra.life.UI;
using Priletra.life.UI.ViewModels.Core;
using Priletra.Navigator;
using Priletra.Setup.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using DEntity = Priletra.life.data.EntityClasses;
using Dialogs = Raldero.Components.Dialogs;

namespace Priletra.life
{
  public abstract partial class PostfachPageBase : BasePage
  {
    private Dictionary<RoutedCommand, IEnumerable<int>> _visibleCommands;
    private Dictionary<RoutedCommand, IEnumerable<int>> _hiddenCommands;
    internal emawPostfachPageBaseViewModel ViewModel;
    private bool Collecting;
    bool IsProcessing;
    private int? MID;

    private IEnumerable<TnZuständigkeitModel> _visibleTn;
    private IEnumerable<TnZuständigkeitModel> _hiddenTn;

    private IEnumerable<LoadTnEmawData> _emawTnData;
    private IEnumerable<LoadAuftragEmawNr> _emawMnData;
    private IEnumerable<System.Guid> _McoSachIDs;

    private IEnumerable<EmawEreignis> _AktTnNoFilterEreignisse;

    internal System.Windows.Data.ObjectDataProvider DelAllDP;
    internal System.Windows.Data.ObjectDataProvider ShowCoSachDP;

    internal Raldero.Components.GridControl.GridControl InternalAuftragChooseGrid;
    internal seltania.controlsWPF.EditDialogWindow InternalAuftragChooseWindow;

    #region MCO Kontakt Logik
    public abstract bool IsNewPageType { get; }


    // EmawLibrary stands once, with its library, in PostfachPageBase.PageAndFilter.cs

    /// <summary>
    /// Diese Methode findet in einer angegebenen Liste von EmawObject-Elementen das erste EmawEreignis, dessen Status mindestens 10 beträgt 
    /// und dessen EreignisArt mit dem angegebenen Präfix beginnt. 
    /// Wenn kein solches Ereignis in der aktuellen Liste gefunden wird, wird rekursiv nach dem Ereignis in den Unterelementen gesucht.
    /// </summary>
    /// <param name="items">Die Liste der EmawObject-Elemente, die durchsucht werden sollen.</param>
    /// <param name="ereignisBeginn">Der Präfix der EreignisArt, nach der gesucht wird.</param>
    /// <returns>Das erste gefundene EmawEreignis, das den Kriterien entspricht, oder null, wenn kein solches gefunden wurde.</returns>
    private EmawEreignis FindEreignis(IEnumerable<EmawObject> items, string ereignisBeginn)
    {
      foreach (var item in items)
      {
        if (item is EmawEreignis emawEreignis)
        {
          // Lower-cases only the event type, not the prefix, so a caller must pass ereignisBeginn
          // in lower case or nothing will ever match.
          if (emawEreignis.Status >= 10 && emawEreignis.Data.EreignisArt.ToLower().StartsWith(ereignisBeginn))
          {
            return emawEreignis;
          }
        }
        else
        {
          // Anything not an EmawEreignis is cast to EmawGroup, so any other EmawObject subtype
          // throws InvalidCastException. Children are searched oldest first, with ArtSort breaking
          // ties, so the first match is the oldest qualifying event.
          var result = FindEreignis(((EmawGroup)item).SubItems.OrderBy(x => x.OldestDate).ThenByDescending(x => emawPostfachPageBaseViewModel.ArtSort(x.Bezeichnung)), ereignisBeginn);
          if (result != null)
          {
            return result;
          }
        }
      }

      return null;
    }

    /// <summary>
    /// Findet durchläuft die Hierarchie der EmawObjects und bearbeitet die Ereignisse und sendet eine RückmeldungKontakt
    /// </summary>
    private void FindAndProcessEreignis(IEnumerable<EmawObject> items, string ereignis, [Optional] ref Guid? anmeldungKontakt, [Optional, DefaultParameterValue(false)] ref bool rückmeldungKontakt)
    {
      foreach (var item in items)
      {
        if (item is EmawEreignis emawEreignis)
        {
          // Only events with status 0, 1 or 2 that are not marked DeniedProcess are processed, and
          // only these are searched further down. Events with other statuses are skipped along
          // with all of their sub-events.
          if (!emawEreignis.DeniedProcess && new[] { 0, 1, 2 }.Contains(emawEreignis.Status))
          {
            // This is a case-insensitive substring match, not an exact match, so passing
            // "anmeldung" also picks up "anmeldungkontakt".
            if (emawEreignis.Data.EreignisArt.ToLower().Contains(ereignis.ToLower()))
            {
              emawUi.emawMessageData eMsg = new emawUi.emawMessageData(emawEreignis.Data, EmawLibrary)
              {
                db = db
              };
              // Holding the left Ctrl key inverts the first argument passed to Process. The
              // returned value is discarded.
              _ = eMsg.Process(!Keyboard.IsKeyDown(Key.LeftCtrl), false);

              if (emawEreignis.Data.EreignisArt.ToLower() == "anmeldungkontakt")
              {
                // The id is written back through ref, so a contact registration found anywhere
                // earlier in the traversal affects every later sibling and descendant.
                anmeldungKontakt = emawEreignis.Data.EreignisID;
              }
              else if (emawEreignis.Data.EreignisArt.ToLower().StartsWith("anmeldung") && anmeldungKontakt.HasValue && !rückmeldungKontakt)
              {
                if (Dialogs.Msg.Show("EMAW-Prozessablauf", "Anmeldung ohne Rückmeldung", "Es wurde eine Anmeldung zur Maßnahme empfangen, ohne dass vorher eine Rückmeldung gesendet wurde." +
                        " Soll die Rückmeldung jetzt noch einmal vor der Verarbeitung des Ereignisses vorbereitet werden? Dies ist nicht zwingend erforderlich.",
                        MsgButtons.YesNo) == MsgResult.Yes)
                {
                  // The cursor override is cleared so the dialog and the wizard show a normal
                  // cursor. After them the wait cursor is set again, which assumes the caller had
                  // set it during processing.
                  Mouse.OverrideCursor = null;
                  using (var co = ConnectionManager.NewDataContext())
                  {
                    if (new emawUi.EmawWizardWindow(eMsg.getEmawData().GetTn(co), emawUi.EmawSendTypes.RueckmeldungKontakt, anmeldungKontakt).ShowDialog(false).GetValueOrDefault())
                    {
                      Dialogs.Msg.ShowThread("EMAW-Nachricht versenden", Priletra.life.Resources.Strings.NachrichtErfolgreichErstellt, Priletra.life.Resources.Strings.NachrichtErfolgreichErstelltDetails, MsgButtons.OK, MsgIcons.Information);
                    }
                  }
                  // This line is skipped if the wizard throws, which leaves the cursor at its
                  // default.
                  Mouse.OverrideCursor = Cursors.Wait;
                }
              }
            }
            // Rekursiver Aufruf für die Unterereignisse
            FindAndProcessEreignis(emawEreignis.SubEntrys.OrderBy(x => x.OldestDate).ThenByDescending(x => emawPostfachPageBaseViewModel.ArtSort(x.Bezeichnung)), ereignis, ref anmeldungKontakt, ref rückmeldungKontakt);
          }
          // This check runs regardless of the status filter, so even an unprocessed or denied
          // reply counts as sent. It is set only after that event's own sub-events have been
          // walked.
          if (emawEreignis.Data.EreignisArt.ToLower() == "rueckmeldungkontakt")
          {
            rückmeldungKontakt = true;
          }
        }
        else
        {
          // The same rule holds as in FindEreignis: every non-event item must be an EmawGroup,
          // otherwise the cast throws.
          EmawGroup? emawGroup = (EmawGroup)item;
          // Rekursiver Aufruf für die Unterliste
          FindAndProcessEreignis(emawGroup.SubItems.OrderBy(x => x.OldestDate).ThenByDescending(x => emawPostfachPageBaseViewModel.ArtSort(x.Bezeichnung)), ereignis, ref anmeldungKontakt, ref rückmeldungKontakt);
        }
      }
    }

    /// <summary>
    /// Gibt ein Array der Ereignisse für die angegebenen Ereignisnamen sortiert nach dem Datum des Ereignisses in
    /// absteigender Reihenfolge zurück.
    /// </summary>
    /// <param name="List">Die Liste der Ereignisse, die durchsucht werden soll.</param>
    /// <param name="Name">Die Namen der Ereignisarten, die verglichen werden sollen.</param>
    /// <returns>Ein Array der Ereignisse, die den angegebenen Ereignisnamen entsprechen, sortiert nach dem Datum des Ereignisses in absteigender Reihenfolge.</returns>
    private DEntity.Ereignisse[] GetEreignisse(DEntity.Ereignisse[] List, params string[] Name)
    {
      // The comparison uses the current culture, not the invariant one. Entries with equal
      // EreignisDatum keep their input order, because OrderByDescending is stable.
      return List.Where(x => Name.Contains(x.EreignisArt, StringComparer.CurrentCultureIgnoreCase)).OrderByDescending(x => x.EreignisDatum).ToArray();
    }
    #endregion
    #region Timer

    private static DateTime? lastCount;

    static bool HasMandant;

    private static bool GetErrorCountRunning;

    public static int ErrorCount = 0;
    public static int WaitCount = 0;
    public static int UnsignedCount = 0;
    public static int TODOCount = 0;


    #endregion
  }
}
