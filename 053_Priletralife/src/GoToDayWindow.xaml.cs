/*
 * A go-to-day dialog that holds off the shared scheduler's automatic refresh while open. OK runs
 * the date navigation from the scheduler's go-to-date view model before closing with true.
 */
using System.Windows;
using Raldero.Components.Windows;
using Priletra.life.Scheduler;

namespace Priletra.life
{
    public partial class GoToDayWindow : ThemedWindow
    {
        public GoToDayWindow()
        {
            InitializeComponent();
            MainWindowViewModel.Scheduler.SuspendAutomaticRefresh();
        }

        private void ButtonCloseClick(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void ButtonOkClick(object sender, RoutedEventArgs e)
        {
            // The cast requires that go-to-date view model as DataContext and throws otherwise. If
            // the command cannot execute, no result is set and the dialog stays open.
            if (((DevExpress.Xpf.Scheduling.VisualData.GotoDateWindowViewModel)DataContext).GoToDateCommand.CanExecute(null))
            {
                ((DevExpress.Xpf.Scheduling.VisualData.GotoDateWindowViewModel)DataContext).GoToDateCommand.Execute(null);
                this.DialogResult = true;
            }
        }

        private void GoToDayWindow_Closed(object sender, EventArgs e)
        {
            MainWindowViewModel.Scheduler.ResumeAutomaticRefresh();
        }
    }
}
