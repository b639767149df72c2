using DevExpress.Xpf.Map;

#nullable disable
namespace Raldero.Module.Maps.Models;

/// <summary>One calculated route with its legs, as MapLocationViewModel fills it from a Bing route result.</summary>
public class CalcedRouteItemModel
{
  public double Distance { get; set; }
  public SearchBoundingBox BoundingBox { get; set; }
  public List<GeoPoint> RoutePath { get; set; }
  public TimeSpan Time { get; set; }
  public TimeSpan TrafficTime { get; set; }
  public IEnumerable<RouteLegItemModel> Legs { get; set; }
}

/// <summary>The part of a route between two waypoints, with its itinerary.</summary>
public class RouteLegItemModel
{
  public string Description { get; set; }
  public double Distance { get; set; }
  public GeoPoint StartLocation { get; set; }
  public GeoPoint StartPoint { get; set; }
  public GeoPoint EndLocation { get; set; }
  public GeoPoint EndPoint { get; set; }
  public TimeSpan Time { get; set; }
  public IEnumerable<RouteItineraryItemModel> Itinerary { get; set; }
}

/// <summary>
/// One line of a leg's itinerary: a driving instruction, or (IsIntermediatePoint) the waypoint the
/// leg starts or ends at.
/// </summary>
public class RouteItineraryItemModel
{
  public string CompassDirection { get; set; }
  public BingItineraryItemDetail Detail { get; set; }
  public List<BingItineraryItemDetail> Details { get; set; }
  public double? Distance { get; set; }
  public GeoPoint Location { get; set; }
  public string Maneuver { get; set; }
  public string ManeuverInstruction { get; set; }
  public string SideOfStreet { get; set; }
  public List<string> Signs { get; set; }
  public TimeSpan Time { get; set; }
  public string TowardsRoadName { get; set; }
  public IEnumerable<ItineraryWarningItemModel> Warnings { get; set; }
  public bool IsIntermediatePoint { get; set; }
  public RouteItemModel RouteItem { get; set; }
}

public class ItineraryWarningItemModel
{
  public string Severity { get; set; }
  public string Text { get; set; }
  public string Type { get; set; }
}
