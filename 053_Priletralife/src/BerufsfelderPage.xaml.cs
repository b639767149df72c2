using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using seltania.controlsWPF;
using Raldero.Components.Dialogs;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using Priletra.life.Identity;
using Priletra.life.Resources;
using Raldero.Types.Enums;
using Priletra.life.UserManagement;
using Raldero.Components.UI;
namespace Priletra.life
{
    // ===========================================
    // Interaction logic for BerufsfelderPage.xaml
    // ===========================================
    public partial class BerufsfelderPage : BasePage
    {

        //-> Public Fields

        #region public Fields

        public static RoutedCommand AddCommand = new RoutedCommand();

        public static RoutedCommand EditCommand = new RoutedCommand();

        public static RoutedCommand DelCommand = new RoutedCommand();

        #endregion

        //-> Private Fields

        #region private Fields

        private readonly BerufsfelderPageViewModel ViewModel;

        #endregion

        //-> Constructor

        #region public  void BerufsfelderPage()

        public BerufsfelderPage() : base()
        {
            this.InitializeComponent();

            // Window Events
            //
            EditWindow.OkButtonClicked += EditWindowOkClicked;
            // Both dialog buttons are routed to the parameterless handlers below.
            EditWindow.CloseButtonClicked += EditWindowCloseClicked;

            // Get view model
            //
            ViewModel = (BerufsfelderPageViewModel)FindResource("ViewModel");
        }
        #endregion

        //-> Public Methods

        #region public static Zuständigkeitart get_Zuständigkeitart(String Pagename, bool RightsGuard)

        /// <summary>
        /// Eine statische Methode, welche die Zuständigkeitsklasse liefert (OA, LA). Falls die Rechteüberwachung an ist,
        /// muss man sich überall da, wo die Zuständigkeitsklasse gebraucht wird in die Rechteüberwachung eintragen. Falls
        /// die Rechteüberwachung aus ist, hat der Kunde garkeine OADaten.
        /// Diese Methode ist der (einzige) Abruf auf die Zuständigkeitsart einer Page. Dabei werden die statischen CanTrack-
        /// Methoden aufgerufen und das Seitenspezifische in der speziellen Methode ausgeführt. Es ist extrem wichtig,
        /// dass die are als staitsche Methode vorhanden ist und für den Compiler hier sichtbar ist.
        /// </summary>
        /// <returns></returns>
        public static Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(String Pagename, bool RightsGuard)
        {
            return (Raldero.Types.Enums.PageRightZuständigkeitart.Länder);
        }

        //-> Public Virtual Methods

        #region public override string get_PageCaption()

        /// <summary>
        /// Liefert den Namen der Page(nicht des Tabitems)
        /// </summary>
        /// <returns></returns>
        public String get_PageCaption()
        {
            return (Navigation.NavigationProvider.GetPageName<BerufsfelderPage>());
        }
        #endregion

        #region public override Zuständigkeitart get_Zuständigkeitart()

        /// <summary>
        /// Eine virtuelle Methode zur Abfrage der Zuständigkeitsart.
        /// </summary>
        /// <returns></returns>
        public override Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return (Raldero.Types.Enums.PageRightZuständigkeitart.Länder);
        }
        #endregion
        #endregion

        //-> Private Methods

        #region private void AddCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)

