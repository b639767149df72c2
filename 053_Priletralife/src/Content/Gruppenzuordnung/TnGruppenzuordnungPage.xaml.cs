/*
 * Provides the page code for assigning a participant to groups, with the logic delegated to a view
 * model. The constructor creates that view model and makes it the DataContext. The page's action
 * menu mixes its own save and cancel entries with commands from the view model. Loading runs
 * entirely in LoadDataAsyncBegin, and the background step does nothing. Saving goes through the
 * view model's Save.
 */
using Raldero.Infrastructure.Attributes;
using Raldero.Infrastructure.Messages;
using Raldero.Types.Enums;
using Priletra.life.Content.Gruppenzuordnung.Models;
using Priletra.life.Content.Gruppenzuordnung.ViewModels;
using Priletra.life.Resources;
using System.Windows.Controls;
using System.Windows.Input;
using static Raldero.Components.Dialogs.Msg;
using static Priletra.Navigator.BasePageCore.Icons;
using static Priletra.Navigator.BasePageCore.IconColors;

namespace Priletra.life.Content.Gruppenzuordnung;

[Permission("TeilnehmerGruppenzuordnungsPage")]
public partial class TnGruppenzuordnungPage : BasePage
{
    /// <summary>
    /// These are static fields, so one command object serves every instance of the page, with this
    /// page type as its owner.
    /// </summary>
    public static RoutedCommand AddAssignmentCommand = new("Gruppe_ADD", typeof(TnGruppenzuordnungPage));
    public static RoutedCommand DeleteAssignmentCommand = new("Gruppe_DEL", typeof(TnGruppenzuordnungPage));
    private readonly TnGruppenzuordnungPageViewModel viewModel;

    public TnGruppenzuordnungPage()
    {
        viewModel = new();
        // The DataContext is assigned before InitializeComponent, so bindings created while the
        // XAML loads already resolve against the view model.
        DataContext = viewModel;

        InitializeComponent();
    }

    public static string getTitle(params object[] Params) => "Gruppenzuordnung";

    /// <summary>
    /// Both this static overload and the instance override ignore their arguments and always report
    /// participant read-write responsibility.
    /// </summary>
    public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard) =>
        PageRightZuständigkeitart.TeilnehmerReadWriteRight;

    public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights) =>
        PageRightZuständigkeitart.TeilnehmerReadWriteRight;

    protected override void ActivateActionMenu()
    {
        AddMenuItem(CloseAndSaveActionMenu, Strings.CloseAndSaveActionMenu, IconSave, false, ReadOnly, Error);
        AddMenuItem(CancelActionMenu, Strings.CloseWithoutSaveActionMenu, IconClose, false, Green, Error);

        // The last three entries run view model commands rather than page handlers.
        AddMenuItem(viewModel.AddGruppenzuweisungCommand, "Gruppe zuweisen", IconTnGruppeZuordnung, true, MenuEntry,
            Error);
        AddMenuItem(viewModel.GoToGruppenCommand, "Tn-Gruppen konfigurieren", IconEdit, true, MenuIcons, Error);
        AddMenuItem(viewModel.EditFieldsCommand, "Einstellungen für die Merkmale", IconEdit, false, ReadOnly, Error);
    }

    protected override bool LoadDataAsyncBegin(object Argument)
    {
        // The page's participant, registration and read-only flags are packed into
        // GruppenzuordnungPageParams and sent to the view model as a load message for a modal
        // view, on the calling thread.
        viewModel.LoadData(new LoadEventMessage(
            this,
            LoadReasons.ForModalView,
            new GruppenzuordnungPageParams(TnData, ActiveRegistration, ReadonlyTvStatus, IsReadOnly))
        );

        return true;
    }

    /// <summary>
    /// There is nothing left to do in the background, so this returns null.
    /// </summary>
    protected override object? LoadDataAsync(
        System.ComponentModel.BackgroundWorker worker,
        object Argument,
        ref bool Close) => null;

    /// <summary>
    /// No partial progress is reported.
    /// </summary>
    protected override void LoadDataAsyncPartial(
        System.ComponentModel.BackgroundWorker worker,
        object PartialLoadedData,
        int PercentageLoaded) { }

    protected override bool LoadDataAsyncComplete(
        System.ComponentModel.BackgroundWorker worker,
        object Argument,
        object? LoadedData,
        System.Exception? Exception,
        bool Canceled)
    {
        // On a load error the user chooses. RETRY clears the view model's busy state and then
        // returns true, CANCEL returns false, and OK or any other result also returns true.
        if (Exception != null)
        {
            switch (Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden,
                Raldero.Components.Dialogs.MsgButtons.OK_RETRY_Cancel,
                Raldero.Components.Dialogs.MsgIcons.ERROR, Raldero.Components.Dialogs.MsgResult.RETRY,
                Exception))
            {
                case Raldero.Components.Dialogs.MsgResult.RETRY:
                    viewModel.ClearBusy();

                    break;

                case Raldero.Components.Dialogs.MsgResult.CANCEL:
                    return false;
            }
        }

        return true;
    }

    /// <summary>
    /// The save path delegates to the view model's Save; the cancel path returns without saving.
    /// </summary>
    protected override bool SaveData(bool Cancel, bool Closing = false) => Cancel || viewModel.Save();
}
