using System.Windows;
using System.Windows.Controls;
using Raldero.Module.Maps.ViewModels;

namespace Raldero.Module.Maps;

/// <summary>
/// The map module's view (MainModule.ViewType); its view model is MapLocationViewModel.
/// </summary>
public partial class MapView : UserControl
{
  public MapView()
  {
    InitializeComponent();
    DataContextChanged += MapView_DataContextChanged;
  }

  /// <summary>
  /// The module sets the view model as DataContext; the place search and the route calculation go through the
  /// view's Bing providers, and the view model zooms the map through ZoomToRegion.
  /// </summary>
  private void MapView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
  {
    if (e.NewValue is not MapLocationViewModel ViewModel)
      return;
    ViewModel.GeoProvider = geocodeProvider;
    ViewModel.SearchProvider = searchProvider;
    ViewModel.RouteProvider = routeProvider;

    searchProvider.WebRequest += ViewModel.SearchProviderWebRequest;
    searchProvider.SearchCompleted += ViewModel.SearchProviderSearchCompleted;

    routeProvider.WebRequest += ViewModel.RouteProviderWebRequest;
    routeProvider.RouteCalculated += ViewModel.RouteProviderCalculationCompleted;
    routeProvider.LayerItemsGenerating += ViewModel.RouteProviderLayerItemsGenerating;

    ViewModel.ZoomToRegion = map.ZoomToRegion;
  }
}
