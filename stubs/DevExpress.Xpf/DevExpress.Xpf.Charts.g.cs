// Stand-in for DevExpress.Xpf (DevExpress.Xpf.Charts), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.Xpf.Charts
{
    public partial class ChartAnimationMode
    {
        public static global::DevExpress.Xpf.Charts.ChartAnimationMode None { get; set; }
        public static global::DevExpress.Xpf.Charts.ChartAnimationMode OnDataChanged { get; set; }
    }
    public partial class Range
    {
        public Range() { }
        public object MinValue { get; set; }
        public object MaxValue { get; set; }
        public void SetMinMaxValues(object minValue, object maxValue) { MinValue = minValue; MaxValue = maxValue; }
    }
    public partial class Series : System.Windows.FrameworkElement
    {
        public static readonly System.Windows.DependencyProperty DataSourceProperty = System.Windows.DependencyProperty.Register("DataSource", typeof(object), typeof(Series));
        public object DataSource { get => GetValue(DataSourceProperty); set => SetValue(DataSourceProperty, value); }
        public bool CheckedInLegend { get; set; }
        public string ArgumentDataMember { get; set; }
        public string ValueDataMember { get; set; }
    }
    // the legend of a chart (053's statistics pages): its entries and the series each stands for;
    // in XAML a chart holds its diagram, and a diagram its series
    [System.Windows.Markup.ContentProperty("Diagram")]
    public partial class ChartControl
    {
        public Legend Legend { get; set; }
    }
    [System.Windows.Markup.ContentProperty("Series")]
    public partial class Diagram
    {
    }
    public partial class Legend : System.Windows.Controls.Control
    {
        public global::System.Collections.ObjectModel.ObservableCollection<LegendItem> Items { get; } = new();
    }
    public partial class LegendItem
    {
        public object ChartElement { get; set; }
    }
    public partial class MarkerItem : LegendItem
    {
        public Series RepresentedElement { get; set; }
    }
}
