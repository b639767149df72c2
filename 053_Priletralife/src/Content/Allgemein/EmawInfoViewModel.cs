/*
 * Shows the EMAW records stored for the participant's active registration and lets the user move
 * the selected record to another participation or delete it. Loading queries the records newest
 * first, wraps each in a row view model, selects the first and refreshes the flags that drive the
 * header layout. Move and delete both act on SelectedItem, write through a fresh data context and
 * log the change. The move then rebuilds the list by reloading, and the delete by filtering the
 * current list. The action menu hands message and mailbox commands to the host.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpf.Core;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data.EntityClasses;
using Priletra.life.emawUi;
using Raldero.Components.Dialogs;
using Raldero.Components.ActionMenu;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Infrastructure.Messages;
using static Priletra.life.TeilnehmerPage;
using ql = Priletra.life.data;
using Priletra.life.Resources;

namespace Priletra.life.Content.Allgemein
{
    public class EmawInfoViewModel : NavigationAwareDataViewModelBase, ISupportsActionMenu
    {
        /// <summary>
        /// Replaced as a whole rather than edited in place, so each reload or delete assigns a new
        /// list.
        /// </summary>
        public List<EmawInfoDataViewModel> DataItems { get => GetValue<List<EmawInfoDataViewModel>>(); set => SetValue(value); }
        public EmawInfoDataViewModel SelectedItem { get => GetValue<EmawInfoDataViewModel>(); set => SetValue(value); }
        public bool HasMultipleDataItems { get => GetValue<bool>(); set => SetValue(value); }
        public bool HasNoDataItems { get => GetValue<bool>(); set => SetValue(value); }
        /// <summary>
        /// Derived only from HasMultipleDataItems, so its change is raised by hand after that flag
        /// is set.
        /// </summary>
        public HeaderLocation HeaderLocation { get => HasMultipleDataItems ? HeaderLocation.Top : HeaderLocation.None; }

        public override void LoadData(LoadEventMessage data) { LoadDataAsync(data); }

        /// <summary>
        /// Async void: exceptions are not observed by the caller, and without an active
        /// registration the list is cleared.
        /// </summary>
        public async void LoadDataAsync(LoadEventMessage data)
        {
            // Without an active registration nothing is queried and the page falls back to the
            // empty state below.
            if (MainModule.TeilnehmerOperations.HasActiveRegistration)
            {
                SetBusy("EMAW-Daten werden abgerufen...");
                var ActiveReg = MainModule.TeilnehmerOperations.GetActiveRegistration();
                var TeilnahmeverlaufID = ActiveReg.ID;
                await using (var db = ConnectionManager.NewDataContext())
                {
                    // Sorting by descending ID puts the highest ID first, which is the record
                    // selected afterwards.
                    var TnEmawData = await db.TeilnehmerEmawDaten
                        .Where(a => a.RegistrierungID == TeilnahmeverlaufID)
                        .OrderByDescending(a => a.ID)
                        .AsNoTracking()
                        .ToArrayAsync();

                    // Every row receives whether the registration status equals Abgeschlossen and
                    // whether the query returned more than one record; with three records, each
                    // row gets true for the second flag.
                    DataItems = TnEmawData
                        .Select(x => new EmawInfoDataViewModel(x, ActiveReg.Status == (int)Raldero.Types.Enums.Teilnahmestatus.Abgeschlossen, TnEmawData.Length > 1))
                        .ToList();

                    HasMultipleDataItems = DataItems.Count > 1;
                    HasNoDataItems = !DataItems.Any();

                    RaisePropertyChanged(nameof(HeaderLocation));
                    
                    if (!HasNoDataItems)
                    {
                        SelectedItem = DataItems.First(); 
                    }

                    ClearBusy();
                }
            }
            else
            {
                // Resets every field the loaded branch sets, so no records from an earlier
                // registration remain visible.
                DataItems = new List<EmawInfoDataViewModel>();
                HasMultipleDataItems = false;
                HasNoDataItems = true;
                SelectedItem = null;
                RaisePropertyChanged(nameof(HeaderLocation));
            }
        }

        /// <summary>
        /// Loading is always accepted, while both save members report false, so this page writes
        /// nothing through the save message.
        /// </summary>
        public override bool LoadDataRequested(LoadEventMessage data) => true;
        public override bool SaveDataRequested(SaveEventMessage data) => false;
        public override bool SaveData(SaveEventMessage data) => false;

        #region Api
        /// <summary>
        /// When the user confirms, the dialog calls MoveSelectedEmawProcessAsync with the chosen
        /// participations.
        /// </summary>
        internal void StartMoveSelectedEmawProcess()
        {
            Dialog.ShowSelectDialog<IEnumerable<TeilnehmerAnschrift>>(
                typeof(TeilnehmerPage),
                "Ziel-Teilnahme auswählen",
                MoveSelectedEmawProcessAsync,
                -1);
        }
        private async void MoveSelectedEmawProcessAsync(IEnumerable<TeilnehmerAnschrift> TargetTnvs)
        {
            // An empty selection ends silently; more than one is rejected with a message, since
            // the data can move into only one participation.
            if (TargetTnvs.Any())
            {
                if (TargetTnvs.Count() > 1)
                {
                    Msg.Show(
                        Strings.EmawSchnittstelle,
                        "Auswahl unzulässig",
                        "Es wurden mehrere Teilnahmen gleichzeitig ausgewählt, die EMAW-Daten können aber nur in eine Teilnahme verschoben werden.",
                        MsgButtons.OK);
                    return;
                }

                var TargetTeilnahmeverlaufID = TargetTnvs.Single().TvID.Value;
                // Kept only for the log line, because the entity's registration ID is overwritten
                // below.
                var CurrentEmawTeilnahmeverlaufID = SelectedItem.TeilnehmerverlaufID;
                await using (var db = ConnectionManager.NewDataContext($"{nameof(EmawInfoViewModel)}::{nameof(MoveSelectedEmawProcessAsync)}"))
                {
                    var DbEntry = await db.TeilnehmerEmawDaten.Where(x => x.ID == SelectedItem.ID).SingleAsync();
                    var TargetTeilnahmeVerlauf = await db.Teilnahmeverlauf.Where(x => x.ID == TargetTeilnahmeverlaufID).SingleAsync();
                    // The target participation is switched to EMAW-active if needed, and this
                    // change is saved in the same SaveChangesAsync call as the new registration
                    // ID.
                    if(!TargetTeilnahmeVerlauf.EmawAktiv)
                    {
                        TargetTeilnahmeVerlauf.EmawAktiv = true;
                    }
                    DbEntry.RegistrierungID = TargetTeilnahmeverlaufID;
                    await db.SaveChangesAsync();
                    Log.Info($"{nameof(EmawInfoViewModel)}::{nameof(MoveSelectedEmawProcessAsync)} - OLD-ID:{CurrentEmawTeilnahmeverlaufID} NEW-ID:{TargetTeilnahmeverlaufID}");
                }
                Msg.Show(
                    Strings.EmawSchnittstelle,
                    "EMAW-Daten verschieben",
                    "Die EMAW-Daten wurde verschoben und diese Seite wird nun neu geladen.",
                    MsgButtons.OK);
                // Reloading rebuilds the list for the active registration, so a record moved to
                // another participation drops out.
                LoadData(null);
            }
        }

        internal void StartDeleteSelectedEmawProcess()
        {
            // No is the default answer, so deletion runs only after an explicit Yes.
            if (Msg.Show(Strings.EmawSchnittstelle, "EMAW-Daten löschen", "Die EMAW-Daten werden gelöscht und die EMAW-Nachrichten wieder freigegeben.<br/><br/>Wollen Sie fortfahren?", MsgButtons.YesNo, MsgIcons.Question, MsgResult.No) == MsgResult.Yes)
                DeleteSelectedEmawProcess();
        }
        private void DeleteSelectedEmawProcess()
        {
            if (SelectedItem == null) return;
            using (var db = ConnectionManager.NewDataContext())
            {
                // Single throws when no row, or more than one, has the selected ID.
                var DbEntry = db.TeilnehmerEmawDaten.Single(x => x.ID == SelectedItem.ID);
                db.TeilnehmerEmawDaten.Remove(DbEntry);
                db.SaveChanges();
                // SelectedItem is still the removed row here, so its IDs are logged before the
                // selection is replaced.
                Log.Info(
                    $"{nameof(EmawInfoViewModel)}::{nameof(DeleteSelectedEmawProcess)} " +
                    $"Id: {SelectedItem.ID} " +
                    $"Tn-coSach: {SelectedItem.TnCosachID} von TnvID: {SelectedItem.TeilnehmerverlaufID}");
                // A new list without the removed item is assigned, and the first remaining item
                // is selected afterwards.
                DataItems = DataItems.Where(x => x != SelectedItem).ToList();
                // Flags and header location are recomputed from the shortened list; removing one
                // of two rows leaves Count 1, so HasMultipleDataItems becomes false and the header
                // moves to None.
                HasMultipleDataItems = DataItems.Count > 1;
                HasNoDataItems = !DataItems.Any();
                RaisePropertyChanged(nameof(HeaderLocation));
                // Null when the list is now empty.
                SelectedItem = DataItems.FirstOrDefault();
            }
        }
        #endregion

        #region ACTIONMENU
        /// <summary>
        /// Built anew on each read; the send items pass an EmawSendTypes value and the mailbox
        /// items pass a string key as the command parameter.
        /// </summary>
        public ActionItemBase[] ActionMenuItems => new ActionItemBase[]
        {
                new ActionHeaderItem("Nachrichten versenden"),
                new ActionItem("Mitteilung", "mail-small", MainCommands.SendMessageCommand, EmawSendTypes.Mitteilung),
                new ActionItem("Mitteilung zur Praktikumsvergütung", "mail-small", MainCommands.SendMessageCommand, EmawSendTypes.MitteilungPraktikumsverguetung),
                new ActionHeaderItem("Weitere Nachrichten"),
                new ActionItem("Zur Tn", "user-group-emaw-small", MainCommands.EPostfachCommand, "EmawTn"),
                new ActionItem("Zur Maßnahme", "contract-emaw-small", MainCommands.EPostfachCommand, "EmawMn"),
                new ActionItem("Zum Mandanten", "company-building-emaw-small", MainCommands.EPostfachCommand, "Emaw"),
        };
        /// <summary>
        /// No context menu is offered.
        /// </summary>
        public ActionItemBase[] ContextMenuItems => null;
        /// <summary>
        /// Set from outside; this class never invokes it.
        /// </summary>
        public Action<ISupportsActionMenu> UpdateActionMenuItems { get; set; }
        #endregion
    }
}
