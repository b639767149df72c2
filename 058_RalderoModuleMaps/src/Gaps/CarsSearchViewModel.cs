// MainModule creates the map view's model under this name (from the program it was taken from); the map module's
// view model is MapLocationViewModel.
namespace Raldero.App.CarSearch.Module.ViewModels;

public class CarsSearchViewModel : Raldero.Module.Maps.ViewModels.MapLocationViewModel
{
}
