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
        /// <summary>
        /// RefreshData does nothing in this stub, unlike DevExpress, which reloads the resource
        /// tree from its data.
        /// </summary>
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

namespace DevExpress.Xpf.Scheduling
{
    // The scheduler's data: the lists of appointments, resources, labels and statuses it shows, and the
    // names of the members of their elements that hold each field (the mappings).
    public partial class SchedulerControl
    {
        /// <summary>
        /// Setting DataSource here only stores it. The stub never loads appointments, resources,
        /// labels or statuses from it, while the DevExpress scheduler reads them through the
        /// mappings.
        /// </summary>
        public DataSource DataSource { get; set; }
    }

    public class DataSource : global::System.Windows.FrameworkContentElement
    {
        public static readonly global::System.Windows.DependencyProperty AppointmentsSourceProperty = global::System.Windows.DependencyProperty.Register("AppointmentsSource", typeof(object), typeof(DataSource));
        public object AppointmentsSource { get => GetValue(AppointmentsSourceProperty); set => SetValue(AppointmentsSourceProperty, value); }
        public static readonly global::System.Windows.DependencyProperty ResourcesSourceProperty = global::System.Windows.DependencyProperty.Register("ResourcesSource", typeof(object), typeof(DataSource));
        public object ResourcesSource { get => GetValue(ResourcesSourceProperty); set => SetValue(ResourcesSourceProperty, value); }
        public static readonly global::System.Windows.DependencyProperty AppointmentLabelsSourceProperty = global::System.Windows.DependencyProperty.Register("AppointmentLabelsSource", typeof(object), typeof(DataSource));
        public object AppointmentLabelsSource { get => GetValue(AppointmentLabelsSourceProperty); set => SetValue(AppointmentLabelsSourceProperty, value); }
        public static readonly global::System.Windows.DependencyProperty AppointmentStatusesSourceProperty = global::System.Windows.DependencyProperty.Register("AppointmentStatusesSource", typeof(object), typeof(DataSource));
        public object AppointmentStatusesSource { get => GetValue(AppointmentStatusesSourceProperty); set => SetValue(AppointmentStatusesSourceProperty, value); }
        /// <summary>
        /// Nothing reads these mappings in this stub, so the member names they hold are only kept,
        /// not resolved against the source items.
        /// </summary>
        public AppointmentMappings AppointmentMappings { get; set; }
        public ResourceMappings ResourceMappings { get; set; }
        public AppointmentLabelMappings AppointmentLabelMappings { get; set; }
        public AppointmentStatusMappings AppointmentStatusMappings { get; set; }
    }

    public class AppointmentMappings
    {
        public string Id { get; set; }
        public string Start { get; set; }
        public string End { get; set; }
        public string Subject { get; set; }
        public string Description { get; set; }
        public string Location { get; set; }
        public string AllDay { get; set; }
        public string LabelId { get; set; }
        public string StatusId { get; set; }
        public string ResourceId { get; set; }
        public string RecurrenceInfo { get; set; }
        public string Reminder { get; set; }
        public string TimeZoneId { get; set; }
        public string Type { get; set; }
    }

    public class ResourceMappings
    {
        public string Id { get; set; }
        public string Caption { get; set; }
        public string Visible { get; set; }
        public string Group { get; set; }
    }

    public class AppointmentLabelMappings
    {
        public string Id { get; set; }
        public string Caption { get; set; }
        public string Color { get; set; }
    }

    public class AppointmentStatusMappings
    {
        public string Id { get; set; }
        public string Caption { get; set; }
        public string Brush { get; set; }
    }
}
