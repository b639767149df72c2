/*
 * Code-behind for a user control whose constructor only loads its XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Pages.Auftragsbearbeitung.Common
{
  /// <summary>
  /// Interaction logic for UnterrichtszeitenView.xaml
  /// </summary>
  public partial class UnterrichtszeitenView : UserControl
  {
    public UnterrichtszeitenView()
    {
      InitializeComponent();
    }
  }
}
