/*
 * Drives the vaccinations page. On the first load it creates the ImpfungenDataViewModel with a
 * controller for the active person and registration; later loads point that controller at the ones
 * active now. Each load puts the person ID into the message and hands it to the list. A single
 * command takes the strings ADD, EDIT and DELETE and forwards them to the list. The action menu
 * offers only ADD, and saving is delegated to the list.
 */
using Raldero.Components.ActionMenu;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Infrastructure.Messages;

namespace Priletra.life.Content.MedDat;

public class ImpfungenViewModel : NavigationAwareDataViewModelBase, ISupportsActionMenu
{
    public const string ViewPermissionId = "765D6360-465B-4795-A0DF-93592820911A";
    public const string EditPermissionId = "2880F9B9-86CB-4267-9FFD-C2FDA9CEDEA0";
    public const string DeletePermissionId = "27CE9161-54E4-4B05-A5FB-CCE2215E4741";

    public ImpfungenDataViewModel Data
    {
        get => GetValue<ImpfungenDataViewModel>();
        set => SetValue<ImpfungenDataViewModel>(value);
    }

    public RelayCommand<string> ActionCommand { get; }

    /// <summary>
    /// The strings must match those in ActionCommandCanExecute. Any other parameter throws
    /// NotImplementedException.
    /// </summary>
    private void ActionCommandExecuted(string parameter)
    {
        switch (parameter)
        {
            case "ADD":
                Data.StartAdd();
                break;
            case "EDIT":
                Data.StartEdit();
                break;
            case "DELETE":
                Data.StartDelete();
                break;
            default:
                throw new NotImplementedException();
        }
    }

    private bool ActionCommandCanExecute(string parameter)
    {
        // DELETE is enabled by either a multi-selection or a single selection, matching the branch
        // StartDelete takes in the list.
        return parameter switch
        {
            "ADD" => true,
            "EDIT" => Data.SelectedItem != null,
            "DELETE" => Data.SelectedItems.Any() || Data.SelectedItem != null,
            _ => false,
        };
    }
    /// <summary>
    /// The list and its controller are built on the first load for the active person and
    /// registration (as the anamnesis does); later loads repoint the controller at the ones
    /// active now.
    /// </summary>
    public override void LoadData(LoadEventMessage data)
    {
        var person = MainModule.TeilnehmerOperations.GetActive();
        var registration = MainModule.TeilnehmerOperations.GetActiveRegistration();
        if (Data == null)
        {
            // The controller receives a lambda rather than the service itself, so DialogService is
            // read each time the lambda is called.
            Data = new ImpfungenDataViewModel(new Controller.ImpfungenDataController(person.ID, registration, () => DialogService));
        }
        else
        {
            Data.Controller.ActivateTn(registration);
            Data.Controller.ActivatePerson(person.ID);
        }
        // Navigating to the page loads without a message (NavigatedTo passes null).
        data ??= new LoadEventMessage();
        // This overwrites any parameters the message carried. The list then passes the same
        // message to its controller unchanged.
        data.Parameters = person.ID;
        Data.LoadData(data);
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
        // The result is the list's, and ImpfungenDataViewModel.SaveData returns true.
        return Data.SaveData(data);
    }

    private ActionItemBase[] actionMenuItems;

    public ActionItemBase[] ActionMenuItems => GetActionItems();

    private ActionItemBase[] GetActionItems()
    {
        // The menu is built once and cached. It contains only ADD; EDIT and DELETE are not offered
        // in this menu.
        actionMenuItems ??= [
            new ActionItem("Impfung hinzufügen...", "symbol-add-small", ActionCommand, "ADD")
            ];
        return actionMenuItems;
    }

    public ActionItemBase[] ContextMenuItems => [];

    public Action<ISupportsActionMenu> UpdateActionMenuItems { get; set; }

    public ImpfungenViewModel()
    {
        // The property is get-only, so the command has to be created here, before the menu
        // captures it.
        ActionCommand = new RelayCommand<string>(ActionCommandExecuted, ActionCommandCanExecute);
    }
}
