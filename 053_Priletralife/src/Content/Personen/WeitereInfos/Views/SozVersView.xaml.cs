/*
 * When navigation reaches this view, it uses the navigation parameter, uncast and of any type, as
 * its DataContext; leaving the view does nothing.
 */
using DevExpress.Xpf.WindowsUI.Navigation;
using System.Windows.Controls;

namespace Priletra.life.Content.Personen.WeitereInfos.Views;

/// <summary>
/// Interaktionslogik für SozVersView.xaml
/// </summary>
public partial class SozVersView : UserControl, INavigationAware
{
  public SozVersView()
  {
    InitializeComponent();
  }

  public void NavigatedFrom(NavigationEventArgs e)
  {

  }

  public void NavigatedTo(NavigationEventArgs e)
  {
    this.DataContext = e.Parameter;
  }

  public void NavigatingFrom(NavigatingEventArgs e)
  {

  }
}
