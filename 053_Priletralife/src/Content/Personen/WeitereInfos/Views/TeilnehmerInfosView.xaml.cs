/*
 * Code-behind whose constructor only loads the control's XAML layout through InitializeComponent.
 */
using System.Windows.Controls;

namespace Priletra.life.Content.Personen.WeitereInfos.Views;

/// <summary>
/// Interaktionslogik für TeilnehmerInfosView.xaml
/// </summary>
public partial class TeilnehmerInfosView : UserControl
{
  public TeilnehmerInfosView()
  {
    InitializeComponent();
  }
}
