/*
 * Shows the activity systematics held in the "ViewModel" XAML resource and, when used modally,
 * returns the selected activity. The filter mode and the label mode reach the view model either
 * through the second constructor or through NavigatedTo. The page loads and saves nothing itself:
 * its load-begin returns false, the loader returns null, and completion and save return true. On
 * load it moves keyboard focus into the job grid, and when the tree's items change it expands the
 * first node.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using seltania.controlsWPF;
using Raldero.Components.Dialogs;
using Raldero.Components.GridControl;
using Raldero.Types.Enums;
using DevExpress.Xpf.Grid;

namespace Priletra.life
{
    /// <summary>
    /// Interaction logic for TätigkeitenSystematikPage.xaml
    /// </summary>
    public partial class TätigkeitenSystematikPage : BasePage
    {
        /// <summary>
        /// The page's filter mode, passed on to the view model as StdFilterMode.
        /// </summary>
        public enum Modus
        {
            Alle = 0,
            Tätigkeiten = 1000,
            Ausbildungen = 2000,
            Weiterbildungen = 3000
        }
        readonly TätigkeitenSystematikPageViewModel ViewModel;
        public TätigkeitenSystematikPage()
        {
            InitializeComponent();
            Loaded += TätigkeitenPage_Loaded;
            // The resource is defined in XAML, so it can be found only after InitializeComponent
            // has run.
            ViewModel = (TätigkeitenSystematikPageViewModel)FindResource("ViewModel");

        }

        /// <summary>
        /// Chains to the default constructor so that ViewModel is set before both modes are
        /// assigned.
        /// </summary>
        public TätigkeitenSystematikPage(Modus Mode, TätigkeitenSystematikPageViewModel.B_SY_Enum BezModus): this()
        {

            ViewModel.StdFilterMode = Mode;
            ViewModel.Bezeichnungsmodus = BezModus;
        }

        public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            return PageRightZuständigkeitart.ganzeAkademie;
        }

        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return PageRightZuständigkeitart.ganzeAkademie;
        }

        #region Commandbindings

        public static RoutedCommand ConfirmCommand = new RoutedCommand();

        public override void NavigatedTo(object[] Params)
        {
            // Wenn der Parameter kam, die Bezeihnungsart transferieren.
            if (Params.Any())
            {
                // A non-empty Params must contain a Modus at index 0 and a B_SY_Enum at index 1. A
                // single element throws.
                ViewModel.StdFilterMode = (Modus)Params[0];
                ViewModel.Bezeichnungsmodus = (TätigkeitenSystematikPageViewModel.B_SY_Enum)Params[1];

            }
        }

        private void CommandBinding_OnExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Outside modal use the command has no effect.
            if (IsModal)
            {
                ModalReturnValue = GetReturnValue();
            }
        }
        #endregion

        #region Hilfsmethoden

        public override object GetReturnValue()
        {

            // Returns the selected object itself, not an ID as the school-leaving page does.
            return ViewModel.SelectedTätigkeit;
        }
        #endregion


        #region BasePage-Overrides
        protected override void ActivateActionMenu()
        {
        }


        protected override object LoadDataAsync(System.ComponentModel.BackgroundWorker worker, object Argument, ref bool Close)
        {
            return null;
        }


        protected override bool LoadDataAsyncBegin(object Argument)
        {
            // Returns false, unlike pages that start their own background load.
            return false;
        }


        protected override bool LoadDataAsyncComplete(System.ComponentModel.BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {
            return true;
        }


        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            return true;
        }

        #endregion

        private void TätigkeitenPage_Loaded(object sender, RoutedEventArgs e)
        {
            // Deferred to ContextIdle so focus is set after the grid has finished loading and
            // layout.
            Dispatcher.BeginInvoke(() =>
            {
                Keyboard.Focus(JobListGrid);

                JobListGrid.Focus();
                TableView.FocusedRowHandle = int.MinValue + 3;
                JobListGrid.CurrentColumn = JobBezeichnung;
            }, System.Windows.Threading.DispatcherPriority.ContextIdle);
        }

        private void DataListGrid_ItemsSourceChanged(object sender, ItemsSourceChangedEventArgs e)
        {
            // Expands the node of the first list item each time the tree's data source is
            // replaced.
            TreeView.ExpandNode(DataListGrid.GetRowHandleByListIndex(0));
        }
    }
}
