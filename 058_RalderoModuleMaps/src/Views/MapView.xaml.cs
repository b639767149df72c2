using System.Windows.Controls;

namespace Raldero.Module.Maps;

/// <summary>
/// The map module's view (MainModule.ViewType); its view model is MapLocationViewModel.
/// </summary>
public partial class MapView : UserControl
{
  public MapView()
  {
    InitializeComponent();
  }
}
