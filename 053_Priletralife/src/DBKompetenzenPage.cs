/*
 * Lists the competence records of the current client, together with records that have no
 * MandantID, and lets the user add, edit and soft-delete the client-owned ones. LoadDataAsync
 * pages the rows on a BackgroundWorker and hands each row to LoadDataAsyncPartial, which appends
 * it to the view model. The Add, Edit and Delete commands all act on ViewModel.SelectedItem, which
 * is also the object the EditWindow dialog edits. A new entity joins the context and the list only
 * when OK is clicked, and every write goes through SaveData.
 */
using seltania.controlsWPF;
using Raldero.Components.Dialogs;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;
using Priletra.life.Resources;
using Priletra.Navigator;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Strings = Priletra.life.Resources.Strings;
using MB = Raldero.Components.Dialogs.MsgButtons;

namespace Priletra.life
{
    public partial class DBKompetenzenPage : BasePage
    {
        /// <summary>
        /// Taken from the page resource "ViewModel", so the XAML bindings and this code share one
        /// instance.
        /// </summary>
        readonly DBKompetenzenPageViewModel ViewModel;
        /// <summary>
        /// Chooses whether GetReturnValue hands back the selected entity or only its ID.
        /// </summary>
        public bool returnObject;

        public DBKompetenzenPage(bool returnobj)
        {
            InitializeComponent();

            // These handlers use the (sender, EditDialogWindow) overloads, which forward to the
            // parameterless versions.
            EditWindow.OkButtonClicked += EditWindowOkClicked;
            EditWindow.CloseButtonClicked += EditWindowCloseClicked;

            returnObject = returnobj;

            // This lookup must follow InitializeComponent, because that call loads the resources
            // it searches.
            ViewModel = (DBKompetenzenPageViewModel)FindResource("ViewModel");
        }

        #region Static Portion

        public static RoutedCommand AddCommand = new RoutedCommand();
        public static RoutedCommand EditCommand = new RoutedCommand();
        public static RoutedCommand DelCommand = new RoutedCommand();

