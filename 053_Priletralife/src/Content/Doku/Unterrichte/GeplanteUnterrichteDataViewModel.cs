/*
 * Holds the list of planned lessons for one participation and passes menu actions to the
 * controller, then applies the result to Items. Add and duplicate await the controller and append
 * the entry it returns. Delete streams back each removed entry and drops it from Items. Loading
 * replaces Items, clears the selection and then fires the message callback so the owning page can
 * finish. Saving does no work here and reports success.
 */
using System.Collections.ObjectModel;
using Ql;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Dialogs;
using Raldero.Components.Services;
using Raldero.Infrastructure.Messages;
using Raldero.Infrastructure.Trace;
using Priletra.life.Content.Doku.UnterrichtsorganisationDokumentationen.Services;

namespace Priletra.life.Content.Doku.Unterrichte;

public class GeplanteUnterrichteDataViewModel : ListDataItemsViewModel<GeplanterUnterrichtViewModel>, ISupportsTagsList
{
    internal readonly GeplanteUnterrichteDataController Controller;

    /// <summary>Copies the selected entries to other participants (the controller asks which).</summary>
    internal void StartCopyToTn() => Controller.StartCopyToTnAsync(SelectedItems.ToArray(), null);

    public GeplanteUnterrichteDataViewModel(GeplanteUnterrichteDataController controller)
    {
        Controller = controller;
    }

    /// <summary>
    /// A null template starts an empty entry, and StartDuplicate passes the current selection as
    /// the template. Nothing is added when the controller returns null.
    /// </summary>
    internal async void StartAdd(GeplanterUnterrichtViewModel template = null)
    {
        var created = await Controller.StartAddAsync(template);

        if (created != null)
        {
            Items.Add(created);
        }
    }

    internal void StartDuplicate()
    {
        StartAdd(SelectedItem);
    }
    
    internal void StartCopyAsUnterricht()
    {
        SetBusy("Geplanter Unterricht wird übernommen...");
        Controller.StartCopyToUnterricht(SelectedItem);
        ClearBusy();
    }

    internal void StartEdit()
    {
        Controller.StartEditAsync(SelectedItem);
    }

    internal async void StartDelete()
    {
        var toDelete = Controller.StartDeleteAsync(SelectedItems.ToArray());

        // Entries leave Items one at a time as the controller yields them, so only the yielded
        // ones are removed.
        await foreach (var deleted in toDelete)
        {
            Items.Remove(deleted);
        }
    }

    public override async void LoadData(LoadEventMessage data)
    {
        var loaded = await Controller.LoadDataAsync(data);
        // A new collection replaces the old one instead of clearing it in place.
        Items = new ObservableCollection<GeplanterUnterrichtViewModel>(loaded);
        SelectedItem = null;

        // Runs only after Items is replaced and the selection cleared.
        // GeplanteUnterrichteViewModel sets this callback to end its busy state.
        data.Callback();
    }

    public override bool LoadDataRequested(LoadEventMessage data) => true;
    public override bool SaveDataRequested(SaveEventMessage data) => true;
    public override bool SaveData(SaveEventMessage data) => true;

    /// <summary>
    /// The tags are stored on the controller, and this property only forwards to it.
    /// </summary>
    public CategoryDisplayViewModel[] AvailableTags
    {
        get => Controller.AvailableTags;
        set => Controller.AvailableTags = value;
    }
}
