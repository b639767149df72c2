// Stand-in for DevExpress WPF Scheduling (DevExpress.Xpf.Scheduling), not served here. Plain and
// compile-only: the event arguments and controls Priletra.life's Scheduler uses; properties keep
// the value set.
namespace DevExpress.Xpf.Scheduling
{
    public enum ItemType
    {
        AppointmentItem
    }

    public class RemindersWindowShowingEventArgs : global::System.EventArgs
    {
    }

    public class AppointmentCRUDEventArgs : global::System.EventArgs
    {
        public global::System.Collections.Generic.IReadOnlyList<AppointmentItem> UpdateInSource { get; set; } = [];
        public global::System.Collections.Generic.IReadOnlyList<AppointmentItem> DeleteFromSource { get; set; } = [];
    }

    public class CreateSourceObjectEventArgs : global::System.EventArgs
    {
        public ItemType ItemType { get; set; }
        public object Instance { get; set; }
    }

    public class AppointmentItemsEventArgs : global::System.EventArgs
    {
        public global::System.Collections.Generic.IReadOnlyList<AppointmentItem> Appointments { get; set; } = [];
    }

    public class AppointmentAddingEventArgs : global::System.ComponentModel.CancelEventArgs { }
    public class AppointmentEditingEventArgs : global::System.ComponentModel.CancelEventArgs { }
    public class AppointmentRestoringEventArgs : global::System.ComponentModel.CancelEventArgs { }
    public class AppointmentRemovingEventArgs : global::System.ComponentModel.CancelEventArgs { }
    public class AppointmentAddedEventArgs : AppointmentItemsEventArgs { }
    public class AppointmentEditedEventArgs : AppointmentItemsEventArgs { }
    public class AppointmentRestoredEventArgs : AppointmentItemsEventArgs { }
    public class AppointmentRemovedEventArgs : AppointmentItemsEventArgs { }

    public class ItemPropertyChangedEventArgs : global::System.EventArgs
    {
        public string PropertyName { get; set; }
        public ItemType ItemType { get; set; }
        public object Item { get; set; }
    }

    public class AppointmentItemEventArgs : global::System.EventArgs
    {
        public AppointmentItem Appointment { get; set; }
    }

    public class VisibleIntervalsChangedEventArgs : global::System.EventArgs
    {
        public global::System.Collections.Generic.IReadOnlyList<global::DevExpress.Mvvm.DateTimeRange> VisibleIntervals { get; set; } = [];
    }

    public class ItemsCollectionChangedEventArgs : global::System.EventArgs
    {
        public global::System.Collections.Specialized.NotifyCollectionChangedAction Action { get; set; }
        public global::System.Collections.IList NewItems { get; set; }
        public global::System.Collections.IList OldItems { get; set; }
    }

    public class AppointmentWindowShowingEventArgs : global::System.ComponentModel.CancelEventArgs
    {
        public global::System.Windows.Window Window { get; set; }
        public AppointmentItem Appointment { get; set; }
    }

    public class RecurrenceWindowShowingEventArgs : global::System.ComponentModel.CancelEventArgs
    {
        public global::System.Windows.Window Window { get; set; }
    }

    public class ResourceItem
    {
        public object Id { get; set; }
        public bool Visible { get; set; } = true;
    }

    /// <summary>A reminder of an appointment: how long before the start it is due, and when.</summary>
    public class ReminderItem
    {
        public global::System.TimeSpan TimeBeforeStart { get; set; }
        public global::System.DateTime AlertTime { get; set; }
    }

    public class ResourceTreeControl : global::System.Windows.Controls.Control
    {
        public global::DevExpress.Xpf.Grid.TreeListView TreeView { get; set; }
        public void RefreshData() { }
    }
}

namespace DevExpress.Xpf.Scheduling
{
    /// <summary>The window that lists the due reminders.</summary>
    public class RemindersWindow : global::DevExpress.Xpf.Core.ThemedWindow
    {
    }
}
