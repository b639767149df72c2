/*
 * Code-behind for a page that lists the household budget records (Haushalt) of the current club
 * mandant and opens an edit dialog for them. The constructor wires the dialog's OK and close
 * events, takes the HaushaltsplanungViewModel resource and registers itself as that model's parent
 * page. Loading follows the base page's background cycle. LoadDataAsyncBegin clears the list,
 * LoadDataAsync pages through the database under dbLock and hands each record to
 * PartialdataLoaded, and LoadDataAsyncComplete reports errors. Saving runs db.SaveChanges under
 * the same lock and loops on failure until the user ignores or cancels.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Raldero.Components.Dialogs;
using Raldero.Types.Enums;
using Priletra.Navigator;
using Priletra.life.data.EntityClasses;
using seltania.controlsWPF;
using Priletra.life.Resources;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik für HaushaltsplanungPage.xaml
    /// </summary>
    public partial class HaushaltsplanungPage : BasePage
    {
        private readonly HaushaltsplanungViewModel ViewModel;


        public HaushaltsplanungPage()
        {
            // InitializeComponent must run first: EditWindow and the ViewModel resource exist only
            // once the XAML is loaded.
            InitializeComponent();
            EditWindow.CloseButtonClicked += EditWindow_CloseButtonClicked;
            EditWindow.OkButtonClicked += EditWindow_OkButtonClicked;
            ViewModel = (HaushaltsplanungViewModel)FindResource("ViewModel");      
            ViewModel.SetParentPage(this);
        }


        public static RoutedCommand OkCommand = new();
        public static RoutedCommand EditCommand = new();
        public static RoutedCommand ShowCommand = new();
        /// <summary>
        /// The static new hides the base static lookup; both overloads answer Verein whatever the
        /// arguments.
        /// </summary>
        public static new PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            return PageRightZuständigkeitart.Verein;
        }
        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return PageRightZuständigkeitart.Verein;
        }

        private void OkCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            
        }

        private void OkCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {

        }

        private void EditCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // A missing command parameter counts as EDIT; ADD returns without opening the dialog,
            // and any other value does nothing.
            var mode=e.Parameter==null?"EDIT":e.Parameter.ToString();

            switch(mode) 
            {
                case "EDIT":
                    EditWindow.Show(EditDialogWindow.EditModes.ViewEdit);
                	break;
                case "ADD":
                    return;					
            }
        }
        private void EditCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // CanExecute starts as ViewModel != null and the mode narrows it: ADD needs the dialog
            // hidden, EDIT also needs a selected entry, and unknown modes keep the first result.
            var mode = e.Parameter == null ? "EDIT" : e.Parameter.ToString();
            e.CanExecute = ViewModel != null;
            if (e.CanExecute)
            {
                switch (mode)
                {
                    case "ADD":
                        e.CanExecute = !EditWindow.IsVisible;
                        break;
                    case "EDIT":
                        e.CanExecute = !EditWindow.IsVisible && ViewModel.SelectedEntry != null;
                        break;
                }
            }
        }

        private void ShowCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Allowed whenever the dialog is not in edit mode, even while it is visible.
            e.CanExecute = ViewModel != null && !EditWindow.InEditMode;
        }

        private void ShowCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {

        }



        protected override void ActivateActionMenu()
        {
            // The ADD and EDIT strings are the command parameters that EditCommandExecuted and
            // EditCommandCanExecute switch on.
            AddMenuItem(CloseAndSaveActionMenu, "Schließen");
            AddMenuItem(EditCommand, "ADD", "Neue Haushaltsart",Icons.AayAddLarge,true);
            AddMenuItem(EditCommand, "EDIT", "Haushaltsart bearbeiten", Icons.AyaEditsmall,true);
        }

        

        protected override bool LoadDataAsyncBegin(object Argument)
        {
            // Runs before the background load; clearing the list here keeps records of an earlier
            // load from mixing with the newly loaded pages.
            BusyIndicator.BusyContent = "Daten werden vom Server abgerufen...";
            BusyIndicator.IsBusy = true;
            ViewModel.Haushaltsplanung.Clear();
            return true;
        }

        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
        {
            RenewContext(worker);
            // A mandant without club data aborts the load by throwing before any query runs.
            if (MainModule.ActMandant.Vereinsdaten==null||!MainModule.ActMandant.Vereinsdaten.Any())
            {
                throw new Exception("Der aktuelle Mandant ist kein Verein oder es wurden keine Vereinsdaten erfasst.");
            }
            var PageSize = 50;
             var SkipSize = 0;
            int LoadedCount = 0;
            do
            {
                // Doubled before each query while below 1000, so the pages request 100, 200, 400,
                // 800, then 1600 rows and stay at 1600.
                if (PageSize < 1000) { PageSize*=2; } // 1000 Datensätze sind Maximum.
                Haushalt[] Loaded;
                lock (dbLock)
                {

                    // Deleted rows are skipped, and ordering by WirtschaftsjahrID gives Skip/Take
                    // a fixed order between pages. The lock serialises this query with other code
                    // that locks dbLock, such as SaveData.
                    Loaded = db.Haushalt.Where(y => y.TechDaten.Geloescht == false).OrderBy(y => y.WirtschaftsjahrID).Skip(SkipSize).Take(PageSize).ToArray();
                }
                foreach(var item in Loaded)
                 {
                     // Cancellation is checked per record, so a cancel can stop in the middle of a
                     // page and return null.
                     if (worker.CancellationPending)
                     {
                         return null;
                     }
                     PartialdataLoaded(item);
                 }
                // A short page ends the loop. For example, 250 rows load as 100, then 150 of a
                // requested 200, and stop. An exact fit costs one extra empty query.
                LoadedCount =  Loaded.Count();
                SkipSize += LoadedCount;
            } while (LoadedCount == PageSize);

            // Records are delivered through PartialdataLoaded, so the final result is null.
            return null;
        }

        protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
        {
            switch (PercentageLoaded)
            {
                case 0:
                    break;
                case 1:
                    break;
                case 2:
                    break;
                case 3:
                    break;
            }
        }

        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {
            // On error the user chooses. Cancel hides the busy indicator and returns true, Retry
            // returns false with the indicator still shown, and any other answer returns true.
            if (Exception != null)
            {
                switch (Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.Retry | MsgButtons.Cancel, MsgIcons.Error, MsgResult.Cancel, Exception))
                {
                    case MsgResult.Cancel:
                        BusyIndicator.IsBusy = false;
                        return true;
                    case MsgResult.Retry:
                        return false;
                    default:
                        return true;
                }
            }
            // A cancelled load leaves the busy indicator on.
            if (!Canceled)
            {
                BusyIndicator.IsBusy = false;
            }
            return true;
        }
        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            // Repeats until a save succeeds or the user picks Ignore (true) or Cancel (false);
            // Retry and any other answer loop back and try again.
            while (true)
            {
                BusyIndicator.BusyContent = Strings.BusySaveData;
                BusyIndicator.IsBusy = true;
                try
                {
                    // Cancel skips SaveChanges but still reports success.
                    if (!Cancel)
                    {
                        lock (dbLock)
                        {
                            db.SaveChanges();
                        }
                    }
                    BusyIndicator.IsBusy = false;

                    return true;
                }
                catch (Exception ex)
                {
                    BusyIndicator.IsBusy = false;
                    switch (Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.Cancel | MsgButtons.Ignore | MsgButtons.Retry, MsgIcons.Error, MsgResult.Cancel, ex))
                    {
                        case MsgResult.Ignore:
                            return true;
                        case MsgResult.Cancel:
                            return false;
                    }
                }
            }
        }

        public override void Print(bool Preview,bool Design)
        {
            var dic = new Dictionary<string, object>();
        }

        private void EditWindow_CloseButtonClicked(object sender, EditDialogWindow e)
        {

        }

        private void EditWindow_OkButtonClicked(object sender, EditDialogWindow e)
        {
       
            // In add mode the entry is appended only after a successful save; in both branches a
            // failed SavePage leaves the dialog open.
            if (EditWindow.EditMode == EditDialogWindow.EditModes.ViewAdd)
            {
                if(SavePage(false))
                {
                    ViewModel.Haushaltsplanung.Add(ViewModel.SelectedEntry);
                    EditWindow.Close();
                }
             }
            else
            {
                if(SavePage(false))
                {
                    EditWindow.Close();
                }                
            }
        }
    }
}
