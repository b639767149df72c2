/*
 * Hosts the activities overview as an entry page. It gives the base page its view model and XAML
 * loading. It reloads the current view whenever the participant filter list reports that it has
 * finished loading.
 */
using System;
using System.Windows;

using Priletra.life.Content.Workbench;
using Priletra.life.Content.Doku.Praktika.ViewModels;

using Raldero.Infrastructure.Messages;

namespace Priletra.life.Content.Doku.Praktika.Views
{
  /// <summary>
  /// Interaction logic for TätigkeitenOverviewPage.xaml
  /// </summary>
  public partial class TätigkeitenOverviewPage : EntryBasePage
  {
    public TätigkeitenOverviewPage() : base()
    {
      // The weak handler keeps the filter list from holding the page alive. The event is found by
      // the name "ListLoadedComplete" at runtime, so renaming the event breaks this only when it
      // runs.
      WeakEventManager<TnFilterListe, TnFilterListe.ListLoadedEventArgs>.AddHandler(TeilnehmerFilter.TnFilterListe, "ListLoadedComplete", new EventHandler<TnFilterListe.ListLoadedEventArgs>(TnFilterChanged));
    }

    private void TnFilterChanged(object? sender, TnFilterListe.ListLoadedEventArgs e)
    {
      // Tags the reload as a filter change, with this page as the sender.
      ViewModel.RefreshCurrentView(new LoadEventMessage(this, LoadReasons.FilterChanged));
    }

    protected override EntryBasePageViewModelBase CreateViewModel() => new TätigkeitenOverviewPageViewModel();

    protected override void InitializeComponentAction() => InitializeComponent();
  }
}
