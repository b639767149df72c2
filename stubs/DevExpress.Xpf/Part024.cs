// Stand-in for DevExpress.Xpf (DevExpress.Xpf.Charts), not served here. Plain and compile-only: the chart types and
// members that Priletra.drive's MainWindow uses; properties keep the value set, nothing is drawn, nothing is hit.
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;

namespace DevExpress.Xpf.Charts
{
    public partial class ChartControl : System.Windows.Controls.Control
    {
        public Diagram Diagram { get; set; }
        public event QueryChartCursorEventHandler QueryChartCursor;
        public void Animate() { }
        public ChartHitInfo CalcHitInfo(Point point) => new ChartHitInfo();
    }

    public partial class Diagram : System.Windows.Controls.Control
    {
        public ObservableCollection<Series> Series { get; } = new ObservableCollection<Series>();
    }

    public partial class SimpleDiagram2D : Diagram { }

    public partial class PieSeries2D : Series { }

    public partial class SeriesPoint { }

    public partial class ChartHitInfo
    {
        public SeriesPoint SeriesPoint { get; set; }
    }

    public delegate void QueryChartCursorEventHandler(object sender, QueryChartCursorEventArgs e);

    public partial class QueryChartCursorEventArgs : System.EventArgs
    {
        public Point Position { get; set; }
        public Cursor Cursor { get; set; }
    }
}
