/*
 * Hosts the statistics page and links its load lifecycle to QMStatistikPageViewModel, which finds
 * and runs the queries itself. The page starts that load when its asynchronous load begins, and
 * its background worker only renews the data context. On completion the page clears the busy state
 * or offers a retry after an error. The rest sizes grid columns to their content, once per view
 * when it first has items, and again after layout updates through a delayed process.
 */
using ProcessExecutionMode = Raldero.Infrastructure.Threading.ProcessExecutionMode;
using DevExpress.Xpf.Grid;
using Raldero.Components.Dialogs;
using Raldero.Components.Threading;
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using Priletra.Navigator;
using Priletra.life.Resources;
using Raldero.Types.Enums;

namespace Priletra.life
{
    public partial class QMStatistikPage : BasePage
    {
        private readonly QMStatistikPageViewModel ViewModel;

        public QMStatistikPage() : base()
        {
            InitializeComponent();
            // The view model is the instance declared as a XAML resource, so it can only be looked
            // up after InitializeComponent has created the resources.
            ViewModel = (QMStatistikPageViewModel)FindResource("ViewModel");
        }

        public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            // Both overloads return KeinZuständiger regardless of their arguments.
            return PageRightZuständigkeitart.KeinZuständiger;
        }

        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return PageRightZuständigkeitart.KeinZuständiger;
        }

        protected override void ActivateActionMenu()
        {
            base.AddMenuItem(new RoutedEventHandler(CloseAndSaveActionMenu), "Schließen", Icons.Modus8Ok, false, IconColors.None, IconColors.White, false);
        }

        #region "Laden und Speichern"
        protected override bool LoadDataAsyncBegin(object Argument)
        {
            // StartLoadData is not awaited. The view model's loader runs synchronously up to its
            // first await, so its own busy text is set before the next line replaces it, while the
            // queries keep running on pool threads.
            ViewModel.StartLoadData();
            ViewModel.SetBusy("Telefoniedaten werden abgerufen...");
            return true;
        }

        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
        {
            // The worker does no loading of its own and returns null, so LoadedData in the
            // completion handler carries nothing.
            RenewContext(worker);
            return null;
        }

        protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
        {

        }

        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {
            if (Exception is not null)
            {
                // If the dialog returns Schließen, the busy state is cleared and true is returned.
                // If it returns Wiederholen, false is returned to the base class without clearing
                // the busy state.
                switch (Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.Wiederholen_Schließen, MsgIcons.Exclamation, MsgResult.Schließen, Exception))
                {
                    case MsgResult.Schließen:
                        ViewModel.ClearBusy();
                        break;
                    case MsgResult.Wiederholen:
                        return false;
                }
                return true;
            }

            if (Canceled)
                ViewModel.ClearBusy();
            else
                ViewModel.ClearBusy();

            return true;
        }

        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            while (true)
            {
                try
                {
                    // No data is written, and true is returned on every call.
                    return true;
                }
                catch (Exception e)
                {
                    switch (Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.Abbrechen_Ignorieren_Wiederholen, MsgIcons.Exclamation, MsgResult.Schließen, e))
                    {
                        case MsgResult.Ignorieren:
                            return true;
                        case MsgResult.Schließen:
                            return false;
                    }
                }
            }
        }
        #endregion

        public override void Print(bool Preview, bool Design)
        {

        }

        #region "Automatisierung angepasstes Ausrichten der angezeigten Spaltenbreiten im TableView"
        private void TableView_BestFit(object sender, EventArgs e)
        {
            if (sender is TableView view)
            {
                if (view.DataControl.ItemsSource is IEnumerable collection && collection.OfType<object>().Any())
                {
                    // The Tag is set to true after the first fit and works as a marker, so each
                    // view is fitted at most once through this handler, and only after its items
                    // source has at least one item.
                    if (((System.Windows.FrameworkElement)view).Tag is null)
                    {
                        view.BestFitColumns();
                        ((System.Windows.FrameworkElement)view).Tag = true;
                    }
                }
            }
        }

        private void TableView_LayoutUpdated(object sender, EventArgs e)
        {
            // Each layout update passes the grid's table view to BestFit, which runs the fit later
            // in AlwaysDelayed mode instead of inside the layout pass.
            if (((GridControl)sender)?.View is TableView tableView)
            {
                BestFit.StartWith(tableView);
            }
        }
        #endregion

        readonly DelayedProcess<TableView> BestFit = new(ProcessExecutionMode.AlwaysDelayed, (TableView view) =>
        {
            if (view is not null)
            {
                // Smart mode over the rows area sizes the columns from the rows' contents before
                // fitting.
                view.BestFitMode = DevExpress.Xpf.Core.BestFitMode.Smart;
                view.BestFitArea = BestFitArea.Rows;
                view.BestFitColumns();
            }
        }, 400, 1000, true);
    }
}
