/*
 * Drives the anamnesis page. On the first load it creates one diagnosis controller for the active
 * person and registration, and one DiagnoseArtViewModel for each ErkrankungsartenEnum value; all
 * of these share that controller. Later loads point the shared controller at the person and
 * registration active now, instead of rebuilding the lists. Each load puts the person ID into the
 * message and hands it to every category. Saving asks the categories in turn. The action menu
 * offers one add entry per category, and the command starts the add in the category that matches.
 */
using Raldero.Components.ActionMenu;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Infrastructure.Messages;
using Raldero.Types.Enums;


namespace Priletra.life.Content.MedDat;

public class AnamneseViewModel : NavigationAwareDataViewModelBase, ISupportsActionMenu
{
    public const string ViewPermissionId = "753987B1-C2A7-4C17-8D31-770401CFCBB8";
    public const string EditPermissionId = "4D254F3E-ADCE-402A-9BD1-D6723E16D839";
    public const string DeletePermissionId = "C900C7CB-38BA-4113-B380-A98DF6A5877D";

    /// <summary>
    /// The one controller that every DiagnoseArtViewModel receives. It is assigned only in the
    /// first-load branch, and the else branch of LoadData relies on that earlier assignment.
    /// </summary>
    private Controller.DiagnosenDataController Controller;

    public List<DiagnoseArtViewModel> DiagnoseArten
    {
        get => GetValue<List<DiagnoseArtViewModel>>();
        set => SetValue<List<DiagnoseArtViewModel>>(value);

    }

    public override bool LoadDataRequested(LoadEventMessage data)
    {
        return true;
    }

    public override void LoadData(LoadEventMessage data)
    {
        SetBusy("Diagnosen werden abgerufen...");

        var person = MainModule.TeilnehmerOperations.GetActive();
        var registration = MainModule.TeilnehmerOperations.GetActiveRegistration();

        // A null or empty list marks the first load, so the categories and controller are built
        // here only once.
        if (DiagnoseArten == null || !DiagnoseArten.Any())
        {
            DiagnoseArten = new();

            Controller = new Controller.DiagnosenDataController(person.ID, registration, () => DialogService);

            // Enum.GetValues returns the values in ascending numeric order, so the categories are
            // listed in that order.
            foreach (var art in Enum.GetValues<ErkrankungsartenEnum>())
            {
                var x = new DiagnoseArtViewModel(art, Controller);

                DiagnoseArten.Add(x);
            }
        }
        else
        {
            Controller.ActivateTn(registration);
            Controller.ActivatePerson(person.ID);
        }

        // This overwrites Parameters on the incoming message, and the same message object is then
        // passed to every category.
        data.Parameters = person.ID;
        foreach (var item in DiagnoseArten)
        {
            item.LoadData(data);
        }

        // Each category's LoadData is async void and returns at its first await, so the busy state
        // can clear before the items arrive.
        ClearBusy();
    }

    public override bool SaveDataRequested(SaveEventMessage data)
    {
        return true;
    }

    public override bool SaveData(SaveEventMessage data)
    {
        // This stops at the first category that returns false, and later categories are not asked.
        // DiagnoseArtViewModel.SaveData returns true, so the loop currently runs through every
        // category.
        foreach (var item in DiagnoseArten)
        {
            if (item.SaveData(data) == false)
            {
                return false;
            }
        }
        return true;
    }

    public RelayCommand<ErkrankungsartenEnum> ActionCommand { get; }
    
    private bool ActionCommandCanExecute(ErkrankungsartenEnum art)
    {
        return true;
    }

    private void ActionCommandExecuted(ErkrankungsartenEnum art)
    {
        // After the first load every enum value has a category, so First finds exactly one. The
        // add starts with no template.
        var diagnoseart = DiagnoseArten.First(d => d.DiagnoseArt == art);
        diagnoseart.StartAdd();
    }

    private ActionItemBase[] actionMenuItems;

    public ActionItemBase[] ActionMenuItems => GetActionItems();

    private ActionItemBase[] GetActionItems()
    {
        // The menu is built on first access and then cached. Each entry passes its enum value as
        // the command parameter, and that value reaches ActionCommandExecuted.
        actionMenuItems ??= [
            new ActionItem("Primäre Behinderung hinzufügen...", "symbol-add-small", ActionCommand,ErkrankungsartenEnum.PrimärBehindertenrelevant ),
            new ActionItem("Sekundäre Behinderung hinzufügen...", "symbol-add-small", ActionCommand,ErkrankungsartenEnum.SekundärBehindertenrelevant ),
            new ActionItem("Chronische Erkrankung hinzufügen...", "symbol-add-small", ActionCommand,ErkrankungsartenEnum.ChronischErkrankt ),
            new ActionSeparatorItem(),
            new ActionItem("Weitere Diagnose hinzufügen...", "symbol-add-small", ActionCommand,ErkrankungsartenEnum.WeitereDiagnosen )
            ];
        return actionMenuItems;
    }

    public ActionItemBase[] ContextMenuItems => [];

    public Action<ISupportsActionMenu> UpdateActionMenuItems { get; set; }

    public AnamneseViewModel()
    {
        // The property is get-only, so the command has to be created here. The menu entries
        // capture it when they are built.
        ActionCommand = new RelayCommand<ErkrankungsartenEnum>(ActionCommandExecuted, ActionCommandCanExecute);
    }
}
