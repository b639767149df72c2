// Written from MapLocationViewModel, its only caller; no part holds Raldero.Infrastructure.BasicTypes.
#nullable disable
namespace Raldero.Infrastructure.BasicTypes;

/// <summary>The role of a waypoint in a route; None until the route numbers it.</summary>
public enum RouteWaypointTypes
{
  None,
  Start,
  Step,
  End
}
