/*
 * Lists, adds, edits and soft-deletes the current client's document libraries (Dokumentkategorien
 * rows). A background worker loads them in growing pages and hands each row to the UI as it
 * arrives. Routed commands open one edit dialog, and the dialog's OK and close handlers either add
 * and save the entity or roll back its edits. SaveData writes pending changes under dbLock and
 * then refreshes the rights manager's library list. On a save error it lets the user retry,
 * continue or abort.
 */
using Microsoft.EntityFrameworkCore;

using seltania.controlsWPF;
using seltania.framework;

using Raldero.Components.Dialogs;
using Raldero.Types.Enums;

using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Identity;
using Priletra.life.Managers.Permissions;
using Priletra.life.Navigation;
using Priletra.life.Options;
using Priletra.life.Resources;
using Priletra.life.Security;
using Priletra.life.UserInterface;
using Priletra.life.UserInterface.ExtendedMVVM;
using Priletra.Navigator;

using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life
{
    /// <summary>
    /// Interaction logic for BibliothekenKonfigurationPage.xaml
    /// </summary>
    public partial class BibliothekenKonfigurationPage : BasePage
    {
        #region [ Static properties ]
        public static RoutedCommand AddCommand = new("Library_ADD", typeof(BibliothekenKonfigurationPage));
        public static RoutedCommand EditCommand = new("Library_EDIT", typeof(BibliothekenKonfigurationPage));
        public static RoutedCommand DelCommand = new("Library_DEL", typeof(BibliothekenKonfigurationPage));
        /// <summary>
        /// Unlike the three commands above, ShowCommand is created without a name or owner type.
        /// </summary>
        public static RoutedCommand ShowCommand = new();
        #endregion

        #region [ Fields ]
        /// <summary>
        /// Only Clear reads this flag; when it is true, Clear unsubscribes
        /// MainWindow.ConfigureLibraries from changed before the base cleanup.
        /// </summary>
        internal bool Regchanged=false;
        /// <summary>
        /// This is the instance declared as the "ViewModel" resource in XAML, so bindings and code
        /// share one object.
        /// </summary>
        private readonly BibliothekenKonfigurationPageViewModel ViewModel;
        #endregion

        #region [ Ctor ]
        public BibliothekenKonfigurationPage()
        {
            InitializeComponent();
            EditWindow.CloseButtonClicked += EditWindow_CloseButtonClicked;
            EditWindow.OkButtonClicked += EditWindow_OkButtonClicked;
            ViewModel = (BibliothekenKonfigurationPageViewModel)FindResource("ViewModel");
        }
        #endregion

        #region [ Methods & Functions ]

        protected override void Clear()
        {
            if (Regchanged)
            {
                // Runs the unsubscribe on the UI thread at ApplicationIdle priority, and Invoke
                // waits for it before base.Clear runs.
                Dispatcher.Invoke(() => changed -= ((MainWindow)Application.Current.MainWindow).ConfigureLibraries, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
            }
            base.Clear();
        }

        /// <summary>
        /// Both overloads report Beteiligter whatever arguments they get.
        /// </summary>
        public static new PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard) => PageRightZuständigkeitart.Beteiligter;
        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights) => PageRightZuständigkeitart.Beteiligter;

        protected override void ActivateActionMenu()
        {
            AddMenuItem(CloseAndSaveActionMenu, "Schließen", Icons.Close, false);
            AddMenuItem(AddCommand, "Neue Bibliothek", Icons.Add, true);
            AddMenuItem(EditCommand, "Bibliothek bearbeiten", Icons.Edit, false);
            AddMenuItem(DelCommand, "Bibliothek löschen", Icons.Delete, false);
            AddMenuItem(ShowCommand, "Dateitypen konfigurieren", Icons.Settings, false);
        }

        /// <summary>
        /// Returns null when nothing is selected; in modal use the edit command returns this value
        /// as the result.
        /// </summary>
        public override object GetReturnValue() => ViewModel?.SelectedItem;

        public event changedEventHandler changed;
        public delegate void changedEventHandler();

        private void AddCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {

            // The new entity is not added to db here; the OK handler adds it in Insert mode, and
            // cancelling just drops the selection.
            ViewModel.SelectedItem = new BibliothekKonfigViewModel(new Dokumentkategorien()
            {
                MandantenId = IdentityManager.ClientId,
                Bezeichnung = "Bibliothek",
                Beschreibung = "",
                RibbonAnzeige = true,
            });

            EditWindow.Show(EditDialogWindow.EditModes.Insert);
        }

        private void AddCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void EditCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // With a modal page and a command parameter, editing returns the selection as the
            // modal result instead of opening the dialog.
            if (IsModal && e.Parameter != null)
            {
                // Bisheriges Verhalten im Modalen überschreiben...
                ModalReturnValue = GetReturnValue();

                return;
            }

            EditWindow.Show(EditDialogWindow.EditModes.Update);
        }

        private void EditCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ViewModel?.SelectedItem != null;
        }

        private void DelCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (Msg.Show("Dokumentenbibliothek löschen", "Dokumentenbibliothek löschen", 
                "Möchten Sie die ausgewählte Dokumentenbibliothek wirklich löschen?", MsgButtons.OkCancel, MsgIcons.Question) == MsgResult.OkDefault)
            {
                // Deletion is soft: the row stays and its TechDaten deletion fields are set. The
                // load query filters on Geloescht == false, so the row is excluded on the next
                // load.
                TechDatenType tc = ViewModel.SelectedItem.TechDaten;
                tc.Geloescht = true;
                tc.GeloeschtDatum = DateTime.Now;
                tc.GeloeschtUser = MainModule.ActUser.Acronym;

                // The entry leaves the list only when SavePage returns true; otherwise it stays
                // listed while its deletion fields remain set.
                if (SavePage())
                {
                    ViewModel.Bibliotheken.Remove(ViewModel.SelectedItem);
                }
            }
        }

        private void DelCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ViewModel?.SelectedItem != null;
        }

        private void ShowCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
           ShowConfigPage();
        }

        private void ShowCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void ShowConfigPage()
        { 
            // Opens the selection-list presets page in a forced new tab and passes DateiTypenView
            // as its argument.
            NavigationProvider.NavigateToPage<PredefinedDataPage>("Voreinstellungen für Auswahllisten", PageManager.NewTabOption.Force, typeof(DateiTypenView));
        }

        private void EditWindow_CloseButtonClicked(object sender, EditDialogWindow e)
        {
            // A new entity was never added to db, so clearing the selection discards it. An
            // existing one has its edits rejected and is then refreshed so the view model shows
            // the restored values.
            if (EditWindow.EditMode == EditDialogWindow.EditModes.Insert)
            {
                ViewModel.SelectedItem = null;
            }
            else
            {
                db.RejectChanges(ViewModel.SelectedItem.DbEntry);
                ViewModel.SelectedItem.Refresh();
            }
        }

        private void EditWindow_OkButtonClicked(object sender, EditDialogWindow e)
        {
            if (EditWindow.EditMode==EditDialogWindow.EditModes.Insert)
            {
                // Adds the new entity to the context so the following save inserts it.
                db.Dokumentkategorien.Add(ViewModel.SelectedItem.DbEntry);
            }

            // A save is attempted only when the dialog has a DataContext. If SavePage fails, the
            // dialog stays open and the list is unchanged.
            if (EditWindow.DataContext != null)
            {
                if (SavePage())
                {
                    if (EditWindow.EditMode == EditDialogWindow.EditModes.Insert)
                    {
                        ViewModel.Bibliotheken.Add(ViewModel.SelectedItem);
                    }

                    EditWindow.Close();
                }
            }
        }

        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
        {
            RenewContext(worker);

            // The lock is held for the whole paging loop, not per query.
            using var _ = dbLock.EnterScope();

            // Daten von der Datenbank holen
            int PageSize = 50;
            int LenVonAbgeholt = 0;
            int Offset = 0;
            // Solange neue Dokumente geliefert werden wird diese Schleife fortgeführt.

            do
            {
                // The page size doubles before each query while it is below 1000. Starting from
                // 50, the queries take 100, 200, 400, 800 and then 1600 rows, which stays the size
                // from then on.
                if (PageSize < 1000)
                {
                    PageSize *= 2;
                }

                // Selects rows of the current client, or rows with no client when the user is a
                // global admin. The rows must be undeleted, shown in the ribbon and of
                // KategorieArt None. They are ordered by Reihenfolge so that Skip/Take walk
                // through them page by page.
                Dokumentkategorien[] dokkats = db.Dokumentkategorien.Where(k => (k.MandantenId == IdentityManager.ClientId || k.MandantenId == null && IdentityManager.User.IsGlobalAdmin) && k.TechDaten.Geloescht == false && k.RibbonAnzeige ==true && k.KategorieArt == (int)Raldero.Types.Enums.InterneBibliotheksarten.None).OrderBy(k=> k.Reihenfolge).Skip(Offset).Take(PageSize).ToArray();

                foreach (var dok in dokkats)
                {
                    // Cancellation only stops reporting the rest of this page; the outer loop
                    // still decides by the page's length.
                    if (worker.CancellationPending)
                    {
                        break;
                    }

                    // Each row goes through ReportProgress to LoadDataAsyncPartial, which adds it
                    // to the bound list on the UI side; the percentage is always 0.
                    worker.ReportProgress(0, dok); // LoadDataAsyncPartial abrufen
                }

                // A short page ends the loop. With 130 rows, the first query returns 100 and
                // Offset becomes 100; the next query asks for 200, gets 30, and the loop stops.
                LenVonAbgeholt = dokkats.Length;
                // Anzahl der zu überspringenden Datensätze anpassen
                Offset = Offset + LenVonAbgeholt;
            } while (LenVonAbgeholt == PageSize);

            // The rows were already delivered through progress reports, so no result is returned.
            return null;
        }

        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {
            if (Exception != null)
            {
                // Continue clears the busy state and returns true, and Retry returns false. Any
                // other choice returns true without clearing the busy state.
                switch (Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.ContinueAbortRetry, MsgIcons.Error, MsgResult.Continue, LastException: Exception))
                {
                    case MsgResult.Continue:
                        ViewModel.ClearBusy();
                        return true;
                    case MsgResult.Retry:
                        return false;
                    default:
                        return true;
                }
            }

            ViewModel.ClearBusy();

            return true;
        }

        protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
        {
            // The object is the Dokumentkategorien row sent by ReportProgress in LoadDataAsync.
            ViewModel.Bibliotheken.Add(new BibliothekKonfigViewModel((Dokumentkategorien)PartialLoadedData));
        }

        protected override bool LoadDataAsyncBegin(object Argument)
        {
            ViewModel.SetBusy("Bibliotheken werden abgerufen...");
            // Emptying the list before each load keeps a repeated load from duplicating entries.
            ViewModel.Bibliotheken.Clear();
            return true;
        }

        /// <summary>
        /// Printing is a no-op on this page.
        /// </summary>
        public override void Print(bool Preview, bool Design) { return; }

        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            // The loop runs again only when the error dialog's choice sends control back here.
            while (true)
            {
                try
                {
                    if (!Cancel)
                    {
                        using var _ = dbLock.EnterScope();
                        // Saving, the rights refresh and the ribbon rebuild happen only when the
                        // context reports pending changes.
                        if (db.HasChanges(true))
                        {
                            db.SaveChanges();
                            ((RightsGuard)PageFrame.Manager.RightManager).UpdateBibliotheken();
                            // Wenn das System geschlossen wird, da sind ggf. die Ribbons auch geändert worden
                            if (Closing) MainWindow.ReinitializeRibbon(false);
                        }
                    }
                    // Also returns true when Cancel is set or nothing changed.
                    return true;
                }
                catch (Exception ex)
                {
                    // Abort returns true and Continue returns false. Retry, and any result not
                    // listed, falls through to another save attempt.
                    switch (Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.ContinueAbortRetry, MsgIcons.Error, MsgResult.Continue, LastException: ex))
                    {
                        case MsgResult.Abort:
                            return true;
                        case MsgResult.Retry:
                            continue;  // Next Loop
                        case MsgResult.Continue:
                            return false;
                    }
                }
            }
        }
        #endregion
    }
}
