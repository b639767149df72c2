using DevExpress.Mvvm;
using DevExpress.Xpf.Map;
using Raldero.Infrastructure.BasicTypes;

#nullable disable
namespace Raldero.Module.Maps.Models;

/// <summary>
/// A waypoint of the planned route: the search hit it was made from, its 1-based position and
/// whether it is the start, a step or the end. Position and type change as waypoints are added or
/// moved, so both notify.
/// </summary>
public class RouteItemModel : BindableBase
{
  public RouteItemModel(MapItemModel mapItem, int positionNumber, RouteWaypointTypes waypointType)
  {
    MapItem = mapItem;
    PositionNumber = positionNumber;
    WaypointType = waypointType;
  }

  public MapItemModel MapItem { get; }
  public string Name => MapItem?.Name;
  public GeoPoint Location => MapItem?.Location;

  public int? PositionNumber
  {
    get => GetValue<int?>();
    set => SetValue(value);
  }

  public RouteWaypointTypes WaypointType
  {
    get => GetValue<RouteWaypointTypes>();
    set => SetValue(value);
  }
}
