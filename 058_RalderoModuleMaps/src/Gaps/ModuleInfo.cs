// Written from MainModule, its only caller; no part holds it. The names under which the map module offers its
// view and view model.
namespace Raldero.Module.Maps;

public static class ModuleInfo
{
  public const string ModuleName = "Maps";
  public const string ViewModelName = "MapLocationViewModel";
  public const string ViewName = "MapView";
}
