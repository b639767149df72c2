/*
 * Lists activation numbers with their database registrations, lets the user add, edit, soft-delete
 * and copy them through routed commands, and prints one activation for one chosen registration.
 * Add and Edit put an item into ViewModel.EditWindowItem and open EditWindow. OkCommandExecuted
 * then checks for duplicates, writes the item into the page's db context and calls SaveData, and
 * it updates the view model and closes the dialog only after a save that returns true. Loading
 * runs through the base page's background worker: LoadDataAsyncBegin empties the list,
 * LoadDataAsync reads activations in growing batches under dbLock and reports each batch, and
 * LoadDataAsyncPartial appends it. StartPrint is static and opens its own data context instead of
 * using the page's db.
 */
using DevExpress.Data.Async;
using DevExpress.Mvvm;
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.Core;
using Microsoft.EntityFrameworkCore;
using seltania.controlsWPF;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Model;
using Priletra.life.Printing;
using Priletra.Navigator;
using Raldero.Components.Dialogs;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Raldero.Types.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Timers;
using System.Windows;
using System.Windows.Input;
using Priletra.life.Components.Passwordview;
using static Raldero.Reporting.DataProviders.EntityDataProvider.EntityDataProvider;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik für AktivierungenPage.xaml
    /// </summary>
    public partial class AktivierungenPage : BasePage
    {
        /// <summary>
        /// Each routed command has an Executed and a CanExecute handler below. AddCommand takes
        /// "AKT" or "DB" as its parameter. EditCommand and DelCommand take "LINK" for the
        /// activation, and any other non-null value means the selected database registration.
        /// </summary>
        public static RoutedCommand OkCommand = new RoutedCommand();
        public static RoutedCommand CancelCommand = new RoutedCommand();
        public static RoutedCommand AddCommand = new RoutedCommand();
        public static RoutedCommand EditCommand = new RoutedCommand();
        public static RoutedCommand DelCommand = new RoutedCommand();
        public static RoutedCommand GeneratePassCommand = new RoutedCommand();
        public static RoutedCommand CopyCommand = new RoutedCommand();

        private readonly AktivierungenPageViewModel ViewModel;

        public AktivierungenPage()
        {
            InitializeComponent();
            // InitializeComponent must run first so the page resource named "ViewModel" exists to
            // be found. Every handler reads and writes selection and edit state through this
            // instance.
            ViewModel = (AktivierungenPageViewModel)FindResource("ViewModel");
        }

        public static Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            // Both arguments are ignored, so every caller gets ERP.
            return Raldero.Types.Enums.PageRightZuständigkeitart.ERP;
        }

        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights) // OverridePage
        {
            // ChangeRights is ignored and the result is always ERP.
            return PageRightZuständigkeitart.ERP;
        }

        protected override void ActivateActionMenu()
        {
            AddMenuItem(CloseAndSaveActionMenu, Priletra.life.Resources.Strings.Close, Icons.BecSave, false, IconColors.White, IconColors.Red);
        }

        private void OkCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The runtime type of the edit item picks the branch. An activation entity means an
            // activation is being added or edited. Anything else is cast to the registration edit
            // view model.
            if (ViewModel.EditWindowItem is PriletraAktivierungsnummern)
            {
                var Entry = (PriletraAktivierungsnummern)ViewModel.EditWindowItem;

                if (EditWindow.EditMode == EditDialogWindow.EditModes.Add)
                {
                    // Prüfen ob Aktivierungsnummer schon einmal vorkommt
                    if (ViewModel.InternalLinks.Where(a => a.Aktivierungsnummer == Entry.Aktivierungsnummer).Any())
                    {
                        Msg.Show("Aktivierung hinzufügen", "Aktivierungsnummer bereits vorhanden", "Jede Aktivierungsnummer darf nur einmal vorkommen. Korrigieren Sie ihre Eingabe oder brechen Sie den Vorgang ab.", Raldero.Components.Dialogs.MsgButtons.Ok, MsgIcons.Warning, MsgResult.Ok);
                        return;
                    }
                    // The new entity is only attached to the context here. SaveData below writes
                    // it.
                    db.PriletraAktivierungsnummern.Add(Entry);
                }
                else
                {
                    // Prüfen ob Aktivierungsnummer schon einmal vorkommt
                    if (ViewModel.InternalLinks.Where(a => a.ID != Entry.ID && a.Aktivierungsnummer == Entry.Aktivierungsnummer).Any())
                    {
                        Msg.Show("Aktivierung bearbeiten", "Aktivierungsnummer bereits vorhanden", "Jede Aktivierungsnummer darf nur einmal vorkommen. Korrigieren Sie ihre Eingabe oder brechen Sie den Vorgang ab.", Raldero.Components.Dialogs.MsgButtons.Ok, MsgIcons.Warning, MsgResult.Ok);
                        return;
                    }

                    // The change stamp is set only when the context reports a change, so
                    // confirming an untouched entry leaves GeaendertDatum as it was.
                    if (db.GetState(Entry) != EntityState.Unchanged)
                    {
                        var TechDaten = Entry.TechDaten;
                        TechDaten.GeaendertDatum = DateTime.Now;
                        TechDaten.GeaendertUser = MainModule.ActUser.Acronym;
                    }
                }

                // When SaveData returns false (Abort in its error dialog), the view model is left
                // alone and the dialog stays open. Ignore also returns true, so the steps below
                // run then as well.
                if (SaveData(false))
                {
                    // Aktuellen Datensatz in ViewModel ändern
                    if (EditWindow.EditMode == EditDialogWindow.EditModes.Add)
                    {
                        // The list row is a separate AktivierungLinkType copied from the entity
                        // after the save, so the grid does not bind to the entity itself.
                        var Link = new AktivierungLinkType()
                        {
                            ID = Entry.ID,
                            Aktivierungsnummer = Entry.Aktivierungsnummer,
                            AktivierungsSec = Entry.AktivierungsSec,
                            VertragsNr = Entry.VertragsNr,
                            VertragsKunde = Entry.VertragsNr != null ? db.Verträge.Where(x => x.VertragsNr == Entry.VertragsNr).Select(x => x.Kunde.Anzeigename).Single() : "",
                            Aktivierungszeitraum = Entry.Aktivierungszeitraum,
                            Bemerkungen = Entry.Bemerkungen,
                            Sperre = Entry.Sperre,
                        };

                        ViewModel.Add(Link);
                        // Selecting the new row makes it CurrentLink, which enables the "DB" add
                        // command for it right away.
                        ViewModel.CurrentLink = Link;
                    }
                    else
                    {
                        // In Edit mode, the existing selected row is refreshed from the saved
                        // entity through UpdateValues instead of being replaced.
                        ViewModel.CurrentLink.UpdateValues(Entry);
                    }

                    EditWindow.Close();
                    // Clearing the edit item disables GeneratePassCommand, whose CanExecute only
                    // checks for a non-null item.
                    ViewModel.EditWindowItem = null;

                }
            }
            else
            {
                // The registration dialog edits a separate view model. Its values reach the entity
                // only here, so cancelling needs nothing undone for registrations.
                var Item = (PriletraAktivierungsnummernDbRegEditViewModel)ViewModel.EditWindowItem;

                // Id 0 marks a new registration, because the Add handler never sets Id. Otherwise
                // the values are written into ViewModel.CurrentDB, the tracked entity that Edit
                // copied from.
                var Entry = (Item.Id == 0 ? new PriletraAktivierungsnummernDbReg() : ViewModel.CurrentDB);

                // Werte übernehmen
                Entry.KundenNr = Item.KundenNr;
                Entry.Bezeichnung = Item.Bezeichnung;
                Entry.Anzeigename = Item.Anzeigename;
                Entry.AktivierungsnummerID = Item.AktivierungsnummerID;
                Entry.DatenbankID = Item.DatenbankID;

                if (EditWindow.EditMode == EditDialogWindow.EditModes.Add)
                {
                    // Prüfen ob Datenbank schon einmal vorkommt
                    if (ViewModel.CurrentLink.DbRegs.Where(x => x.DatenbankID == Entry.DatenbankID).Any())
                    {
                        Msg.Show("Datenbankzuordnung hinzufügen", "Datenbank bereits enthalten", "Die ausgewählte Datenbank kann nicht zugeordnet werden, da diese bereits in der Aktivierung enthalten ist. Der Vorgang wird abgebrochen.", Raldero.Components.Dialogs.MsgButtons.Ok);
                        return;
                    }

                    db.PriletraAktivierungsnummernDbReg.Add(Entry);
                }
                else if (db.GetState(Entry) != EntityState.Unchanged)
                {
                    var TechDaten = Entry.TechDaten;
                    TechDaten.GeaendertDatum = DateTime.Now;
                    TechDaten.GeaendertUser = MainModule.ActUser.Acronym;
                }

                if (SaveData(false))
                {
                    if (EditWindow.EditMode == EditDialogWindow.EditModes.Add)
                    {
                        // Only new registrations are appended to the activation's list; edited
                        // ones are already in it as CurrentDB.
                        ViewModel.CurrentLink.Add(Entry);
                    }

                    // Navigation Property 'Datenbank' laden, damit der Anzeigename in der Tabelle auch angezeigt wird.
                    db.LoadProperty(Entry, nameof(Entry.Datenbank));

                    EditWindow.Close();
                    ViewModel.EditWindowItem = null;
                }
            }
        }

        private void OkCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void CancelCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Only entity items are rolled back, and only in Edit mode. In Add mode the new
            // activation was never added to db, so closing the dialog simply drops it.
            var entry = ViewModel.EditWindowItem as CommonEntityBase;

            if (entry != null && EditWindow.EditMode == EditDialogWindow.EditModes.Edit)
                db.RejectChanges(entry);

            EditWindow.Close();
            ViewModel.EditWindowItem = null;
        }

        private void CancelCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// The handler is async void because the password for a new activation is awaited before
        /// the dialog opens. The new activation's period starts at today's date with the time at
        /// midnight. Any parameter other than "AKT" creates a registration for the selected
        /// activation, which CanExecute requires for "DB".
        /// </summary>
        private async void AddCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (e.Parameter.ToString() == "AKT")
            {
                ViewModel.EditWindowItem = new PriletraAktivierungsnummern()
                {
                    AktivierungsSec = await PasswordController.GenerateAsync(),
                    Aktivierungszeitraum = new ZeitraumType()
                    {
                        Von = DateTime.Now.Date
                    }
                };
            }
            else
            {
                ViewModel.EditWindowItem = new PriletraAktivierungsnummernDbRegEditViewModel()
                {
                    AktivierungsnummerID = ViewModel.CurrentLink.ID
                };
            }

            // The mode chosen here is what OK and Cancel read from EditWindow.EditMode.
            EditWindow.Show(EditDialogWindow.EditModes.Add);

        }

        private void AddCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // A null parameter disables the command before ToString is called on it.
            if (e.Parameter == null)
            {
                e.CanExecute = false;
                return;
            }

            if (e.Parameter.ToString() == "AKT")
            {
                e.CanExecute = true;
            }
            else if (e.Parameter.ToString() == "DB")
            {
                // A registration can only be added when an activation is selected, because the new
                // item takes CurrentLink.ID.
                e.CanExecute = ViewModel != null && ViewModel.CurrentLink != null;
            }
            else
            {
                e.CanExecute = false;
            }
        }

        private void EditCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {

            // "LINK" loads the tracked activation entity itself, so the dialog edits it directly
            // and Cancel must reject those changes. A registration is instead copied into an edit
            // view model whose Id is the saved ID, which is non-zero for saved rows, so OK writes
            // back into CurrentDB.
            if (e.Parameter.ToString() == "LINK")
            {
                AktivierungLinkType Entry = ViewModel.CurrentLink;

                // Daten der Aktivierung laden
                using (dbLock.EnterScope())
                {
                    // Single throws if the selected row's ID no longer exists in the activations
                    // table.
                    ViewModel.EditWindowItem =
                        db.PriletraAktivierungsnummern.Where(x => x.ID == Entry.ID).Single();
                }
            }
            else
            {
                ViewModel.EditWindowItem = new PriletraAktivierungsnummernDbRegEditViewModel()
                {
                    AktivierungsnummerID = ViewModel.CurrentDB.AktivierungsnummerID,
                    Anzeigename = ViewModel.CurrentDB.Anzeigename,
                    Bezeichnung = ViewModel.CurrentDB.Bezeichnung,
                    DatenbankID = ViewModel.CurrentDB.DatenbankID,
                    KundenNr = ViewModel.CurrentDB.KundenNr,
                    Id = ViewModel.CurrentDB.ID
                };
            }

            EditWindow.Show(EditDialogWindow.EditModes.Edit);
        }

        private void EditCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // "LINK" needs a selected activation, and any other non-null parameter needs a
            // selected registration.
            e.CanExecute = e.Parameter != null && (e.Parameter.ToString() == "LINK" ? ViewModel?.CurrentLink != null : ViewModel?.CurrentDB != null);
        }

        private void DelCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Deletion only sets the Geloescht flags. The loader filters on Geloescht == false, so
            // deleted rows no longer appear after a reload.
            if (e.Parameter.ToString() == "LINK")
            {
                AktivierungLinkType Entry = ViewModel.CurrentLink;

                // No is passed as the default result.
                if (Msg.Show("Aktivierung löschen", "Aktivierung löschen", $"Wollen Sie die Aktivierung '{Entry.Aktivierungsnummer}' wirklich löschen? (Dieser Vorgang wird nicht empfohlen, da dies schwerwiegende Folgen mit sich ziehen kann)", Raldero.Components.Dialogs.MsgButtons.YesNo, MsgIcons.Warning, MsgResult.No) == MsgResult.Yes)
                {
                    using (dbLock.EnterScope())
                    {
                        // Aktivierungsdaten laden
                        var db_entry =
                            db.PriletraAktivierungsnummern.Where(x => x.ID == Entry.ID).Single();

                        // Aktivierung als gelöscht markieren
                        var TechDaten = db_entry.TechDaten;
                        TechDaten.Geloescht = true;
                        TechDaten.GeloeschtDatum = DateTime.Now;
                        TechDaten.GeloeschtUser = MainModule.ActUser.Acronym;
                    }

                    // The save runs after the lock scope ends, and SaveData takes dbLock itself.
                    // The row leaves the list only when SaveData returns true.
                    if (SaveData(false))
                    {
                        ViewModel.Remove(Entry);
                    }
                }
            }
            else
            {
                // CurrentLink is first set to the activation that owns CurrentDB, so the removals
                // below target that activation's list. SingleOrDefault gives null when no loaded
                // row has that ID.
                ViewModel.CurrentLink = ViewModel.Links.Where(x => x.ID == ViewModel.CurrentDB.AktivierungsnummerID).SingleOrDefault();

                // The delete covers every selected registration, not just CurrentDB. ToArray takes
                // a fixed copy before any removal. Example: with two rows selected, the message
                // reads "Datenbankzuordnungen".
                PriletraAktivierungsnummernDbReg[] Entries = ViewModel.SelectedDbRegs.ToArray();

                if (Msg.Show("Datenbankzuordnung löschen", "Datenbankzuordnung löschen", $"Wollen Sie die Datenbankzuordnung{(Entries.Length > 1 ? "en" : "")} wirklich löschen?", Raldero.Components.Dialogs.MsgButtons.YesNo, MsgIcons.Warning, MsgResult.No) == MsgResult.Yes)
                {
                    foreach (var item in Entries)
                    {
                        var TechDaten = item.TechDaten;
                        TechDaten.Geloescht = true;
                        TechDaten.GeloeschtDatum = DateTime.Now;
                        TechDaten.GeloeschtUser = MainModule.ActUser.Acronym;
                    }

                    if (SaveData(false))
                    {
                        foreach (var item in Entries)
                        {
                            // The rows leave the list only after SaveData returns true.
                            ViewModel.CurrentLink.Remove(item);
                        }
                    }
                }
            }

        }

        private void DelCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = e.Parameter != null && (e.Parameter.ToString() == "LINK" ? ViewModel?.CurrentLink != null : ViewModel?.CurrentDB != null);
        }

        private async void GeneratePassCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            PriletraAktivierungsnummern item = (PriletraAktivierungsnummern)ViewModel.EditWindowItem;

            // When there is no password yet, a new one is generated without asking. Otherwise the
            // user must confirm, and Yes is the default result.
            if (string.IsNullOrEmpty(item.AktivierungsSec) || Msg.Show("Passwort generieren", "Passwort ändern", "Wollen Sie das Passwort wirklich ändern?", Raldero.Components.Dialogs.MsgButtons.YesNo, MsgIcons.Warning, MsgResult.Yes) == MsgResult.Yes)
            {
                item.AktivierungsSec = await PasswordController.GenerateAsync();
            }
        }

        private void GeneratePassCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Only a non-null edit item is checked here, while the handler casts it to
            // PriletraAktivierungsnummern.
            e.CanExecute = ViewModel?.EditWindowItem != null;
        }

        private void CopyCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var link = ViewModel.CurrentLink;

            try
            {
                // Two lines are copied: the activation number, then the password. Clipboard access
                // can throw, for example when another process holds the clipboard; the catch shows
                // the exception in a dialog instead.
                System.Windows.Clipboard.SetText($"Aktivierungsnummer: {link.Aktivierungsnummer}{Environment.NewLine}Kennwort: {link.AktivierungsSec}");
            }
            catch (Exception ex)
            {
                Msg.Show("Kopieren", "Fehler beim kopieren in die Zwischenablage", "Es ist ein Fehler beim kopieren der Daten in die Zwischenablage aufgetreten.", Raldero.Components.Dialogs.MsgButtons.Ok, MsgIcons.Error, MsgResult.Ok, ex);
            }
        }

        private void CopyCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ViewModel?.CurrentLink != null;
        }

        #region Laden asynchron

        protected override bool LoadDataAsyncBegin(object Argument)
        {
            // Busy
            ViewModel.SetBusy("Aktivierungen werden abgerufen...");

            // The list is emptied before the worker starts, so every batch reported later is
            // appended to an empty list.
            ViewModel.Clear();

            // Laden im Hintergrund
            return true;
        }

        /// <summary>
        /// The activations that are not deleted, in batches, each with its contract's customer and
        /// its database registrations (with the database, tracked for editing).
        /// </summary>
        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
        {
            RenewContext(worker);

            // pagesize doubles before each query while it is below 1000, so batches hold 100, 200,
            // 400, 800, then 1600 rows from then on. The loop ends on the first short batch.
            // Example: 250 rows give batches of 100 and 150. Exactly 300 rows give 100, 200, then
            // an empty batch of 0 against 400, which is still reported.
            int pagesize = 50;
            int count;
            int skip = 0;
            do
            {
                if (pagesize < 1000) pagesize *= 2;

                List<AktivierungLinkType> Links;
                using (dbLock.EnterScope())
                {
                    // Cancellation is checked only at the start of each batch, inside the lock;
                    // returning null ends the load.
                    if (worker.CancellationPending) return null;

                    // Ordering by ID keeps Skip and Take consistent from one query to the next.
                    // The customer name needs a contract matching both number and version, and
                    // FirstOrDefault yields null if none matches.
                    var Nummern = db.PriletraAktivierungsnummern.Where(x => x.TechDaten.Geloescht == false).OrderBy(x => x.ID).Skip(skip).Take(pagesize)
                                    .Select(x => new
                                    {
                                        Nummer = x,
                                        Kunde = db.Verträge.Where(v => v.VertragsNr == x.VertragsNr && v.Version == x.VertragVersion).Select(v => v.Kunde.Anzeigename).FirstOrDefault()
                                    }).ToArray();
                    int[] IDs = Nummern.Select(x => x.Nummer.ID).ToArray();
                    // The registrations for the whole batch come from one query over the batch
                    // IDs, with Datenbank included, and are grouped per activation in memory
                    // below.
                    var Regs = db.PriletraAktivierungsnummernDbReg.Include(x => x.Datenbank)
                                 .Where(x => IDs.Contains(x.AktivierungsnummerID) && x.TechDaten.Geloescht == false).ToArray();

                    Links = Nummern.Select(x => new AktivierungLinkType
                    {
                        ID = x.Nummer.ID,
                        Aktivierungsnummer = x.Nummer.Aktivierungsnummer,
                        AktivierungsSec = x.Nummer.AktivierungsSec,
                        VertragsNr = x.Nummer.VertragsNr,
                        VertragsKunde = x.Nummer.VertragsNr != null ? x.Kunde : "",
                        Aktivierungszeitraum = x.Nummer.Aktivierungszeitraum,
                        Bemerkungen = x.Nummer.Bemerkungen,
                        Sperre = x.Nummer.Sperre,
                        InternalDbRegs = Regs.Where(r => r.AktivierungsnummerID == x.Nummer.ID).ToList()
                    }).ToList();
                }

                // The progress percentage is always 0. Only the batch matters, and
                // LoadDataAsyncPartial appends it. The report is sent after the lock is released.
                worker.ReportProgress(0, Links);

                count = Links.Count;
                // skip grows by the rows actually received, so the next query starts right after
                // them.
                skip += count;
            }
            while (count == pagesize);

            // All data has already gone out through progress reports, so there is nothing left to
            // return.
            return null;
        }

        protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
        {
            // The cast holds because LoadDataAsync reports only List<AktivierungLinkType> values.
            ViewModel.AddRange((List<AktivierungLinkType>)PartialLoadedData);
        }

        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {
            if (Exception != null)
            {
                // Retry clears the busy indicator and returns true. Cancel returns false. Any
                // other result matches no case and also returns true.
                switch (Msg.Show(Priletra.life.Resources.Strings.TopError, Priletra.life.Resources.Strings.TopFehlerLaden, Priletra.life.Resources.Strings.TextFehlerLaden, Raldero.Components.Dialogs.MsgButtons.ConfirmCancelRetry, MsgIcons.Error, MsgResult.Retry, Exception))
                {
                    case MsgResult.Retry:
                        ViewModel.ClearBusy();
                        break;
                    case MsgResult.Cancel:
                        return false;
                }
            }
            else
            {
                // Cancelled and completed loads are handled the same way.
                if (Canceled)
                {
                    ViewModel.ClearBusy();
                }
                else
                {
                    ViewModel.ClearBusy();
                }
            }

            return true;
        }
        #endregion

        #region Speichern
        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            // Each pass sets the busy indicator again before saving. When Cancel is true nothing
            // is written, and the method returns true. On an exception, Ignore returns true and
            // Abort returns false. Retry leaves the switch, so the loop starts another save
            // attempt.
            while (true)
            {
                ViewModel.SetBusy(Priletra.life.Resources.Strings.BusySaveData);

                try
                {
                    // dbLock wraps only the SaveChanges call.
                    if (!Cancel) using (dbLock.EnterScope()) db.SaveChanges();

                    ViewModel.ClearBusy();

                    return true;
                }
                catch (Exception ex)
                {
                    // Busy aufräumen
                    if (ViewModel != null)
                        ViewModel.ClearBusy();

                    // Retry is the default. Cancel matches no case either, so like Retry it starts
                    // another save attempt.
                    switch (Msg.Show(Priletra.life.Resources.Strings.SaveErrorMessageDialogTilte, Priletra.life.Resources.Strings.SaveErrorMessageTitle, Priletra.life.Resources.Strings.SaveErrorMessageIgnoreCancelRetry, Raldero.Components.Dialogs.MsgButtons.AbortIgnoreRetryCancel, MsgIcons.Error, MsgResult.Retry, ex))
                    {
                        case MsgResult.Abort:
                            return false;
                        case MsgResult.Ignore:
                            return true;
                        case MsgResult.Retry:
                            break;
                    }
                }
            }
        }
        #endregion

        public override void Print(bool Preview, bool Design)
        {
            // Printing needs both a selected activation and a selected registration. Only their
            // IDs are passed on, and StartPrint reloads both rows in its own context.
            if (ViewModel.CurrentLink == null)
            {
                Msg.Show("Fehlende Auswahl", "Aktivierung nicht ausgewählt", "Um Drucken zu können, müssen Sie eine Aktivierung und eine Datenbank ausgewählt haben.", Raldero.Components.Dialogs.MsgButtons.Ok, MsgIcons.Error);
                return;
            }

            if (ViewModel.CurrentDB == null)
            {
                Msg.Show("Fehlende Auswahl", "Datenbank nicht ausgewählt", "Um Drucken zu können, müssen Sie eine Aktivierung und eine Datenbank ausgewählt haben.", Raldero.Components.Dialogs.MsgButtons.Ok, MsgIcons.Error);
                return;
            }

            StartPrint(ViewModel.CurrentLink.ID, ViewModel.CurrentDB.ID, (PrintAktivierung printObject, NavigationProperties n, Dictionary<string, object> pv) =>
            {
                // The callback passes the prepared object, tree and values to the base Print with
                // the Aktivierungsdaten document.
                base.Print(PrintDocument.Aktivierungsdaten, printObject, n, pv, Preview, Design);
            });

        }

        public static void StartPrint(int activationId, int dbRegId ,Action<PrintAktivierung, NavigationProperties,Dictionary<string, object>> PrintAction)
        {
            // pv collects customer address and company name values under dotted keys and goes to
            // PrintAction with the object and tree. Each key is added once; Dictionary.Add would
            // throw on a repeated key.
            Dictionary <string, object> pv = new Dictionary<string, object>();

            // The tree has root "Daten" with "Aktivierungsdaten" and the path DatenbankReg,
            // Datenbank, Vertrag. Under Vertrag sit Kunde with Firmenname, and Produkt.
            NavigationProperties n = new NavigationProperties("Daten");
            n.Add("Aktivierungsdaten");

            // The node returned by this chain is used as the parent for the further Adds, so Kunde
            // and Produkt sit below Vertrag.
            var copy = n.Add("DatenbankReg").Add("Datenbank").Add("Vertrag");
            var company = copy.Add("Kunde").Add("Firmenname");
            copy.Add("Produkt");

            using (var context = ConnectionManager.NewDataContext())
            {
                // Both lookups use Single, which throws if the ID is not found. The registration
                // is loaded with its Datenbank.
                var aktiv = context.PriletraAktivierungsnummern.Where(x => x.ID == activationId).Single();
                var dbReg = context.PriletraAktivierungsnummernDbReg.Include(x => x.Datenbank).Where(x => x.ID == dbRegId).Single();

                // VertragsKunde is left out here. It is set below from the customer found through
                // the registration's database, not through the activation's own contract number.
                var handIn = new AktivierungLinkType()
                {
                    Aktivierungsnummer = aktiv.Aktivierungsnummer,
                    ID = aktiv.ID,
                    VertragsNr = aktiv.VertragsNr,
                    AktivierungsSec = aktiv.AktivierungsSec,
                    Aktivierungszeitraum = aktiv.Aktivierungszeitraum,
                    Bemerkungen = aktiv.Bemerkungen,
                    Sperre = aktiv.Sperre
                };

                var printObject = new PrintAktivierung()
                {
                    Aktivierungsdaten = handIn,
                    DatenbankReg = dbReg
                };

                // The lookup chain runs from the registration's DatenbankID to the contract
                // database row, then to the contract by number and version, then to the customer
                // by KundeID. Each step skips deleted rows and gives null once an earlier step is
                // null.
                var dbs = context.PriletraVerträgeDatenbanken.FirstOrDefault(x => x.ID == printObject.DatenbankReg.DatenbankID && x.TechDaten.Geloescht == false);
                var vertrag = dbs == null ? null : context.Verträge.FirstOrDefault(x => x.VertragsNr == dbs.VertragsNr && x.Version == dbs.VertragVersion && x.TechDaten.Geloescht == false);
                var kunde = vertrag == null ? null : context.Kontakte.FirstOrDefault(x => x.ID == vertrag.KundeID && x.TechDaten.Geloescht == false);

                // This is set before the checks and stays null when no customer was found.
                printObject.Aktivierungsdaten.VertragsKunde = kunde?.Anzeigename;
                // A missing contract or customer shows a message and returns without calling
                // PrintAction.
                if (vertrag == null)
                {
                    Msg.Show("Aktivierungen", "Kein Vertrag hinterlegt", "Für die ausgewählten Aktivierungsdaten ist kein Vertrag hinterlegt.<br/><br/>Hinterlegen Sie einen Vertrag zur Aktivierung und versuchen Sie es erneut.", Raldero.Components.Dialogs.MsgButtons.Ok, MsgIcons.Error);
                    return;
                }

                if (kunde == null)
                {
                    Msg.Show("Aktivierungen", "Kein Kunde hinterlegt", "Für die ausgewählten Aktivierungsdaten ist kein Kunde hinterlegt.<br/><br/>Hinterlegen Sie einen Kunden zur Aktivierung und versuchen Sie es erneut.", Raldero.Components.Dialogs.MsgButtons.Ok, MsgIcons.Error);
                    return;
                }

                // The customer's main address is read with AsNoTracking, since it is only read for
                // printing.
                var kundenAdresse = context.FirmenAdressen.AsNoTracking().FirstOrDefault(x => x.FirmaId == kunde.ID && x.IstHauptanschrift == true && x.TechDaten.Geloescht == false);

                var product = context.Produkte.FirstOrDefault(x => x.ID == vertrag.ProduktID && x.TechDaten.Geloescht == false);

                pv.Add("Kunde.Anschrift.Straße", kundenAdresse.Anschrift.Strasse);
                pv.Add("Kunde.Anschrift.PLZ", kundenAdresse.Anschrift.Plz);
                pv.Add("Kunde.Anschrift.Ort", kundenAdresse.Anschrift.Ort);
                pv.Add("Kunde.Anschrift.Zustellzusatz", kundenAdresse.Anschrift.Zustellzusatz);
                pv.Add("Kunde.Anschrift.Postfach", kundenAdresse.Anschrift.Postfach);
                pv.Add("Kunde.Firmenname.Name1", kunde.Firmenname.Name1);
                pv.Add("Kunde.Firmenname.Name2", kunde.Firmenname.Name2);

                // PrintAction runs inside the using block, so the context is still open while the
                // callback prints.
                PrintAction(printObject, n, pv);
            }
        }

        /// <summary>
        /// Holds what gets printed: the activation data plus the single chosen database
        /// registration.
        /// </summary>
        public class PrintAktivierung
        {
            public AktivierungLinkType Aktivierungsdaten { get; set; }
            public PriletraAktivierungsnummernDbReg DatenbankReg { get; set; }
        }

    }
}
