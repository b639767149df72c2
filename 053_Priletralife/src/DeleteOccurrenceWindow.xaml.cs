/*
 * A dialog that reports the user's choice through DialogResult: true from the delete button, false
 * from the close button. The shared scheduler's automatic refresh stays suspended from
 * construction until the Closed handler resumes it.
 */
using System.Windows;
using Raldero.Components.Windows;
using Priletra.life.Scheduler;

namespace Priletra.life
{
    public partial class DeleteOccurrenceWindow : ThemedWindow
    {
        public DeleteOccurrenceWindow()
        {
            InitializeComponent();
            MainWindowViewModel.Scheduler.SuspendAutomaticRefresh();
        }

        private void ButtonCloseClick(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void ButtonDelClick(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
        private void DeleteOccurrenceWindow_Closed(object sender, EventArgs e)
        {
            MainWindowViewModel.Scheduler.ResumeAutomaticRefresh();
        }
    }
}
