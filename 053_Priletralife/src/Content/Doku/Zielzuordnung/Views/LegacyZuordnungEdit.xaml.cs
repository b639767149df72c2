/*
 * Lookup editor for the classic assignment mode. It takes its view model from the XAML resource
 * "ViewModel" and initializes it with the data context whenever that context is an
 * IZuordnungableItem, both at construction and on each context change. Opening the popup asks the
 * view model to load data as a user request, and accepting the popup value commits the view
 * model's changes after the base acceptance.
 */
using System.Windows;
using Priletra.life.Content.Doku.Zielzuordnung.Models;
using Priletra.life.Content.Doku.Zielzuordnung.ViewModels;
using Priletra.life.Controls;
using Raldero.Infrastructure.Messages;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Editors;

namespace Priletra.life.Content.Doku.Zielzuordnung.Views
{
  /// <summary>
  /// Interaction logic for LegacyZuordnungEdit.xaml
  /// </summary>
  public partial class LegacyZuordnungEdit : LookUpEdit
  {
    private readonly ZielZuordnungEditViewModel ViewModel;

    public LegacyZuordnungEdit()
    {
      InitializeComponent();
      ViewModel = (ZielZuordnungEditViewModel)FindResource("ViewModel");

      // Covers a data context that is already set at construction; later changes are handled by
      // OnDataContextChanged.
      if (DataContext is IZuordnungableItem item)
      {
        ViewModel.Initialize(item);
      }
      DataContextChanged += OnDataContextChanged;
    }
    private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      // The view model is initialized again only when the context really changes.
      if (!Equals(e.NewValue, e.OldValue))
      {
        if (DataContext is IZuordnungableItem item)
        {
          ViewModel.Initialize(item);
        }
      }
    }

    protected override void BeforePopupOpened()
    {
      base.BeforePopupOpened();
      ViewModel.RequestLoadDataAsync(new LoadEventMessage(this, Raldero.Infrastructure.Messages.LoadReasons.UserRequest));
    }

    protected override void AcceptPopupValue()
    {
      base.AcceptPopupValue();
      ViewModel.AcceptChanges();
    }
  }
}
