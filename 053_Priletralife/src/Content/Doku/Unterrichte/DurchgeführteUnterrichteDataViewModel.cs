/*
 * Keeps the list of carried-out lessons for the active participant in step with a controller that
 * does all loading, adding, editing, deleting, copying and loading of linked services. The
 * constructor registers a callback on the controller, so each completed synchronisation merges the
 * affected items into Items and updates the sync-error flag and text. LoadData replaces the whole
 * collection and clears the selection before it invokes the message's callback. The save hooks
 * return true without doing any work.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Ql;
using Raldero.Infrastructure.BaseClasses;
using Ql.Comm;
using Priletra.life.Content.Doku.Interfaces;
using Priletra.life.Content.Doku.Shared;
using Priletra.life.Content.Doku.Zielzuordnung.ViewModels;
using Raldero.Infrastructure.Messages;
using Priletra.life.Managers;
using System;

namespace Priletra.life.Content.Doku.Unterrichte
{
  public class DurchgeführteUnterrichteDataViewModel : ListDataItemsViewModel<DurchgeführterUnterrichtViewModel>, ISupportsTagsList
  {
    /// <summary>
    /// Holds the controller for all data operations; the page view model also reaches it to rebind
    /// to another participant.
    /// </summary>
    internal readonly DurchgeführteUnterrichteDataController Controller;

    /// <summary>Copies the selected entries to other participants (the controller asks which).</summary>
    internal void StartCopyToTn() => Controller.StartCopyToTnAsync(SelectedItems.ToArray(), null);

    public DurchgeführteUnterrichteDataViewModel(DurchgeführteUnterrichteDataController controller)
    {
      this.Controller = controller;
      // Without this registration, synchronisation results would never reach Items or the error
      // properties.
      this.Controller.SynchonisationCompletedCallback = SynchonisationCompleted;
    }

    /// <summary>
    /// The flag lives on the controller, which decides whether linked services are loaded; setting
    /// it reapplies them to the current items.
    /// </summary>
    public bool IsLinkedLeistungColumnVisible
    {
      get => this.Controller.LoadLinkedLeistungen;

      set
      {
        this.Controller.LoadLinkedLeistungen = value;
        this.IsLinkedLeistungColumnVisibleChanged();
      }
    }

    private void IsLinkedLeistungColumnVisibleChanged()
    {
      // Only items that implement ISupportsLinkedLeistung are handed over.
      this.Controller.ApplyLeistungenAsync(this.Items.OfType<ISupportsLinkedLeistung>().ToArray());
    }

   public bool HasAwSyncErrors
    {
      get => GetValue<bool>();
      set => SetValue(value);
    }

    public string AwSyncErrorDetails
    {
      get => GetValue<string>();

      set => SetValue(value);
    }

    /// <summary>
    /// A null result from the controller leaves Items unchanged; StartDuplicate passes the selected
    /// item as the template.
    /// </summary>
    internal async void StartAdd(DurchgeführterUnterrichtViewModel template = null)
    {
      DurchgeführterUnterrichtViewModel item = await this.Controller.StartAddAsync(template, null);

      if (item is not null)
      {
        this.Items.Add(item);
      }
    }

    internal void StartDuplicate()
    {
      this.StartAdd(this.SelectedItem);
    }

    internal void StartEdit()
    {
      Controller.StartEditAsync(this.SelectedItem, null);
    }

    internal async void StartDelete()
    {
      // Each entry is removed as the controller yields it, so a partly completed delete still
      // removes the entries deleted so far.
      await foreach (DurchgeführterUnterrichtViewModel item in Controller.StartDeleteAsync(SelectedItems.ToArray(), null))
      {
        Items.Remove(item);
      }
    }

    public override async void LoadData(LoadEventMessage data)
    {
      DurchgeführterUnterrichtViewModel[] items = await this.Controller.LoadDataAsync(data);
      // The collection is replaced rather than cleared, and the selection is reset so no selected
      // item is left that is missing from the new list.
      this.Items = new ObservableCollection<DurchgeführterUnterrichtViewModel>(items);
      this.SelectedItem = null;
      // Runs after Items is in place, so the page can refresh what depends on the data.
      data.Callback();
    }

    public override bool LoadDataRequested(LoadEventMessage data)
    {
      return true;
    }

    public override bool SaveDataRequested(SaveEventMessage data)
    {
      return true;
    }

    public override bool SaveData(SaveEventMessage data)
    {
      return true;
    }

    public CategoryDisplayViewModel[] AvailableTags
    {
      get => this.Controller.AvailableTags;

      set => this.Controller.AvailableTags = value;
    }

    void SynchonisationCompleted(DurchgeführterUnterrichtViewModel[] syncAffectedItems, UnterrichteSyncResult awSyncResult)
    {
      AppendItems(syncAffectedItems);

      HasAwSyncErrors = awSyncResult.HasAwError;
      // The error text is only read when there are errors; otherwise it is reset to null.
      AwSyncErrorDetails = HasAwSyncErrors ? awSyncResult.AwError.GetErrorText() : null;
    }

    /// <summary>
    /// Merges by Id. Example: Items holds 1 and 2, and sync returns 2 (changed) and 3 (Geloescht).
    /// Then 2 is replaced by the new object, 3 is not added, and the result is 1 and the new 2.
    /// </summary>
    void AppendItems(DurchgeführterUnterrichtViewModel[] items)
    {
      foreach (DurchgeführterUnterrichtViewModel item in items)
      {
        // vorhandenes Element entfernen
        DurchgeführterUnterrichtViewModel old = Items.FirstOrDefault(x => x.Id == item.Id);

        if (old is not null)
        {
          Items.Remove(old);
        }

        // Deleted items are dropped after their old entry is removed, so they disappear from the
        // list.
        if (!item.TechDaten.Geloescht)
        {
          Items.Add(item);
        }
      }
    }
  }
}
