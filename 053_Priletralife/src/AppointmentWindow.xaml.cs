/*
 * Code-behind for the appointment window. It suspends the shared scheduler's automatic refresh and
 * shows a wait cursor from construction, and the Closed handler resumes the refresh. Once loaded,
 * it clears the cursor, enables the view model's default buttons and gives the view model a
 * delegate that pulls keyboard focus back onto the window itself.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Raldero.Components.Ribbon;
using Raldero.Components.Windows;
using Priletra.ai.Desktop;
using Priletra.life.Scheduler;
using Garratix.Desktop.ai;

namespace Priletra.life
{
    public partial class AppointmentWindow : ThemedWindow
    {
        public AppointmentWindow()
        {
            Log.Debug("Appointment window construction started");
            InitializeComponent();
            Loaded += AppointmentWindow_Loaded;
            Log.Debug("Appointment window constructed");
            // The wait cursor stays until the Loaded handler queues its reset.
            Mouse.OverrideCursor = Cursors.Wait;
            MainWindowViewModel.Scheduler.SuspendAutomaticRefresh();
        }

        private void AppointmentWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Queued at Input priority, below Loaded and Render, so the cursor resets only after
            // the work already queued ahead of it has run.
            Dispatcher.BeginInvoke(new Action(() => Mouse.OverrideCursor = null), DispatcherPriority.Input);

            if (DataContext != null && DataContext is AppointmentWindowViewModel)
                ((AppointmentWindowViewModel)DataContext).MoveFocusDelegate = FocusOnWindow;
            if (DataContext is AppointmentWindowViewModel)
                ((AppointmentWindowViewModel)DataContext).AllowDefaultButtons = true;
            Log.Debug("Appointment window loaded");
        }

        private void AppointmentWindow_Closed(object sender, EventArgs e)
        {
            MainWindowViewModel.Scheduler.ResumeAutomaticRefresh();
        }

        private void FocusOnWindow()
        {
            Dispatcher.CurrentDispatcher.Invoke(new Action(SetFocusOnWindow), DispatcherPriority.Input);
        }

        private void SetFocusOnWindow()
        {
            // When focus sits inside the window, clearing it first lets Keyboard.Focus move real
            // keyboard focus onto the window. Otherwise only the window's logical focus is set.
            if (IsKeyboardFocusWithin)
            {
                Keyboard.ClearFocus();
                FocusManager.SetFocusedElement(this, this);
                Keyboard.Focus(this);
            }
            else
                FocusManager.SetFocusedElement(this, this);
        }
    }
}
