/*
 * Code-behind for a lessons page built on the shared entry page base class. It supplies its view
 * model and XAML initialization through overrides and exposes a constant permission identifier.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpo.Helpers;
using Raldero.Enums;
using Priletra.life.Components.UI;
using Priletra.life.Content.ViewModels;

namespace Priletra.life.Content.Doku.Unterrichte
{
  /// </Summary>
  ///   Interaction logic for TnUnterrichtePage.xaml
  /// </Summary>
  [ExcludeFromCodeCoverage]
  public partial class TnUnterrichtePage : Priletra.life.Content.Doku.EntryBasePage
  {
    public const string PagePermissionId = "BEB17413-4A4C-4636-97CB-7E3736798978";

    protected override EntryBasePageViewModelBase CreateViewModel()
    {
      return new TnUnterrichtePageViewModel();
    }

    protected override void InitializeComponentAction()
    {
      InitializeComponent();
    }

    /// <summary>
    /// The body is empty, so an explicit refresh request changes nothing on this page.
    /// </summary>
    public override void ExplicitRefreshData()
    {
    }
  }
}
