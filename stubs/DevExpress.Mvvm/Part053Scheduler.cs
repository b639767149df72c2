// Stand-in for DevExpress.Mvvm (DevExpress.Mvvm), not served here. Plain: the range members
// Priletra.life's Scheduler reads.
namespace DevExpress.Mvvm
{
    public partial class DateTimeRange
    {
        public global::System.DateTime Start { get; set; }
        public global::System.DateTime End { get; set; }

        public bool Contains(DateTimeRange range) => Start <= range.Start && End >= range.End;
    }
}

namespace DevExpress.Mvvm.Native
{
    /// <summary>The observable list DevExpress keeps an appointment's reminders in.</summary>
    public class DXObservableCollection<T> : global::System.Collections.ObjectModel.ObservableCollection<T>
    {
    }
}
