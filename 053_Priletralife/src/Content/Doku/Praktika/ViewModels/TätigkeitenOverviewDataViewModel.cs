/*
 * The same kind of activity list as in the per-participant view, but its controller is not passed
 * in. TätigkeitenOverviewViewModel assigns a new controller on every load. Add, delete and load
 * update Items from the controller's results, while save does nothing and returns true.
 */
using System.Collections.ObjectModel;
using Priletra.life.Content.Doku.Praktika.Controller;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Infrastructure.Messages;

namespace Priletra.life.Content.Doku.Praktika.ViewModels;

public class TätigkeitenOverviewDataViewModel : ListDataItemsViewModel<TätigkeitViewModel>, ISupportsTagsList
{
    /// <summary>
    /// Null until the owning view assigns it, so actions and loads work only after that has
    /// happened.
    /// </summary>
    internal TätigkeitenOverviewDataController Controller;

    public TätigkeitenOverviewDataViewModel()
    {
    }

    /// <summary>
    /// A null result from the controller leaves Items unchanged.
    /// </summary>
    internal async void StartAdd(TätigkeitViewModel template = null)
    {
        var entry = await this.Controller.StartAddAsync(template);
        if (entry != null)
        {
            Items.Add(entry);
        }
    }

    /// <summary>
    /// Adds a new entry using the selected item as its template; with no selection this is a plain
    /// add.
    /// </summary>
    internal void StartDuplicate()
    {
        StartAdd(SelectedItem);
    }

    internal void StartEdit()
    {
        Controller.StartEditAsync(SelectedItem);
    }

    /// <summary>
    /// Only the entries yielded by the controller are removed, one at a time.
    /// </summary>
    internal async void StartDelete()
    {
        await foreach (var entry in Controller.StartDeleteAsync(SelectedItems.ToArray()))
        {
            Items.Remove(entry);
        }
    }

    internal async void StartAddTermin()
    {
        await Controller.StartAddReminderAppointment(SelectedItem);
    }

    internal void StartCreateDocument()
    {
        Controller.StartCreateDocument(SelectedItem);
    }

    /// <summary>
    /// Replaces Items as a whole, then calls the callback that the owning view put on the message.
    /// </summary>
    public override async void LoadData(LoadEventMessage data)
    {
        var items = await Controller.LoadDataAsync(data);
        Items = new ObservableCollection<TätigkeitViewModel>(items);
        data.Callback();
    }

    public override bool LoadDataRequested(LoadEventMessage data) => true;
    public override bool SaveDataRequested(SaveEventMessage data) => true;

    public override bool SaveData(SaveEventMessage data) => true;

    public CategoryDisplayViewModel[] AvailableTags
    {
        // Returns null while no controller has been assigned yet, so bindings can read the tags
        // before the first load.
        get => Controller?.AvailableTags;
        set => Controller.AvailableTags = value;
    }
}
