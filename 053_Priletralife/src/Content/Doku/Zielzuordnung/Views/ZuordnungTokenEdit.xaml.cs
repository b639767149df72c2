/*
 * Token lookup editor whose popup opens only when its view model asks for it. Setup matches the
 * legacy editor, but it also passes ShowPopupInternal and ClosePopup to the view model as
 * callbacks. CanShowPopupCore returns a flag that is true only while ShowPopupInternal runs, so
 * other attempts to open the popup are refused.
 */
using System.Windows;
using Priletra.life.Content.Doku.Zielzuordnung.Models;
using Priletra.life.Content.Doku.Zielzuordnung.ViewModels;
using Priletra.life.Controls;
using Raldero.Components.Editors;

namespace Priletra.life.Content.Doku.Zielzuordnung.Views
{
  /// <summary>
  /// Interaction logic for ZuordnungTokenEdit.xaml
  /// </summary>
  public partial class ZuordnungTokenEdit : LookUpEdit
  {
    private readonly ZuordnungTokenEditViewModel ViewModel;
    /// <summary>
    /// True only during ShowPopupInternal; it is read by CanShowPopupCore.
    /// </summary>
    private bool CanShowPopupOverride;

    public ZuordnungTokenEdit()
    {
      InitializeComponent();
      ViewModel = (ZuordnungTokenEditViewModel)FindResource("ViewModel");

      if (DataContext is IZuordnungableItem item)
      {
        ViewModel.Initialize(item, ShowPopupInternal, ClosePopup);
      }
      DataContextChanged += OnDataContextChanged;
    }
    private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      if (!Equals(e.NewValue, e.OldValue))
      {
        if (DataContext is IZuordnungableItem item)
        {
          ViewModel.Initialize(item, ShowPopupInternal, ClosePopup);
        }
      }
    }

    private void ShowPopupInternal()
    {
      // The flag is raised just for the ShowPopup call and lowered right after it, so the popup's
      // permission check passes only for this request.
      CanShowPopupOverride = true;
      ShowPopup();
      CanShowPopupOverride = false;
    }

    protected override bool CanShowPopupCore() => CanShowPopupOverride;

    protected override void AcceptPopupValue()
    {
      base.AcceptPopupValue();
      ViewModel.AcceptChanges();
    }
  }
}
