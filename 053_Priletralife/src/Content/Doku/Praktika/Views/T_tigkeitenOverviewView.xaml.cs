/*
 * Creates and owns its view model as its data context. On navigation it receives the parent page's
 * view model as the navigation parameter.
 */
using System.Windows.Controls;

using DevExpress.Xpf.WindowsUI.Navigation;

using Priletra.life.Content.Doku.Praktika.ViewModels;

namespace Priletra.life.Content.Doku.Praktika.Views
{
  /// <summary>
  /// Interaction logic for TätigkeitenOverviewView.xaml
  /// </summary>
  public partial class TätigkeitenOverviewView : UserControl, INavigationAware
  {
    private readonly TätigkeitenOverviewViewModel ViewModel;

    public TätigkeitenOverviewView()
    {
      // The data context is set before InitializeComponent, so the XAML bindings resolve against
      // this view model from the start.
      ViewModel = new TätigkeitenOverviewViewModel();
      this.DataContext = ViewModel;
      InitializeComponent();
    }

    public void NavigatedTo(NavigationEventArgs e)
    {
      // A parameter of another type throws InvalidCastException, and a null parameter sets Parent
      // to null.
      ViewModel.Parent = (TätigkeitenOverviewPageViewModel)e.Parameter;

    }
    public void NavigatingFrom(NavigatingEventArgs e)
    {
      
    }

    public void NavigatedFrom(NavigationEventArgs e)
    {
    }
  }
}