        private void AddCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
           e.CanExecute = true;
        }
        #endregion

        #region private void AddCommandExecuted(object sender, ExecutedRoutedEventArgs e)

        private void AddCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // A new entry is bound to the current client before the dialog opens; it is not added
            // to the context until OK is pressed.
            ViewModel.SelectedItem = new Berufsfelder() { MandantID = IdentityManager.ClientId };

            EditWindow.Show(EditDialogWindow.EditModes.Insert);
        }
        #endregion

        #region private void EditCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)

        private void EditCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Editing needs a selected entry.
            e.CanExecute = (ViewModel.SelectedItem != null ? true : false);
        }
        #endregion

        #region private void EditCommandExecuted(object sender, ExecutedRoutedEventArgs e)

        private void EditCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // In modal use a double click returns the selected ID to the caller instead of opening
            // the dialog.
            if (IsModal && e.Parameter is String && (string)e.Parameter == "DblClick")
            {
                ModalReturnValue = GetReturnValue();
                return;
            }

            EditWindow.Show(EditDialogWindow.EditModes.Update);
        }
        #endregion

        #region private void DelCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)

        private void DelCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The null check on ViewModel covers CanExecute queries that arrive while the view
            // model is still being set up.
            e.CanExecute = (ViewModel?.SelectedItem != null) ? true : false;
        }
        #endregion

        #region private void DelCommandExecuted(object sender, ExecutedRoutedEventArgs e)

        private void DelCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Berufsfelder berufsfeld = ViewModel.SelectedItem;

            MsgResult Result = Msg.Show("Berufsfeld löschen", "Berufsfeld löschen", "Wollen Sie dieses Berufsfeld wirklich löschen?",
                                        new MsgCustomButtons { MsgButtons = MsgButtons.Button1 | MsgButtons.Button2, Button1Content = "Löschen", Button2Content = "Abbrechen" },
                                        MsgIcons.Question, MsgResult.Button2);

            if (Result == MsgResult.Button1)
            {
                // Deletion is a soft delete: the entry stays in the database, marked deleted with
                // time and user, and the load query then skips it.
                var TECH = berufsfeld.TechDaten;
                var altGeloeschtDatum = TECH.GeloeschtDatum;
                var altGeloeschtUser = TECH.GeloeschtUser;

                TECH.Geloescht = true;
                TECH.GeloeschtDatum = DateTime.Now;
                TECH.GeloeschtUser = MainModule.ActUser.Acronym;

                // The row leaves the list only when the save reports success; on Cancel it stays
                // visible and the deleted marks are taken back.
                if (SaveData(false))
                {
                    ViewModel.Berufsfelder.Remove(berufsfeld);

                    // Selection and current item are cleared so the edit and delete commands
                    // cannot act on the removed entry.
                    Grid.SelectedItems.Clear();
                    Grid.CurrentItem = null;
                }
                else
                {
                    TECH.Geloescht = false;
                    TECH.GeloeschtDatum = altGeloeschtDatum;
                    TECH.GeloeschtUser = altGeloeschtUser;
                }
            }
        }
        #endregion

        #region private void EditWindowOkClicked()

        private void EditWindowOkClicked()
        {
            // Only an inserted entry needs adding to the context; an edited one is already
            // tracked.
            if (EditWindow.EditMode == EditDialogWindow.EditModes.Insert)
                db.Berufsfelder.Add(ViewModel.SelectedItem);

            if (SaveData(false))
            {
                // The new entry joins the visible list only after a successful save, so a
                // cancelled save leaves the list untouched.
                if (EditWindow.EditMode == EditDialogWindow.EditModes.Insert)
                    ViewModel.Berufsfelder.Add(ViewModel.SelectedItem);

                // The dialog stays open when the save fails, so the user can correct the input or
                // close it.
                EditWindow.Close();
            }
            else if (EditWindow.EditMode == EditDialogWindow.EditModes.Insert)
                db.Berufsfelder.Remove(ViewModel.SelectedItem);
        }
        #endregion

        #region private void EditWindowCloseClicked()

        private void EditWindowCloseClicked()
        {
            // Closing an edit throws away unsaved changes on the tracked entity; closing an insert
            // just drops the new object, which was never added to the context.
            if (EditWindow.EditMode == EditDialogWindow.EditModes.Update)
                db.RejectChanges(ViewModel.SelectedItem);
            else ViewModel.SelectedItem = null;
        }
        #endregion

        #region public override void NavigatedTo(Object[] Params)

        /// <summary>
        /// Manchmal reicht die Navigation nicht mehr aus, wenn die Page einen Constructor mit Parametern
        /// hat kann sie nicht mehr im Navigator verankert werden beim Start des Programmes. Diese virtuelle
        /// Methode wird aufgerufen, wenn man auf die Page zurückspringt. Die Implementation in der BasePage ist
        /// dann identisch mit dem Con nstructor, wie er beim ersten Aufruf wäre.
        /// </summary>
        /// <param name="Params"></param>
        public override void NavigatedTo(Object[] Params)
        {
            // Nothing to do in here

            return;
        }
        #endregion

        #region public static String getTitle()

        /// <summary>
        /// Das ist die anzuzeigende Seitenüberschrift
        /// </summary>
        /// <returns></returns>
        public static String getTitle()
        {
            return (String.Empty);
        }
        #endregion

        #region public static String getTitle(params object[] Params)

        /// <summary>
        /// Hier kommen die Parameter der Page nach der Initialisierung rein, 
        /// falls die Page als Modulaer gekennzeichnet ist. Die Page Refernz
        /// auf dem Aufrufstack wurd dann bereits auf den neuen verfügbaren Wert
        /// gesetzt
        /// </summary>
        /// <param name="Params"></param>
        /// <returns></returns>
        public static String getTitle(params object[] Params)
        {
            return (String.Empty);
        }
        #endregion

        #region protected override void ActivateActionMenu()

        protected override void ActivateActionMenu()
        {
            AddMenuItem(this.CloseAndSaveActionMenu, "Schließen", Icons.Close);
            // Adding is always possible, so this command is enabled from the start.
            AddMenuItem(AddCommand, "Berufsfeld hinzufügen", Icons.Add);
            AddMenuItem(EditCommand, "Berufsfeld bearbeiten", Icons.Edit, Foreground: IconColors.DNAIconColor);
            AddMenuItem(DelCommand, "Berufsfeld löschen", Icons.Delete, Foreground: IconColors.LigthBlue);
        }
        #endregion

        #region protected override Boolean LoadDataAsyncBegin(Object Argument)

        protected override bool LoadDataAsyncBegin(Object Argument)
        {
            // Beginn des eigentlichen Seitenladens

            ViewModel.SetBusy("Berufsfelder werden abgerufen...");
            // The list is emptied before reloading, because the partial load only ever adds
            // entries.
            ViewModel.Berufsfelder.Clear();

            return (true);
        }
        #endregion

        #region protected override Object LoadDataAsync(BackgroundWorker worker, object Argument, ref Boolean Close)

        /// <summary>
        /// Laden der Daten aus der Datenbank bzw. an anderer Datenquelle. Diese Methode wird im Background
        /// Thread gesetzt, weswegen ein besonderes Augenmerk auf den Thread-Zugriff zu achten ist.
        /// </summary>
        /// <param name="worker"></param>
        /// <param name="Argument"></param>
        /// <param name="Close"></param>
        /// <returns></returns>
        protected override Object LoadDataAsync(BackgroundWorker worker, Object Argument, ref bool Close)
        {
            // Runs on the background worker thread; every database query below is taken under
            // dbLock, and each loaded entity reaches the UI only through ReportProgress.
            RenewContext(worker);

            int pagesize = 50;
            int count = 0;
            int skip = 0;

            do
            {
                // Batch size doubles before every query, so the first batch holds 100 rows, then
                // 200, 400, 800, 1600 and 1600 from then on; the cap only stops further doubling
                // once 1000 is reached.
                if (pagesize < 1000) pagesize = pagesize * 2;

                IEnumerable<Berufsfelder> berufsfelder;

                lock (dbLock)
                {
                    if (worker.CancellationPending) break;

                    // Ordering by ID keeps Skip/Take stable between batches; only entries of the
                    // current client that are not marked deleted are read.
                    berufsfelder = db.Berufsfelder.Where(l => l.MandantID == IdentityManager.ClientId && l.TechDaten.Geloescht == false)
                                                   .OrderBy(l => l.ID).Skip(skip).Take(pagesize).ToArray();
                }

                foreach (var berufsfeld in berufsfelder)
                {
                    // Cancelling in the middle of a batch returns at once; rows already reported
                    // stay in the list.
                    if (worker.CancellationPending) return (null);

                    worker.ReportProgress(0, berufsfeld);
                }

                // A batch shorter than the requested size means the end of the data, so the loop
                // ends; an empty first batch ends it straight away.
                count = berufsfelder.Count();

                // skip advances by the rows actually read, so the next batch starts right after
                // the last reported entry.
                skip += count;
            }
            while (count == pagesize);

            // Und nun zurück in die Setzmethode

            return (null);
        }
        #endregion

        #region protected override void LoadDataAsyncPartial(BackgroundWorker worker, Object PartialLoadedData, int PercentageLoaded)

        /// <summary>
        /// Die Methode wird bei einem Call ReportProgress vom Background Thread in den Main Thread gerufen und reicht die
        /// Daten für einen Partiellen Ladevorgang durch. Es werden dann an der entsprechenden Stelle die Infos weitergegeben
        /// oder die Daten gespeichert. Normalerweise ist das der Trigger, der aus Daten eine Listenansicht generiert aus der
        /// die Anzeigeelemente vespeist werden.
        /// </summary>
        /// <param name="worker"></param>
        /// <param name="PartialLoadedData"></param>
        /// <param name="PercentageLoaded"></param>
        protected override void LoadDataAsyncPartial(BackgroundWorker worker, Object PartialLoadedData, int PercentageLoaded)
        {
            // Im Main Thread und im Fortschittsevent des Workers

            ViewModel.Berufsfelder.Add((Berufsfelder)PartialLoadedData);
        }
        #endregion

        #region protected override Boolean LoadDataAsyncComplete(BackgroundWorker worker, Object Argument, Object LoadedData, Exception Exception, Boolean Canceled)

        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, Object Argument, Object LoadedData, Exception Exception, Boolean Canceled)
        {
            if (Exception != null)
            {
                // Every answer other than Retry clears the busy state and returns true.
                switch (Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.IgnoreCancelRetry, 
                                 MsgIcons.Error, MsgResult.Cancel, Exception))
                {
                    case MsgResult.Cancel:
                    default:

                        ViewModel.ClearBusy();
                        break;

                    case MsgResult.Retry:

                        // Returning false asks the base page to run the load again, so the busy
                        // state is left as it is.
                        return (false);
                }
            }
            else
            {
                // Both branches clear the busy state; a cancelled load keeps whatever rows were
                // already added.
                if (Canceled)
                {
                    ViewModel.ClearBusy();
                }
                else
                {
                    ViewModel.ClearBusy();
                }
            }

            return (true);
        }
        #endregion

        #region protected override bool SaveData(bool Cancel, bool Closing = false)

        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            // The save is retried until it succeeds or the user picks Ignore or Cancel in the
            // error dialog.
            while (true)
            {
                ViewModel.SetBusy(Strings.BusySaveData);

                try
                {
                    // Alle Entity-Änderungen in anderen Views etc. passieren hier
                    //
                    if (Cancel == false)
                    {
                        // SaveChanges writes every pending change in the shared context, including
                        // edits made in other views, not just this page's entry.
                        db.SaveChanges();

                        // The cached Berufsfelder list is cleared only after a successful save, so
                        // other lists pick up the change on their next read.
                        Listings.ClearCache(CachedListToClear.Berufsfelder);
                    }

                    ViewModel.ClearBusy();

                    return (true);
                }
                catch (Exception e)
                {
                    ViewModel.ClearBusy();

                    switch (Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry,
                                     MsgButtons.IgnoreCancelRetry, MsgIcons.Error, MsgResult.Cancel, e))
                    {
                        case MsgResult.Ignore:

                            // Ignore reports success even though nothing was written, so callers
                            // go on to update the list and close the dialog.
                            return (true);

                        case MsgResult.Cancel:

                            return (false);

                        // Retry and any unexpected result loop back and save again.
                        case MsgResult.Retry:
                        default:

                            break;
                    }
                }
            }
        }
        #endregion

        #region public override object GetReturnValue()

        public override Object GetReturnValue()
        {
            // Returns null when nothing is selected.
            return ViewModel.SelectedItem?.ID;
        }
        #endregion

        #region Events

        private void EditWindowOkClicked(object sender, EditDialogWindow e)
        {
            EditWindowOkClicked();
        }

        private void EditWindowCloseClicked(object sender, EditDialogWindow e)
        {
            EditWindowCloseClicked();
        }
        #endregion
    }

    // -----------------------
    // BerufsfelderPageViewModel
    // -----------------------
    public class BerufsfelderPageViewModel : ViewModelBase
    {
        //-> Public Properties

        #region public ObservableCollection<Priletra.life.data.EntityClasses.Berufsfelder) Berufsfelder { get; private set; }

        public ObservableCollection<Priletra.life.data.EntityClasses.Berufsfelder> Berufsfelder { get; private set; } = new ObservableCollection<Priletra.life.data.EntityClasses.Berufsfelder>();

        #endregion

        #region public Priletra.life.data.EntityClasses.Berufsfelder SelectedItem  {get; set;}

        private Priletra.life.data.EntityClasses.Berufsfelder _SelectedItem;
        public Priletra.life.data.EntityClasses.Berufsfelder SelectedItem
        {
            get
            {
                return (_SelectedItem);
            }
            set
            {
                _SelectedItem = value;

                // Raises the change notification so the grid selection and command states are
                // updated.
                Changed();
            }
        }
        #endregion

        #region Protected Properties

        /// <summary>
        /// Change tracking is switched off in the view model; saves go through the database context
        /// instead.
        /// </summary>
        protected override Boolean ChangeTrackingEnabled => false;

        #endregion
    }
}
