/*
 * A vaccination list backed by the ImpfungenDataController given at construction. Add, edit and
 * delete go through the controller, and Items is updated afterwards. Loading passes the message on
 * unchanged, replaces Items, clears the selection and then calls the callback.
 */
using System.Collections.ObjectModel;

using Raldero.Components.Commands;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Infrastructure.Messages;

namespace Priletra.life.Content.MedDat;

public class ImpfungenDataViewModel(Controller.ImpfungenDataController controller)
    : ListDataItemsViewModel<ImpfungViewModel>
{
    internal readonly Controller.ImpfungenDataController Controller = controller;

    /// <summary>
    /// A null result from the controller adds nothing to Items.
    /// </summary>
    internal async void StartAdd(ImpfungViewModel template = null)
    {
        var newItem = await Controller.StartAddAsync(template);

        if (newItem != null)
        {
            Items.Add(newItem);
        }
    }

    internal void StartEdit()
    {
        Controller.StartEditAsync(SelectedItem);
    }

    internal async void StartDelete()
    {
        // A multi-selection takes precedence over SelectedItem. ToArray copies the selection
        // before items are removed.
        if (SelectedItems.Any())
        {
            await foreach (var item in Controller.StartDeleteAsync(SelectedItems.ToArray()))
            {
                Items.Remove(item);
            }
        }
        else
        {
            await foreach (var item in Controller.StartDeleteAsync([SelectedItem]))
            {
                Items.Remove(item);
            }
        }
    }

    public override async void LoadData(LoadEventMessage data)
    {
        var items = await Controller.LoadDataAsync(data);

        Items = new ObservableCollection<ImpfungViewModel>(items);
        // Clearing the selection disables EDIT in ImpfungenViewModel until the user picks an item
        // again.
        SelectedItem = null;

        // The callback runs only after Items has been replaced.
        data.Callback?.Invoke();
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
        // This always reports success and makes no changes itself.
        return true;
    }
}
