/*
 * Holds the diagnoses of one disease category and routes add, edit and delete through the
 * controller it shares with the other categories. Loading wraps the category in a
 * DiagnoseLoadParameter, fetches the items through the controller, replaces Items, and then calls
 * the message callback. An add appends the item the controller returns, and a delete removes each
 * item the controller yields. AnamneseViewModel calls LoadData directly, and both Requested
 * methods here return false.
 */
using System.Collections.ObjectModel;

using Priletra.life.Content.Personen.MedDat.Models;
using Priletra.life.Enumerations;

using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Infrastructure.Messages;
using Raldero.Types.Enums;

namespace Priletra.life.Content.MedDat;

public class DiagnoseArtViewModel : ListDataItemsViewModel<DiagnoseViewModel>
{
    internal readonly Controller.DiagnosenDataController Controller;

    public ErkrankungsartenEnum DiagnoseArt
    {
        get => GetValue<ErkrankungsartenEnum>();
        set => SetValue(value);

    }

    public string DiagnoseArtString
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    public RelayCommand<string> ActionCommand
    {
        get => GetValue<RelayCommand<string>>();
        set => SetValue(value);
    }

    /// <summary>
    /// The strings must match those in ActionCommandCanExecute. Any other parameter throws
    /// NotImplementedException.
    /// </summary>
    private void ActionCommandExecuted(string parameter)
    {
        switch (parameter)
        {
            case "ADD":
                StartAdd();
                break;
            case "EDIT":
                StartEdit();
                break;
            case "DELETE":
                StartDelete();
                break;
            default:
                throw new NotImplementedException();
        }
    }

    private bool ActionCommandCanExecute(string parameter)
    {
        // DELETE is enabled by either a multi-selection or a single selection, matching the branch
        // StartDelete takes.
        return parameter switch
        {
            "ADD" => true,
            "EDIT" => SelectedItem != null,
            "DELETE" => SelectedItems.Any() || SelectedItem != null,
            _ => false,
        };
    }

    /// <summary>
    /// The add is tagged with this category through DiagnoseArt. A null result from the controller
    /// adds nothing to Items.
    /// </summary>
    internal async void StartAdd(DiagnoseViewModel template = null)
    {
        var newItem = await Controller.StartAddAsync(template, DiagnoseArt);

        if (newItem != null)
        {
            Items.Add(newItem);
        }
    }

    internal void StartEdit()
    {
        Controller.StartEditAsync(SelectedItem);
    }

    /// <summary>
    /// A multi-selection takes precedence over SelectedItem. ToArray copies the selection before
    /// items are removed from Items.
    /// </summary>
    internal async void StartDelete()
    {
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

    public DiagnoseArtViewModel(ErkrankungsartenEnum diagnoseArt, Controller.DiagnosenDataController controller)
    {
        Controller = controller;
        ActionCommand = new RelayCommand<string>(ActionCommandExecuted, ActionCommandCanExecute);

        DiagnoseArt = diagnoseArt;
        DiagnoseArtString = EnumFunctions.GetEmawEnumDescription(DiagnoseArt, true);
    }

    public override async void LoadData(LoadEventMessage data)
    {
        // The new message keeps the publisher and reason but carries the category parameter. The
        // person ID that the parent placed in data.Parameters is therefore not passed on.
        DiagnoseLoadParameter loadParameter = new DiagnoseLoadParameter(DiagnoseArt);

        LoadEventMessage evt = new LoadEventMessage(data.Publisher, data.PublishReason, loadParameter);

        var items = await Controller.LoadDataAsync(evt);

        // Items is replaced, not cleared, so bindings receive a new collection.
        Items = new ObservableCollection<DiagnoseViewModel>(items);

        // The callback runs only after the new items are in place.
        data.Callback?.Invoke();
    }

    public override bool LoadDataRequested(LoadEventMessage data)
    {
        return false;
    }

    public override bool SaveDataRequested(SaveEventMessage data)
    {
        return false;
    }

    public override bool SaveData(SaveEventMessage data)
    {
        return true;
    }

    public void SetItems(IEnumerable<DiagnoseViewModel> items)
    {
        Items = new ObservableCollection<DiagnoseViewModel>(items);
    }
}
