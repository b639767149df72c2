/*
 * Code-behind for a WPF user control whose constructor just builds the XAML-defined content
 * through InitializeComponent.
 */
using System.Windows.Controls;

namespace Priletra.life.Configurator
{
  /// <summary>
  /// Interaktionslogik für DisplayConditionEditView.xaml
  /// </summary>
  public partial class DisplayConditionEditView : UserControl
  {
    public DisplayConditionEditView()
    {
      InitializeComponent();
    }
  }
}
