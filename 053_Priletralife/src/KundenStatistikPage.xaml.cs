/*
 * Code-behind for a statistics page with a chart legend and a map that can be zoomed and dragged.
 * The series checked in the legend decide which value members the view model loads when DoCommand
 * runs. All series start unchecked, so the command stays disabled until the user checks one. The
 * mouse wheel zooms the map around the cursor. Once zoomed, pressing the mouse starts a drag that
 * moves the map origin until the button is released. The base page's load hooks return fixed
 * values, and closing only cancels the view model.
 */
using DevExpress.Xpf.Charts;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Printing;
using Newtonsoft.Json;
using Priletra.life;
using Priletra.life.Types;
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Animation;


namespace Priletra.life
{
    /// <summary>
    /// Anzeige der Kundenstatistik...
    /// </summary>
    public partial class KundenStatistikPage : BasePage
    {
        private readonly KundenStatistikPageViewModel ViewModel;
        public static RoutedCommand DoCommand = new RoutedCommand();
        public KundenStatistikPage()
        {
            InitializeComponent();
            // The view model is read from the DataContext once, after InitializeComponent. The
            // page keeps this reference even if the DataContext changes later.
            ViewModel = (KundenStatistikPageViewModel)base.DataContext;
            // Unchecks every series shown in the legend. A null legend or item list gives an empty
            // loop instead of an exception.
            foreach (DevExpress.Xpf.Charts.Series item in Legend?.Items?.Select(x => x.ChartElement).OfType<DevExpress.Xpf.Charts.Series>() ?? Enumerable.Empty<DevExpress.Xpf.Charts.Series>())
                item.CheckedInLegend = false;
        }

        /// <summary>
        /// Both overloads return the enum's default value, whatever arguments they get.
        /// </summary>
        public static Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard) => default;
        public override Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights) => default;

        public override void NavigatedTo(object[]? Params)
        {
            base.NavigatedTo(Params);
        }

        protected override void ActivateActionMenu()
        {
            AddMenuItem(CloseAndSaveActionMenu, "Schließen",Icons.CancelOutline);
        }

        private void DoCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Passes the ValueDataMember names of the checked series, in legend order, to Load.
            // The cast to MarkerItem throws if the legend holds any other item type.
            ViewModel.Load(Legend.Items.Where(x => ((MarkerItem)x).RepresentedElement.CheckedInLegend).Select(x => x.ChartElement).OfType<Series>().Select(x => x.ValueDataMember).ToArray());
        }

        private void DoCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Enabled only when at least one legend entry is checked. Without a legend, the
            // command stays disabled.
            e.CanExecute = Legend?.Items?.Where(x => ((MarkerItem)x).RepresentedElement.CheckedInLegend).Select(x => x.ChartElement).Any() ?? false;
        }

        private void Grid_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            // The zoom centre is taken from the cursor only while the map is unzoomed, so further
            // wheel steps keep the first centre.
            if (ViewModel.MapScale == 1)
            {
                ViewModel.MapScaleXPos = e.GetPosition((IInputElement)sender).X;
                ViewModel.MapScaleYPos = e.GetPosition((IInputElement)sender).Y;
            }
            // The wheel delta is added, not multiplied. One notch of 120 adds 0.6, so a scale of 1
            // becomes 1.6, and one notch back returns it to 1.0. The scale never drops below 1.
            ViewModel.MapScale = Math.Max(1, ViewModel.MapScale * 1 + (e.Delta / 200.0));

        }
        /// <summary>
        /// Drag state: the map origin at mouse down, and the pressed point converted into scaled
        /// coordinates.
        /// </summary>
        double oldPosX, oldPosY, startPosX, startPosY;

        private void Grid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Dragging is only possible while zoomed in, and the three handlers live for one drag
            // until StopDragMap removes them.
            if (ViewModel.MapScale > 1)
            {
                Point xy = e.GetPosition((IInputElement)sender);
                oldPosX = ViewModel.MapScaleXPos; oldPosY = ViewModel.MapScaleYPos;
                double scale = ViewModel.MapScale;
                // Converts the pointer into the scaled space around the origin. With scale 2 and
                // origin 100, a click at 150 gives 200.
                startPosX = ((xy.X - oldPosX) * scale) + oldPosX;
                startPosY = ((xy.Y - oldPosY) * scale) + oldPosY;
                ((FrameworkElement)sender).MouseEnter += StopDragMapLeft;
                ((FrameworkElement)sender).MouseUp += StopDragMap;
                ((FrameworkElement)sender).MouseMove += DragMap;
            }
        }
        private void DragMap(object sender, MouseEventArgs e)
        {
            Point xy = e.GetPosition((IInputElement)sender);
            double posX = ViewModel.MapScaleXPos, posY = ViewModel.MapScaleYPos, scale = ViewModel.MapScale;
            double xx = ((xy.X - posX) * scale) + posX;
            double yy = ((xy.Y - posY) * scale) + posY;
            // Moves the origin by the pointer travel divided by the scale, clamped to 0–530 and
            // 0–720. Continuing the press example, moving to 170 gives 240, so the origin becomes
            // 100 − 40/2 = 80.
            ViewModel.MapScaleXPos = Math.Min(530, Math.Max(0, oldPosX - (xx - startPosX) / scale));
            ViewModel.MapScaleYPos = Math.Min(720, Math.Max(0, oldPosY - (yy - startPosY) / scale));
        }
        private void StopDragMap(object sender, MouseButtonEventArgs e)
        {
            ((FrameworkElement)sender).MouseEnter -= StopDragMapLeft;
            ((FrameworkElement)sender).MouseMove -= DragMap;
            ((FrameworkElement)sender).MouseUp -= StopDragMap;
        }
        private void StopDragMapLeft(object sender, MouseEventArgs e)
        {
            // A MouseEnter with the left button already released means the button came up outside
            // the element, so the drag ends here. StopDragMap does not read its event argument, so
            // null is passed.
            if (e.LeftButton == MouseButtonState.Released) StopDragMap(sender, null);
        }

        #region --- Events ---

        /// <summary>
        /// These background-worker load hooks return fixed values. The page's data comes from
        /// ViewModel.Load, called through DoCommand.
        /// </summary>
        protected override bool LoadDataAsyncBegin(object Argument)
        {
            return false;
        }

        protected override object? LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
        {
            return null;
        }

        protected override void LoadDataAsyncPartial(BackgroundWorker worker, object? PartialLoadedData, int PercentageLoaded)
        {
        }

        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object? LoadedData, Exception? Exception, bool Canceled)
        {
            return true;
        }

        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            // When closing, pending view model work is cancelled. The method reports success in
            // every case.
            if (Closing) ViewModel.Cancel();
            return true;
        }
        public override void Print(bool Preview, bool Design) { }

        #endregion

    }
}
