/*
 * A dialog that reports the user's choice through DialogResult: true for OK, false for close. The
 * shared scheduler's automatic refresh stays suspended from construction until the Closed handler
 * resumes it.
 */
using System.Windows;
using Raldero.Components.Windows;
using Priletra.life.Scheduler;

namespace Priletra.life
{
    public partial class EditOccurrenceWindow : ThemedWindow
    {
        public EditOccurrenceWindow()
        {
            InitializeComponent();
            MainWindowViewModel.Scheduler.SuspendAutomaticRefresh();
        }

        void ButtonOkClick(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void ButtonCloseClick(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void EditOccurrenceWindow_Closed(object sender, EventArgs e)
        {
            MainWindowViewModel.Scheduler.ResumeAutomaticRefresh();
        }
    }
}
