/*
 * Gives the shared entry page base the activities page's view model and XAML loading through two
 * overrides.
 */
using Priletra.life.Content.Doku.Praktika.ViewModels;
using Priletra.life.Content.Workbench;

namespace Priletra.life.Content.Doku.Praktika.Views
{
  /// <summary>
  /// Interaction logic for TätigkeitenPage.xaml
  /// </summary>
  public partial class TätigkeitenPage : EntryBasePage
  {
    /// <summary>
    /// Returns a new view model instance on each call.
    /// </summary>
    protected override EntryBasePageViewModelBase CreateViewModel() => new TätigkeitenPageViewModel();
    protected override void InitializeComponentAction()
    {
      this.InitializeComponent();
    }
  }
}
