// Stand-in for DevExpress.Xpf (DevExpress.Xpf.Editors.DateNavigator), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.Xpf.Editors.DateNavigator
{
    public partial class DateNavigator : System.Windows.Controls.Control
    {
        public dynamic CalendarView { get; set; }
        public static readonly System.Windows.DependencyProperty CalendarViewProperty = System.Windows.DependencyProperty.Register("CalendarView", typeof(object), typeof(DateNavigator));
        public int ColumnCount { get; set; }
        public global::System.DateTime FocusedDate { get; set; }
        public bool IsMultiSelect { get; set; }
        public int RowCount { get; set; }
        public void ScrollToDate(global::System.DateTime p0) { }
        public dynamic SelectionView { get; set; }
        public bool ShowTodayButton { get; set; }
        protected virtual void CalendarViewChanged(global::DevExpress.Xpf.Editors.DateNavigator.DateNavigatorCalendarView oldState, global::DevExpress.Xpf.Editors.DateNavigator.DateNavigatorCalendarView newState) { }
        protected virtual void OnCalendarButtonClick(object sender, global::DevExpress.Xpf.Editors.DateNavigator.DateNavigatorCalendarButtonClickEventArgs e) { }
    }
    public partial class DateNavigatorCalendarButtonClickEventArgs : System.Windows.RoutedEventArgs
    {
        public dynamic ButtonDate { get; set; }
    }
    public enum DateNavigatorCalendarView { Month, Year }
    public partial class DateNavigatorStyleSettings : System.Windows.DependencyObject
    {
        public global::DevExpress.Xpf.Editors.DateNavigator.DateNavigator Navigator { get; set; }
        protected virtual global::DevExpress.Xpf.Editors.DateNavigator.INavigationService CreateNavigationService() { return default; }
    }
    public partial interface INavigationService
    {
    }
    public partial class MultipleSelectionNavigationStrategy : INavigationService
    {
        public MultipleSelectionNavigationStrategy(global::DevExpress.Xpf.Editors.DateNavigator.DateNavigator p0) { }
        public MultipleSelectionNavigationStrategy() { }
        public bool Select(global::System.Collections.Generic.List<global::System.DateTime> p0, bool p1) {  return default; }
        public virtual bool Select(global::System.Collections.Generic.IList<global::System.DateTime> selectedDates, bool clearSelection) { return default; }
    }
    public partial class SingleSelectionNavigationStrategy : INavigationService
    {
        public SingleSelectionNavigationStrategy(object p0) { }
        public SingleSelectionNavigationStrategy(global::DevExpress.Xpf.Editors.DateNavigator.DateNavigator p0) { }
        public SingleSelectionNavigationStrategy() { }
    }
}
