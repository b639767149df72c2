/*
 * Loads, saves and soft-deletes one "weitere Entwicklung" result record, selected by an ID taken
 * from the navigation parameter. LoadData copies context from that parameter into fields, then
 * LoadDataAsync reads the record without tracking, prepares the item's lists from the order's
 * configuration and fills DataItem. Saves arrive as SaveEventMessage and are handled only between
 * RegisterSaveDataEvent and UnregisterSaveDataEvent. A "DeleteSelectedEntwicklung" message marks
 * the item as deleted, writes it through UpdateItemAsync and then announces
 * "RemoveSelectedEntwicklung". All messages go through the shared default messenger.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.WindowsUI;
using Microsoft.EntityFrameworkCore;
using Raldero.Components.BaseClasses;
using Raldero.Components.Dialogs;
using Raldero.Components.Extensions;
using Raldero.Components.UI;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Infrastructure.Dtos;
using Raldero.Infrastructure.Messages;
using Raldero.Reporting.Meldungsexport;
using Raldero.Types.Enums;
using Priletra.ai.Desktop.Models;
using Priletra.connect.core.ConnectApp.Enums;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Reporting;
using Priletra.life.Resources;
using System;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;
using System.Windows;

namespace Priletra.life
{
    public class WeitereEntwicklungViewModel : NavigationAwareDataViewModelBase
    {
        /// <summary>
        /// Set only in LoadData from the navigation parameter, so it stays null before the first
        /// load.
        /// </summary>
        private IRightsguardResolverService PermissionService;

        /// <summary>
        /// The application-wide default messenger, so any recipient registered for a message type
        /// gets what is sent here.
        /// </summary>
        public readonly IMessenger Messenger = DevExpress.Mvvm.Messenger.Default;

        // Enum für Auftragstyp
        Auftragstyp Auftragstyp;

        /// <summary>
        /// ID of the record to load and save; 0 until LoadData copies it from the navigation
        /// parameter.
        /// </summary>
        int DataItemID = 0;
        /// <summary>
        /// When null, LoadDataAsync skips list initialization and only fills DataItem from the
        /// record.
        /// </summary>
        Teilnahmeverlauf Teilnahmeverlauf;
        /// <summary>
        /// While true, SaveData reports success without touching the database.
        /// </summary>
        internal bool IsReload;
        public WeitereEntwicklungViewModel() : base()
        {
            // Registered at construction, separately from the save registration, so delete
            // requests are handled whether or not saving is registered.
            Messenger.Register<ViewOperationMessage>(this, OnViewOperationRecieved);
        }

        private void OnViewOperationRecieved(ViewOperationMessage ViewOperation)
        {
            // Only this action string is acted on; any other action is ignored.
            if (ViewOperation.Action == "DeleteSelectedEntwicklung")
            {
                // Not awaited: the handler returns at the first await inside the delete, which
                // handles its own outcome.
                DeleteItemAsync();
            }
        }

        /// <summary>
        /// With GültigAb = 3 March this yields the prefix plus that date in the current culture's
        /// short format; without a DataItem it is just the prefix ending in a space.
        /// </summary>
        public String Title => "Weitere Entwicklung ab " + (DataItem != null ? DataItem.GültigAb.ToShortDateString() : "");


        public WeitereEntwicklungItemViewModel DataItem { get => GetValue<WeitereEntwicklungItemViewModel>();
            // Title is derived from DataItem, so replacing the item also raises Title's change
            // notification.
            set => SetValue(value, () => RaisePropertyChanged(nameof(Title)));
        }


        // ManualSave stuff
        /// <summary>
        /// Register the SaveEventMessage
        /// </summary>
        public void RegisterSaveDataEvent()
        {
            Messenger.Register<SaveEventMessage>(this, SaveDataDo);
        }

        /// <summary>
        /// Ungregister the SaveEventMessage
        /// </summary>
        public void UnregisterSaveDataEvent()
        {
            Messenger.Unregister<SaveEventMessage>(this);
        }

        #region LoadData & SaveData

        /// <summary>
        /// handler for LoadEvent
        /// </summary>
        public override async void LoadData(LoadEventMessage data)
        {
            // A null parameter makes the next line throw, and a parameter of another type makes
            // this cast throw.
            var NP = (ErgebnisNavigationParameter)this.NavigationParameter;
            this.Teilnahmeverlauf = NP.AssociatedTeilnahmeverlauf;
            this.PermissionService = NP.PermissionService;
            this.Auftragstyp = NP.AuftragTyp;
            DataItemID = NP.AssociatedWeitereEntwicklungID;
            // LoadData is async void, so whoever raised the load event does not wait for the data
            // to arrive.
            await LoadDataAsync(data);
        }

        private async Task LoadDataAsync(LoadEventMessage data)
        {
            using (var db = ConnectionManager.NewDataContext(nameof(LoadDataAsync)))
            {
                try
                {
                    // SingleAsync throws if the ID matches no row or several rows; the catch below
                    // then logs it and DataItem keeps its previous state.
                    var MaßnahmeergebnisseEntw = await (from a in db.MaßnahmeergebnisseWeitereEntwicklung
                                            where a.ID == DataItemID
                                            select a).AsNoTracking().SingleAsync();

                    if (Teilnahmeverlauf != null)
                    {
                        // Only the two Gründe type columns of this order's configuration are read;
                        // no matching row yields null, and several rows throw into the catch
                        // below.
                        var ConfigTypen = await (from d in db.AuftraegeKonfig
                                                 where d.AuftragID == Teilnahmeverlauf.Auftrag.ID
                                                 select new
                                                 {
                                                     BeendigungsgründeType = d.BeendigungsgründeType,
                                                     VerbleibsgründeType = d.VerbleibsgründeType
                                                 }).AsNoTracking().SingleOrDefaultAsync();

                        // A missing configuration row or a null column falls back to Sonstiges, so
                        // with no configuration both lists use GründeTypen.Sonstiges.
                        DataItem.InitializeLists(Teilnahmeverlauf.Auftrag.TypID, Teilnahmeverlauf.Auftrag.ID, null,
                            (GründeTypen?)ConfigTypen?.BeendigungsgründeType ?? GründeTypen.Sonstiges,
                            (GründeTypen?)ConfigTypen?.VerbleibsgründeType ?? GründeTypen.Sonstiges, null);
                    }

                    DataItem.Auftragstyp = Auftragstyp;
                    // The record was read without tracking and the context is disposed afterwards,
                    // so this is a copy into the item with no link back to the database.
                    DataItem.SetData(ref MaßnahmeergebnisseEntw);
                    RaisePropertyChanged(nameof(Title));
                    MaßnahmeergebnisseEntw = null;
                }
                catch (Exception ex)
                {
                    // Failures are only logged, so the user sees no message; if the error comes
                    // after InitializeLists, the lists are already rebuilt while the data is not.
                    Log.Info("WeitereEntwicklungViewModel-LoadData-Exception für ID " + DataItemID + ": " + ex.Message);
                }
            }
        }

        /// <summary>
        /// check if LoadEvent should be handled
        /// </summary>
        public override bool LoadDataRequested(LoadEventMessage data)
        {
            // Every load event is handled.
            return true;
        }

        /// <summary>
        /// check if SaveEvnet should be handled
        /// </summary>
        public override bool SaveDataRequested(SaveEventMessage data)
        {
            // With no DataItem, nothing is saved.
            return DataItem != null;
        }

        /// <summary>
        /// handler for SaveEvent message
        /// </summary>
        public void SaveDataDo(SaveEventMessage data)
        {
            // The boolean result is discarded, so a cancelled save is not reported back to the
            // sender.
            SaveData(data);
        }

        /// <summary>
        /// durchführen des Datenspeichervorgangs
        /// </summary>
        /// <param name="data">SaveEventMessage-Instanz</param>
        /// <returns>ob Daten gespeichert wurden</returns>
        public override bool SaveData(SaveEventMessage data)
        {
            if (IsReload)
            {
                return true;
            }

            // Repeats the full read, write and save until it succeeds or the dialog returns Ignore
            // or Cancel; any other result, such as Retry, starts another attempt.
            while (true)
            {
                try
                {
                    using (QlDataContext db = ConnectionManager.NewDataContext(nameof(SaveData)))
                    {
                        // The entity is read tracked on each attempt, and WriteValues copies the
                        // item's values onto it, so change tracking decides whether anything
                        // differs.
                        var ent = db.MaßnahmeergebnisseWeitereEntwicklung.Where(d => d.ID == DataItem.ID).Single();
                        DataItem.WriteValues(ent);

                        // Audit fields are stamped and written only if values differ; an unchanged
                        // item causes no write and still returns true.
                        if (db.HasChanges(true))
                        {
                            ent.TechDaten.GeaendertDatum = DateTime.Now;
                            ent.TechDaten.GeaendertUser = MainModule.ActUser.Acronym;
                            db.SaveChanges();
                            Log.Info("WeitereEntwicklungViewModel - SaveData für ID: " + DataItem.ID);
                            // Copies the stored state back so the item matches what was saved.
                            DataItem.ReadValues(ent);
                        }
                    }

                    return true;

                }
                catch (Exception ex)
                {
                    var res = Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.CancelRetry, MsgIcons.Error, MsgResult.Cancel, ex);

                    switch (res)
                    {
                        case MsgResult.Ignore:
                            return true;
                        case MsgResult.Cancel:
                            return false;
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Async counterpart of SaveData, used by the delete: it returns true after a successful or
        /// unneeded write, and false once the user declines to retry.
        /// </summary>
        private async Task<bool> UpdateItemAsync(WeitereEntwicklungItemViewModel Item)
        {
            bool Redo = false;
            do
            {
                try
                {
                    await using (var db = ConnectionManager.NewDataContext(nameof(UpdateItemAsync)))
                    {
                        // Throws when the ID matches no row or several rows; the catch turns that
                        // into the retry dialog.
                        var DbItem = db.MaßnahmeergebnisseWeitereEntwicklung.Single(b => b.ID == Item.ID);

                        Item.WriteValues(DbItem);

                        if (db.HasChanges(true))
                        {
                            DbItem.TechDaten.GeaendertDatum = DateTime.Now;
                            DbItem.TechDaten.GeaendertUser = MainModule.ActUser.Acronym;

                            await db.SaveChangesAsync();
                            Log.Info($"MaßnahmeergebnisseWeitereEntwicklung aktualisiert: ID {Item.ID}");
                            Item.ReadValues(DbItem);
                        }
                    }

                    return true;
                }
                catch (Exception ex)
                {
                    Log.Info("MaßnahmeergebnisseWeitereEntwicklung-UpdateItem-Exception: " + ex.Message);
                    // Only Retry repeats the attempt; any other answer ends the loop and returns
                    // false.
                    Redo = Msg.Show("Ergebnisse", "Fehler beim Speichern", "Leider trat ein Fehler beim Speichern auf.<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. "
                         + "Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.", MsgButtons.RetryCancel, MsgIcons.Error, MsgResult.Retry, ex) == MsgResult.Retry;
                }
            }
            while (Redo);

            return false;
        }

        /// <summary>
        /// Soft delete: the row stays in the database and only the deletion flags on the item's
        /// TechDaten are set before writing.
        /// </summary>
        private async void DeleteItemAsync()
        {
            var TechDaten = DataItem.TechDaten;
            TechDaten.Geloescht = true;
            TechDaten.GeloeschtDatum = DateTime.Now;
            TechDaten.GeloeschtUser = MainModule.ActUser.Acronym;

            // If this returns false, the flags stay set on DataItem but no removal message is
            // sent.
            if (await UpdateItemAsync(DataItem))
            {
                Log.Info($"Entwicklung gelöscht: ID {DataItem.ID}");
                Messenger.Send(new ViewOperationMessage("RemoveSelectedEntwicklung"));

            }
        }

        #region HandleCommands

        /// <summary>
        /// True only when a permission service is present and allows the edit command; before
        /// LoadData there is no service, so it is false.
        /// </summary>
        public bool IsReadOnly => PermissionService?.AllowCommand(ErgebnissePage.EditEntwicklungCommand) ?? false;
        public Visibility IsReadOnlyVisibility => IsReadOnly.ToVisibility();
        #endregion
    }
}
