/*
 * Code-behind for the test results page, which plugs into the shared entry page base class through
 * two overrides. One builds the page view model and the other runs the XAML initialization, so the
 * base class decides when each of them happens.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using DevExpress.UI.Xaml.Export.IRM;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Docking;
using DevExpress.Xpo;
using DevExpress.Xpo.Helpers;
using Priletra.life.Components.UI;
using Priletra.life.Content.Doku.Testergebnisse.ViewModels;
using Priletra.life.Content.Infrastructure.Authentication;
using Priletra.life.Content.LandingPageLeft.ViewModels;
using Priletra.life.Content.Shell.ViewModels;
using Priletra.life.Content.ViewModels;
using DevExpress.Xpf.Core;
using Raldero.Components.UI;
using DevExpress.UI.Xaml.Export.IRM;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Grid;
using DevExpress.Xpo;
using DevExpress.Xpo.Helpers;

namespace Priletra.life.Content.Doku.Testergebnisse.Views
{
  /// </Summary>
  ///   Interaction logic for TestergebnissePage.xaml
  /// </Summary>
  [ExcludeFromCodeCoverage]
  public partial class TestergebnissePage : Priletra.life.Content.Doku.EntryBasePage
  {

    /// <summary>
    /// A new view model instance is returned on every call, so no state is shared between calls.
    /// </summary>
    protected override EntryBasePageViewModelBase CreateViewModel()
    {
      return new TestergebnissePageViewModel();
    }

    /// <summary>
    /// The page declares no constructor, so InitializeComponent runs only when this override is
    /// called.
    /// </summary>
    protected override void InitializeComponentAction()
    {
      InitializeComponent();
    }
  }
}
