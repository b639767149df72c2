/*
 * Code-behind for a WPF user control; its constructor only loads the XAML-defined content.
 */
using System.Windows.Controls;

namespace Priletra.life.Configurator
{
  /// <summary>
  /// Interaktionslogik für CustomPageEditView.xaml
  /// </summary>
  public partial class CustomPageEditView : UserControl
  {
    public CustomPageEditView()
    {
      InitializeComponent();
    }
  }
}
