// Stand-in for DevExpress.Xpf (DevExpress.Xpf.Map, DevExpress.Map), not served here: the map and Bing
// provider types and members that 058 (Raldero.ModuleMaps) uses. Plain and compile-only: properties keep
// the value set (those its MapView binds are dependency properties); the providers send no request (the Bing services are not reachable here).
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

namespace DevExpress.Map
{
    public abstract partial class CoordPoint
    {
    }
}

namespace DevExpress.Xpf.Map
{
    public partial class GeoPoint : DevExpress.Map.CoordPoint
    {
        public GeoPoint() { }
        public GeoPoint(double latitude, double longitude) { Latitude = latitude; Longitude = longitude; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }

    public partial class MapPushpin : MapItem
    {
        public DataTemplate MarkerTemplate { get; set; }
        public object Information { get; set; }
    }

    public partial class MapPolyline : MapItem
    {
    }

    public partial class LayerItemsGeneratingEventArgs : System.EventArgs
    {
        public MapItem[] Items { get; set; }
    }

    public partial class MapWebRequestEventArgs : System.EventArgs
    {
        public string UserAgent { get; set; }
        public System.Net.IWebProxy Proxy { get; set; }
    }

    public partial class SearchBoundingBox
    {
        public double NorthLatitude { get; set; }
        public double WestLongitude { get; set; }
        public double SouthLatitude { get; set; }
        public double EastLongitude { get; set; }
    }

    public enum BingMapKind { Road, Area, Hybrid }
    public enum BingTravelMode { Driving, Walking }
    public enum BingRouteOptimization { MinimizeTime, MinimizeDistance }

    public partial class RouteWaypoint
    {
        public RouteWaypoint(string description, GeoPoint location) { Description = description; Location = location; }
        public string Description { get; set; }
        public GeoPoint Location { get; set; }
    }

    public partial class AddressBase
    {
    }

    public partial class BingAddress : AddressBase
    {
        public string AddressLine { get; set; }
        public string Locality { get; set; }
        public string AdminDistrict { get; set; }
        public string District { get; set; }
        public string CountryRegion { get; set; }
        public string PostalCode { get; set; }
    }

    public partial class LocationInformation
    {
        public GeoPoint Location { get; set; }
        public string DisplayName { get; set; }
        public string EntityType { get; set; }
        public AddressBase Address { get; set; }
    }

    public partial class BingLocationInformation : LocationInformation
    {
        public string Confidence { get; set; }
        public string MatchCode { get; set; }
        public SearchBoundingBox BoundingBox { get; set; }
    }

    public partial class SearchRequestResult
    {
        public List<LocationInformation> SearchResults { get; set; } = new();
    }

    public partial class BingSearchCompletedEventArgs : AsyncCompletedEventArgs
    {
        public BingSearchCompletedEventArgs(SearchRequestResult requestResult, System.Exception error, bool cancelled, object userState)
            : base(error, cancelled, userState) { RequestResult = requestResult; }
        public SearchRequestResult RequestResult { get; }
    }

    public partial class BingItineraryItemWarning
    {
        public string Severity { get; set; }
        public string Text { get; set; }
        public string Type { get; set; }
    }

    public partial class BingItineraryItemDetail
    {
    }

    public partial class BingItineraryItem
    {
        public string CompassDirection { get; set; }
        public BingItineraryItemDetail Detail { get; set; }
        public List<BingItineraryItemDetail> Details { get; set; } = new();
        public double Distance { get; set; }
        public GeoPoint Location { get; set; }
        public string Maneuver { get; set; }
        public string ManeuverInstruction { get; set; }
        public string SideOfStreet { get; set; }
        public List<string> Signs { get; set; } = new();
        public System.TimeSpan Time { get; set; }
        public string TowardsRoadName { get; set; }
        public List<BingItineraryItemWarning> Warnings { get; set; } = new();
    }

    public partial class BingRouteLeg
    {
        public string Description { get; set; }
        public double Distance { get; set; }
        public GeoPoint StartPoint { get; set; }
        public GeoPoint EndPoint { get; set; }
        public GeoPoint StartLocation { get; set; }
        public GeoPoint EndLocation { get; set; }
        public System.TimeSpan Time { get; set; }
        public List<BingItineraryItem> Itinerary { get; set; } = new();
    }

    public partial class BingRouteResult
    {
        public double Distance { get; set; }
        public SearchBoundingBox BoundingBox { get; set; }
        public List<GeoPoint> RoutePath { get; set; } = new();
        public System.TimeSpan Time { get; set; }
        public System.TimeSpan TrafficTime { get; set; }
        public List<BingRouteLeg> Legs { get; set; } = new();
    }

    public partial class RouteCalculationResult
    {
        public List<BingRouteResult> RouteResults { get; set; } = new();
        public List<RouteWaypoint> IntermediatePoints { get; set; } = new();
    }

    public partial class BingRouteCalculatedEventArgs : AsyncCompletedEventArgs
    {
        public BingRouteCalculatedEventArgs(RouteCalculationResult calculationResult, System.Exception error, bool cancelled, object userState)
            : base(error, cancelled, userState) { CalculationResult = calculationResult; }
        public RouteCalculationResult CalculationResult { get; }
    }

    public partial class BingGeocodeDataProvider
    {
    }

    public partial class BingSearchDataProvider
    {
        /// <summary>
        /// The keywords are ignored and no result is reported; DevExpress's BingSearchDataProvider
        /// sends them to the Bing search service and raises SearchCompleted when the results come
        /// back.
        /// </summary>
        public void Search(string keywords) { }
    }

    public partial class BingRouteDataProvider
    {
        /// <summary>
        /// The waypoints are ignored and no route is produced; DevExpress's BingRouteDataProvider
        /// asks the Bing routing service for a route through them and raises RouteCalculated with
        /// the result.
        /// </summary>
        public void CalculateRoute(IList<RouteWaypoint> waypoints) { }
    }

    // what MapView binds: the map's centre and zoom, the kind of tiles
    public partial class MapControl
    {
        public static readonly DependencyProperty CenterPointProperty = DependencyProperty.Register(nameof(CenterPoint), typeof(DevExpress.Map.CoordPoint), typeof(MapControl));
        public DevExpress.Map.CoordPoint CenterPoint { get => (DevExpress.Map.CoordPoint)GetValue(CenterPointProperty); set => SetValue(CenterPointProperty, value); }
        public static readonly DependencyProperty ZoomLevelProperty = DependencyProperty.Register(nameof(ZoomLevel), typeof(double), typeof(MapControl), new PropertyMetadata(1d));
        public double ZoomLevel { get => (double)GetValue(ZoomLevelProperty); set => SetValue(ZoomLevelProperty, value); }
    }

    public partial class BingMapDataProvider
    {
        public static readonly DependencyProperty KindProperty = DependencyProperty.Register(nameof(Kind), typeof(BingMapKind), typeof(BingMapDataProvider));
        public BingMapKind Kind { get => (BingMapKind)GetValue(KindProperty); set => SetValue(KindProperty, value); }
    }
}
