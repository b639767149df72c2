/*
 * A list of activity entries that hands every user action to the TätigkeitenDataController passed
 * into the constructor. Add and delete update Items with what the controller returns, and load
 * replaces Items and then runs the message's callback. Save only reports success and does no work
 * itself.
 */
using System.Collections.ObjectModel;
using Priletra.life.Content.Doku.Praktika.Controller;
using Priletra.life.emawUi;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Infrastructure.Messages;

namespace Priletra.life.Content.Doku.Praktika.ViewModels;

public class TätigkeitenDataViewModel : ListDataItemsViewModel<TätigkeitViewModel>, ISupportsTagsList
{
    /// <summary>
    /// Read-only and set once in the constructor; every action depends on it.
    /// </summary>
    internal readonly TätigkeitenDataController Controller;

    /// <summary>Copies the selected entries to other participants (the controller asks which).</summary>
    internal void StartCopyToTn() => Controller.StartCopyToTnAsync(SelectedItems.ToArray(), null);
        
    public TätigkeitenDataViewModel(TätigkeitenDataController controller)
    {
        this.Controller = controller;
    }

    /// <summary>
    /// When the controller returns null, nothing is added to Items.
    /// </summary>
    internal async void StartAdd(TätigkeitViewModel template = null)
    {
        var entry = await Controller.StartAddAsync(template);
        if (entry != null)
        {
            Items.Add(entry);
        }
    }

    /// <summary>
    /// Uses the selected item as the template for a new entry. With no selection the template is
    /// null, which makes this the same as a plain add.
    /// </summary>
    internal void StartDuplicate()
    {
        StartAdd(SelectedItem);
    }
        
    public void StartCopyToDoku()
    {
        Controller.StartCopyToDoku(SelectedItem);
    }

    internal void StartEdit()
    {
        Controller.StartEditAsync(SelectedItem);
    }
        
    internal async void StartDelete()
    {
        // Each entry is removed as the controller yields it, so only entries the controller hands
        // back leave the list.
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

    internal void StartSendEmawMessage(EmawSendTypes sendType)
    {
        Controller.StartSendEmawMessage(SelectedItem, sendType);
    }

    /// <summary>
    /// Items is replaced with a new collection rather than refilled. Callback then tells the caller
    /// that loading has finished.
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

    /// <summary>
    /// The tags live on the controller, not in this view model.
    /// </summary>
    public CategoryDisplayViewModel[] AvailableTags
    {
        get => Controller.AvailableTags;
        set => Controller.AvailableTags = value;
    }
}
