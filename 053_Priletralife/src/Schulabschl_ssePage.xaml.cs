/*
 * Lists the school-leaving qualifications of the current client and lets the user add, edit and
 * delete them. A background load reads rows from the context in growing batches and reports each
 * row separately, so LoadDataAsyncPartial appends it on the UI side to the collection bound
 * through the AbschlussVS view source. Add and edit both place an entity in the shared EditWindow.
 * Its OK handler adds new entities to the context and the list and then saves, and its close
 * handler rejects unsaved edits. Deleting only flags the row in its TechDaten and removes it from
 * the list, with no save triggered at that point.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using seltania.controlsWPF;
using Microsoft.EntityFrameworkCore;
using Raldero.Components.Dialogs;
using Raldero.Components.GridControl;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;
using Priletra.Navigator;

namespace Priletra.life
{
    /// <summary>
    /// Interaction logic for SchulabschlüssePage.xaml
    /// </summary>
    public partial class SchulabschlüssePage : BasePage
    {
        /// <summary>
        /// The grid's data. LoadDataAsyncBegin clears it, LoadDataAsyncPartial fills it row by row,
        /// and the OK and delete handlers add to it or remove from it directly.
        /// </summary>
        readonly ObservableCollection<Schulabschluesse> Schulabschluesse = new ();

        public SchulabschlüssePage()
        {
            InitializeComponent();

            // Subscribed once here. The one EditWindow serves both adding and editing, and its
            // EditMode tells the handlers which case applies.
            EditWindow.OkButtonClicked += EditWindowOkClicked;
            EditWindow.CloseButtonClicked += EditWindowCloseClicked;

            ((CollectionViewSource)FindResource("AbschlussVS")).Source = Schulabschluesse;
        }

        /// <summary>
        /// Both overloads return whole-academy scope whatever arguments they get.
        /// </summary>
        public static Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            return Raldero.Types.Enums.PageRightZuständigkeitart.ganzeAkademie;
        }


        public override Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return Raldero.Types.Enums.PageRightZuständigkeitart.ganzeAkademie;
        }


        #region Commandbindings

        public static RoutedCommand AddCommand = new RoutedCommand();

        private void AddCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void AddCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Höchste Position in den Schulabschlüssen ermitteln
            int? Höchste_Position = Listings.Schulabschlüsse.OrderBy(absch => absch.Reihenfolge).Select(absch => absch.Reihenfolge).LastOrDefault();
            // Edit-Window für die Neuanlage aufrufen.
            EditWindow.DataContext =
                new Schulabschluesse
                {
                    IstIntern = false,
                    MandantID = IdentityManager.ClientId,
                    Reihenfolge = Höchste_Position is not null ? (int)(Höchste_Position + 1) : 1
                };

            // Aufruf des Dialogs
            EditWindow.Show(EditDialogWindow.EditModes.Neuanlage);
        }

        public static RoutedCommand EditCommand = new RoutedCommand();

        private void EditCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = (Grid.SelectedItem != null);
        }


        private void EditCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // In modal use a double-click, passed as the parameter "DBLCLICK", selects the row as
            // the page's return value instead of opening the editor.
            if (IsModal && e.Parameter is not null && e.Parameter.ToString() == "DBLCLICK")
            {
                ModalReturnValue = GetReturnValue();
                return;
            }

            // Re-checks the selection because this handler is also reached by a double-click,
            // which does not go through CanExecute.
            if (!EditCommand.CanExecute(null, this)) return;
            // The grid's own entity instance is edited in place, so cancelling depends on
            // RejectChanges in the close handler.
            EditWindow.DataContext = Grid.SelectedItem;

            // Aufruf des Dialogs
            EditWindow.Show(EditDialogWindow.EditModes.Bearbeiten);
        }


        public static RoutedCommand DelCommand = new RoutedCommand();

        private void DelCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = (Grid.SelectedItem != null);
        }


        private void DelCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // CanExecute guarantees there is a selection. The default result below is Button2, so
            // dismissing the dialog cancels the delete.
            var Abschluss = (Schulabschluesse)Grid.SelectedItem;

            var error = Msg.Show("Schulabschluss löschen", "Wirklich löschen?", "Wollen Sie diesen Schulabschluss wirklich löschen?", new MsgCustomButtons
            {
                MsgButtons = MsgButtons.YesNo,
                Button1Content = "Löschen",
                Button2Content = "Abbrechen"
            }, MsgIcons.Warning, MsgResult.Button2);

            if (error == MsgResult.Button1)
            {
                // Soft delete: the row stays in the context with the deleted flag, the time and
                // the user's acronym set. The loader filters out flagged rows, so once saved the
                // row does not come back on reload.
                TechDatenType tech = Abschluss.TechDaten;
                tech.Geloescht = true;
                tech.GeloeschtDatum = DateTime.Now;
                tech.GeloeschtUser = MainModule.ActUser.Acronym;
                Schulabschluesse.Remove(Abschluss);
            }
        }


        #endregion

        #region Command-Handler

        /// <summary>
        /// Adapts the event signature to the parameterless handler.
        /// </summary>
        private void EditWindowOkClicked(object sender, EditDialogWindow e)
        {
            EditWindowOkClicked();
        }


        private void EditWindowOkClicked()
        {
            // DataContext is cleared after a successful save, so a further OK click with nothing
            // open does nothing.
            if (EditWindow.DataContext is not null)
                // Wenn das neu angelegt wurde, den Record zum Context hinzufügen und in die Liste einfügen.
            {
                // Only new entities are added to the context and the list. Edited ones are already
                // tracked because they came from the loaded grid rows.
                if (EditWindow.EditMode == EditDialogWindow.EditModes.Neuanlage)
                {
                    db.Schulabschluesse.Add((Schulabschluesse)EditWindow.DataContext);
                    Schulabschluesse.Add((Schulabschluesse)EditWindow.DataContext);
                }

                // Daten speichern
                if (SaveData(false))
                {
                    EditWindow.Close();
                    EditWindow.DataContext = null;
                }
            }
        }

        private void EditWindowCloseClicked(object sender, EditDialogWindow e)
        {
            EditWindowCloseClicked();
        }

        private void EditWindowCloseClicked()
        {
            // Discards the user's unsaved edits on the entity. In add mode there is nothing to
            // undo, since the new entity never reached the context.
            if (EditWindow.EditMode == EditDialogWindow.EditModes.Bearbeiten)
            {
                db.RejectChanges((Schulabschluesse)EditWindow.DataContext);
            }
        }

        #endregion

        #region BasePage-Overrides

        protected override void ActivateActionMenu()
        {
            AddMenuItem(AddCommand, "Schulabschluss hinzufügen", BasePageCore.Icons.New, true,
                BasePageCore.IconColors.Software_Hauptmenu,
                BasePageCore.IconColors.Akzent_3, false);

            AddMenuItem(EditCommand, "Schulabschluss bearbeiten", BasePageCore.Icons.Edit, false,
                BasePageCore.IconColors.Transparent,
                BasePageCore.IconColors.Akzent_3, false);

            AddMenuItem(DelCommand, "Schulabschluss löschen", BasePageCore.Icons.ClearGray, false,
                BasePageCore.IconColors.Akzent_1,
                BasePageCore.IconColors.Akzent_3, false);
        }


        protected override bool LoadDataAsyncBegin(object Argument)
        {
            // Clears the list before the worker starts, so a reload does not append duplicates.
            BusyIndicator.BusyContent = "Schulabschlüsse werden abgerufen...";
            BusyIndicator.IsBusy = true;
            Schulabschluesse.Clear();
            return true;
        }


        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
        {
            // The loader works on a renewed context.
            RenewContext(worker);

            // The batch size doubles before each query while it is under 1000: 100, 200, 400, 800,
            // then 1600 for every later batch. The loop ends at the first batch that comes back
            // short. For example, with 250 rows it reads 100 rows, then 150 of a possible 200,
            // then stops.
            int maxTaking = 50;
            int loaded = 0;
            int skip = 0;
            do
            {
                if (maxTaking < 1000)
                {
                    maxTaking = maxTaking * 2;
                }

                Schulabschluesse[] schulabschluesse;
                // The shared context is queried only inside the lock.
                using (dbLock.EnterScope())
                {
                    // Checked before each query. This break leaves the whole do-while loop.
                    if (worker.CancellationPending)
                        break;
                    // Keeps undeleted rows of the current client; the trailing "== true" compares
                    // the equality result and changes nothing. Ordering by Reihenfolge keeps
                    // Skip/Take paging consistent from batch to batch.
                    schulabschluesse = db.Schulabschluesse.Where(l => l.TechDaten.Geloescht == false
                                && l.MandantID == IdentityManager.ClientId == true)
                        .OrderBy(l => l.Reihenfolge)
                        .Skip(skip)
                        .Take(maxTaking).ToArray();
                }

                // Datensätze einzeln obergeben, um Ansicht direkt zu aktualisieren (sonst wäre Umstellung auf INotifyOberservableCollection nötig)
                foreach (var b in schulabschluesse)
                {
                    // This break leaves only the foreach, so loaded still equals the batch count.
                    // The next pass then stops at the check before its query.
                    if (worker.CancellationPending)
                        break;
                    // Each row is reported on its own so the grid fills while loading continues.
                    // The percentage is always 0.
                    worker.ReportProgress(0, b);
                }

                loaded = schulabschluesse.Count();
                skip += loaded;

            }
            while (loaded == maxTaking);

            // Nothing is returned because every row has already gone out through progress reports.
            return null;
        }


        protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData,
            int PercentageLoaded)
        {
            // Receives one entity per ReportProgress call, in the order of Reihenfolge.
            Schulabschluesse.Add((Schulabschluesse)PartialLoadedData);
        }



        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception,
            bool Canceled)
        {
            // Einen Fehler beim Laden der Daten abfangen
            if (Exception != null)
            {
                // Nachricht an den Benutzer
                MsgResult R = Msg.Show(Priletra.life.Resources.Strings.TopError,
                    Priletra.life.Resources.Strings.TopFehlerLaden, Priletra.life.Resources.Strings.TextFehlerLaden,
                    MsgButtons.RetryCancel,
                    MsgIcons.Error, MsgResult.Cancel, Exception);
                // Cancel hides the busy indicator. Retry is the only answer that returns false.
                if (R == MsgResult.Cancel)
                    BusyIndicator.IsBusy = false;
                if (R == MsgResult.Retry)
                    return false;
                return true;
            }

            // After a cancelled load the busy indicator is left as it is.
            if (!Canceled)
            {
                BusyIndicator.IsBusy = false;
            }

            return true;
        }


        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            // Repeats the save attempt until it succeeds or the user picks Ignore or Cancel. Retry
            // goes round the loop again.
            do
            {
                BusyIndicator.BusyContent = Priletra.life.Resources.Strings.BusySaveData;
                BusyIndicator.IsBusy = true;

                try
                {
                    // Speichern
                    if (!Cancel)
                    {
                        // If there are pending changes, the cached Listings list is cleared first,
                        // so the next read, such as the position lookup when adding, sees fresh
                        // data.
                        if (db.HasChanges(true))
                        {
                            Listings.ClearCache(CachedListToClear.Schulabschlüsse);
                        }
                        // With Cancel set, nothing is saved but the method still reports success.
                        db.SaveChanges();
                    }

                    // Speichervorgang mit Erfolg beenden
                    BusyIndicator.IsBusy = false;
                    return true;
                }
                catch (Exception e)
                {
                    BusyIndicator.IsBusy = false;
                    MsgResult R = Msg.Show(Priletra.life.Resources.Strings.SaveErrorMessageDialogTilte,
                        Priletra.life.Resources.Strings.SaveErrorMessageTitle,
                        Priletra.life.Resources.Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.IgnoreCancelRetry,
                        MsgIcons.Error, MsgResult.Cancel, e);


                    // Fehler ignoriert: Rückmeldung true dazu das die Datenseite auf die Startansicht geschaltet wird.
                    if (R == MsgResult.Ignore)
                    {
                        // Ignore reports success even though the changes were not written.
                        return true;
                    }

                    // Speichervorgang mit Fehler beendet.
                    if (R == MsgResult.Cancel)
                        return false;

                    // Erneuter Speichervorgang
                }
            }
            while (true);
        }

        #endregion

        #region Hilfsmethoden

        public override object GetReturnValue()
        {
            // Returns the selected row's ID as a boxed int, or null when nothing is selected.
            // Modal callers receive this through ModalReturnValue.
            if (Grid.SelectedItem != null)
            {
                int schulabschlussid = ((Schulabschluesse)Grid.SelectedItem).ID;
                return schulabschlussid;
            }
            return null;
        }
        #endregion
    }
}