        /// <summary>
        /// Hides the base static member and returns Personal whatever the arguments are, like the
        /// instance override below.
        /// </summary>
        public static new PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            return PageRightZuständigkeitart.Personal;
        }

        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return PageRightZuständigkeitart.Personal;
        }

        public static string GetTitle(params object[] Params)
        {
            return "Kompetenzen/Qualifizierungssequenzen";
        }

        #endregion

        #region UI Command Methods

        private void AddCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void AddCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Takes the highest Reihenfolge in the loaded list so the new entry goes last; for
            // orders 1, 3 and 7 the new one gets 8. On an empty list LastOrDefault gives the
            // type's default.
            var maxreihenfolge = ViewModel.Kompetenzen.OrderBy(k => k.Reihenfolge).Select(k => k.Reihenfolge).LastOrDefault();

            // The entity is only held in the view model here; EditWindowOkClicked adds it to db
            // and the list.
            ViewModel.SelectedItem = new Kompetenzen()
            {
                MandantID = IdentityManager.ClientId,
                Reihenfolge = maxreihenfolge + 1,
                EnumID = null,
            };
            EditWindow.Show(EditDialogWindow.EditModes.New);
        }

        private void EditCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // A double-click in a modal page only picks a row, so rows without MandantID qualify;
            // editing needs a client-owned row.
            if (this.IsModal && e.Parameter != null && e.Parameter.ToString() == "DBLCLICK")
            {
                e.CanExecute = ViewModel?.SelectedItem != null;
            }
            else
            {
                e.CanExecute = ViewModel?.SelectedItem != null && ViewModel.SelectedItem.MandantID.HasValue;
            }
        }

        private void EditCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (this.IsModal && e.Parameter != null && e.Parameter.ToString() == "DBLCLICK")
            {
                // Hands the selection (entity or ID, per returnObject) back to the caller of the
                // modal page.
                ModalReturnValue = GetReturnValue();
            }
            else
            {
                if (ViewModel.SelectedItem.MandantID.HasValue == false)
                {
                    Msg.Show("Nicht möglich", "Ändern nicht möglich", "Diese Basiskompetenz wird softwareintern verwendet und kann deshalb nicht geändert werden.");
                    return;
                }

                EditWindow.Show(EditDialogWindow.EditModes.Edit);
            }
        }

        private void DelCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ViewModel?.SelectedItem != null && ViewModel.SelectedItem.MandantID.HasValue;
        }

        private void DelCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var kompetenz = ViewModel.SelectedItem;

            if (kompetenz.MandantID.HasValue == false)
            {
                Msg.Show("Nicht möglich", "Löschen nicht möglich", "Diese Basiskompetenz wird softwareintern verwendet und kann deshalb nicht gelöscht werden.");
                return;
            }

            // No is the default button, so the delete needs an explicit Yes.
            if (Msg.Show("Löschen bestätigen", "Wirklich löschen?", $"Soll die Kompetenz \"{kompetenz.Bezeichnung}\" wirklich gelöscht werden?", MB.YesNo, MsgIcons.Question, MsgResult.No) == MsgResult.Yes)
            {
                // The row is not removed from the database: these flags are set and saved instead,
                // and the load query skips rows whose Geloescht is true.
                TechDatenType technischeDaten = kompetenz.TechDaten;
                technischeDaten.Geloescht = true;
                technischeDaten.GeloeschtDatum = DateTime.Now;
                technischeDaten.GeloeschtUser = MainModule.ActUser.Acronym;

                // SaveData also returns true when the user picks Ignore after an error, so the row
                // leaves the list then too.
                if (SaveData(false))
                {
                    ViewModel.Kompetenzen.Remove(kompetenz);
                }
            }
        }

        private void EditWindowOkClicked()
        {
            // On a failed save the dialog stays open with the new entity still in db and the list;
            // the Close handler takes it out again.
            if (EditWindow.EditMode == EditDialogWindow.EditModes.New)
            {
                db.Kompetenzen.Add(ViewModel.SelectedItem);
                ViewModel.Kompetenzen.Add(ViewModel.SelectedItem);
            }

            if (SaveData(false))
            {
                EditWindow.Close();
            }
        }

        private void EditWindowCloseClicked()
        {
            if (EditWindow.EditMode == EditDialogWindow.EditModes.Edit)
            {
                // Cancelling an edit reverts the tracked entity, so the unsaved values do not stay
                // in the shared context. A new entry that was added on OK is taken out of the
                // context and the list again, then deselected.
                db.RejectChanges(ViewModel.SelectedItem);
            }
            else
            {
                var neu = ViewModel.SelectedItem;
                // Contains is false when the dialog is closed before OK was ever clicked, so only
                // the selection is cleared.
                if (neu != null && ViewModel.Kompetenzen.Contains(neu))
                {
                    db.Kompetenzen.Remove(neu);
                    ViewModel.Kompetenzen.Remove(neu);
                }
                ViewModel.SelectedItem = null;
            }
        }

        private void EditWindowOkClicked(object sender, EditDialogWindow e)
        {
            EditWindowOkClicked();
        }

        private void EditWindowCloseClicked(object sender, EditDialogWindow e)
        {
            EditWindowCloseClicked();
        }

        #endregion

        #region Override Methods

        /// <summary>
        /// Returns null with no selection; otherwise the entity or its ID, depending on
        /// returnObject.
        /// </summary>
        public override object GetReturnValue()
        {
            if (ViewModel.SelectedItem == null)
            {
                return null;
            }

            if (this.returnObject)
            {
                return ViewModel.SelectedItem;
            }
            else
            {
                return ViewModel.SelectedItem.ID;
            }
        }

        protected override void ActivateActionMenu()
        {
            AddMenuItem(AddCommand, "Kompetenz hinzufügen", Icons.Add, true, IconColors.DeprecatedGreenClassic, IconColors.White);
            AddMenuItem(EditCommand, "Kompetenz bearbeiten", Icons.EditEntry, false, IconColors.DeprecatedBlueClassic, IconColors.White);
            AddMenuItem(DelCommand, "Kompetenz löschen", Icons.DeleteEntry, false, IconColors.DeprecatedRedClassic, IconColors.White);
        }

        /// <summary>
        /// Reads the rows in pages whose size doubles on each pass, 100, 200, 400, 800 and then
        /// 1600, which stays fixed because it is no longer below 1000. Paging stops at the first
        /// page that returns fewer rows than asked for: with 250 rows, the first page gets 100 and
        /// the second gets 150 of 200, so the loop ends. Each row goes to the UI through
        /// ReportProgress, and the method itself returns null.
        /// </summary>
        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
        {
            RenewContext(worker);
            int chunk = 50, maxLevel = 0, offset = 0;

            do
            {
                if (chunk < 1000)
                {
                    chunk *= 2;
                }

                if (worker.CancellationPending) break;

                IEnumerable<Kompetenzen> kompetenzen;
                // Ordering by Reihenfolge keeps the Skip/Take pages in a stable order, and the
                // lock keeps the shared context from being queried by two threads at once.
                lock (dbLock)
                    kompetenzen = db.Kompetenzen.Where(l =>
                        (l.MandantID == null || l.MandantID == IdentityManager.ClientId) &&
                        l.TechDaten.Geloescht == false
                        ).OrderBy(k => k.Reihenfolge).Skip(offset).Take(chunk).ToArray();

                foreach (Kompetenzen kompetenz in kompetenzen)
                {
                    if (worker.CancellationPending) break;
                    // BackgroundWorker raises ProgressChanged on the thread that started it, so
                    // LoadDataAsyncPartial can change the bound collection.
                    worker.ReportProgress(0, kompetenz);
                }

                maxLevel = kompetenzen.Count();
                offset += maxLevel;

            } while (maxLevel == chunk);
            return null;
        }

        protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
        {
            ViewModel.Kompetenzen.Add((Kompetenzen)PartialLoadedData);
        }

        protected override bool LoadDataAsyncBegin(object Argument)
        {
            ViewModel.SetBusy("Basiskompetenzen und Qualifizierungssequenzen werden abgerufen...");
            // The list is cleared before each load, so a reload does not add the rows twice.
            ViewModel.Kompetenzen.Clear();

            return true;
        }

        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {

            // On an error, Retry returns false and Cancel clears the busy state and returns true.
            if (Exception != null)
            {
                switch (Msg.Show(
                    Strings.TopError,
                    Strings.TopFehlerLaden,
                    Strings.TextFehlerLaden,
                    MB.RetryCancel, MsgIcons.Error, MsgResult.Cancel, Exception))
                {
                    case MsgResult.Cancel:
                        ViewModel.ClearBusy();
                        break;
                    case MsgResult.Retry:
                        return false;
                }
            }
            else
            {
                // After a cancellation without an error, the busy message is left in place.
                if (!Canceled)
                    ViewModel.ClearBusy();
            }

            return true;
        }

        /// <summary>
        /// Repeats the save until it succeeds or the user leaves the error dialog. Ignore returns
        /// true without saving, Cancel returns false, and any other answer (Retry) tries again.
        /// With Cancel set, SaveChanges is skipped and the method returns true.
        /// </summary>
        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            while (true)
            {
                ViewModel.SetBusy("Daten werden gespeichert...");
                try
                {
                    if (!Cancel)
                        db.SaveChanges();

                    ViewModel.ClearBusy();
                    return true;
                }
                catch (Exception e)
                {
                    ViewModel.ClearBusy();
                    switch (Msg.Show(
                        Strings.SaveErrorMessageDialogTilte,
                        Strings.SaveErrorMessageTitle,
                        Strings.SaveErrorMessageIgnoreCancelRetry,
                        MB.IgnoreCancelRetry, MsgIcons.Error, MsgResult.Cancel, e
                        ))
                    {
                        case MsgResult.Ignore: return true;
                        case MsgResult.Cancel: return false;
                        default: continue;
                    }
                }
            }
        }
        #endregion

    }
}
