// Stand-in for DevExpress WPF Map (DevExpress.Xpf.Map), not served here. Plain and compile-only: the
// attribute of a map item that Priletra.life's statistics map adds to its country shapes.
namespace DevExpress.Xpf.Map
{
    public partial class MapItemAttribute
    {
        public string Name { get; set; }
        public global::System.Type Type { get; set; }
        public object Value { get; set; }
    }
}

namespace DevExpress.Xpf.Map
{
    /// <summary>The map: its layers and the zoom to a region.</summary>
    [System.Windows.Markup.ContentProperty("Layers")]
    public partial class MapControl : System.Windows.Controls.Control
    {
        public System.Collections.ObjectModel.ObservableCollection<object> Layers { get; } = new();
        public void ZoomToRegion(global::DevExpress.Map.CoordPoint topLeft, global::DevExpress.Map.CoordPoint bottomRight, double padding) { }
    }

    /// <summary>A layer drawn from a data provider (tiles, search, route ...).</summary>
    [System.Windows.Markup.ContentProperty("DataProvider")]
    public partial class ImageLayer : System.Windows.FrameworkElement
    {
        public object DataProvider { get; set; }
    }

    [System.Windows.Markup.ContentProperty("DataProvider")]
    public partial class InformationLayer : System.Windows.FrameworkElement
    {
        public object DataProvider { get; set; }
    }

    public partial class VectorLayer : System.Windows.FrameworkElement
    {
    }

    /// <summary>The Bing map tiles; no request is made.</summary>
    public partial class BingMapDataProvider : System.Windows.FrameworkElement
    {
        public static readonly System.Windows.DependencyProperty BingKeyProperty = System.Windows.DependencyProperty.Register("BingKey", typeof(string), typeof(BingMapDataProvider));
        public string BingKey { get => (string)GetValue(BingKeyProperty); set => SetValue(BingKeyProperty, value); }
    }

    public partial class BingGeocodeDataProvider : System.Windows.FrameworkElement
    {
        public static readonly System.Windows.DependencyProperty BingKeyProperty = System.Windows.DependencyProperty.Register("BingKey", typeof(string), typeof(BingGeocodeDataProvider));
        public string BingKey { get => (string)GetValue(BingKeyProperty); set => SetValue(BingKeyProperty, value); }
    }

    public partial class BingSearchDataProvider : System.Windows.FrameworkElement
    {
        public static readonly System.Windows.DependencyProperty BingKeyProperty = System.Windows.DependencyProperty.Register("BingKey", typeof(string), typeof(BingSearchDataProvider));
        public string BingKey { get => (string)GetValue(BingKeyProperty); set => SetValue(BingKeyProperty, value); }
        public event global::System.EventHandler<MapWebRequestEventArgs> WebRequest;
        public event global::System.EventHandler<BingSearchCompletedEventArgs> SearchCompleted;
    }

    public partial class BingRouteDataProvider : System.Windows.FrameworkElement
    {
        public static readonly System.Windows.DependencyProperty BingKeyProperty = System.Windows.DependencyProperty.Register("BingKey", typeof(string), typeof(BingRouteDataProvider));
        public string BingKey { get => (string)GetValue(BingKeyProperty); set => SetValue(BingKeyProperty, value); }
        public event global::System.EventHandler<MapWebRequestEventArgs> WebRequest;
        public event global::System.EventHandler<BingRouteCalculatedEventArgs> RouteCalculated;
        public event global::System.EventHandler<LayerItemsGeneratingEventArgs> LayerItemsGenerating;
    }
}
