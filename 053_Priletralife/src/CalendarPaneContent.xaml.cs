/*
 * Hosts the calendar pane's scheduler control. Outside the designer it registers that control with
 * the shared scheduler manager. It binds to the manager's static data, replaces the built-in
 * go-to-today command and reloads resources when F5 is released. Every later data context change
 * is checked, and anything other than SchedulerData throws.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Scheduling;
using DevExpress.XtraScheduler.Native;
using Raldero.Components.Commands;
using Priletra.connect.core;
using Priletra.life.Scheduler;

namespace Priletra.life
{

    public partial class CalendarPaneContent : UserControl
    {
        readonly SchedulerManager Manager;

        public CalendarPaneContent()
        {
            InitializeComponent();

            // In the designer Manager stays null, so the null-conditional call below skips
            // registration.
            if (!DesignerProperties.GetIsInDesignMode(this))
                Manager = MainWindowViewModel.Scheduler;

            Manager?.SetSchedulerPaneControl(SchedulerControl);
            SchedulerControl.AllowReminders = true;
            DataContext = SchedulerManager.Data;
            PreviewKeyUp += CalendarPaneContent_PreviewKeyUp;
            DataContextChanged += CalendarPaneContent_DataContextChanged;
            SchedulerControl.Commands.GoToTodayCommand = new RelayCommand(SetToActualDay);
        }

        private void SetToActualDay(object obj)
        {
            // The current time is converted from local time into the control's time zone before
            // the date is taken, so "today" is the control's day rather than the machine's.
            SchedulerControl.Start = TimeZoneEngine.ConvertTime(DateTime.Now, TimeZoneInfo.Local, SchedulerControl.TimeZone).Date;
            
            if (SchedulerControl.ActiveView is DayViewBase)
            {
                var DayView = (DayViewBase)SchedulerControl.ActiveView;
                // The top row is three hours before the local time, e.g. 14:30 gives 11:30, while
                // 01:00 wraps to 22:00 because only the time of day is kept.
                DayView.TopRowTime = DateTime.Now.AddHours(-3).TimeOfDay;
            }
        }

        private void CalendarPaneContent_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // This also throws when DataContext becomes null, since null fails the type test.
            if (DataContext is not SchedulerData)
                throw new Exception("Only DataContext from type 'SchedulerData' allowed");
        }

        private void CalendarPaneContent_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F5)
                SchedulerManager.LoadResources(null);
        }
    }
}
