/*
 * Contract edit page that builds its view model from contract number, version and title, and
 * optionally a page mode. It reports full rights and starts loading through the view model. On
 * save it writes through the view model unless cancelled, then requests reloads of both contract
 * list page types. A failed save shows an error dialog whose choice decides ignore, cancel or
 * retry.
 */
using Raldero.Components;

using Priletra.life.Content.Seltania.Verträge.ViewModels;

namespace Priletra.life.Content.Seltania.Verträge;

public partial class VertragBearbeitenPage : BasePage
{
    public const String ClassicPageName = "VertragBearbeitenPage";

    public VertragBearbeitenPage()
    {
        ViewModel = new ViewModels.VertragBearbeitenPageViewModel();
        DataContext = ViewModel;
        InitializeComponent();
    }

    public VertragBearbeitenPage(Int32 vertragsNr, Int32 version, String title)
    {
        ViewModel = new ViewModels.VertragBearbeitenPageViewModel(vertragsNr, version, title);
        DataContext = ViewModel;
        InitializeComponent();
    }

    /// <summary>
    /// Mode is set after the chained constructor has already run InitializeComponent, so bindings
    /// see the default mode first and then the change.
    /// </summary>
    public VertragBearbeitenPage(Int32 vertragsNr, Int32 version, String title, VertragPageModes mode)
        : this(vertragsNr, version, title)
    {
        ViewModel.Mode = mode;
    }
    public ViewModels.VertragBearbeitenPageViewModel ViewModel { get; set; }

    public static Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(String Pagename, Boolean RightsGuard) {
      return Raldero.Types.Enums.PageRightZuständigkeitart.voll;
    }
    public override Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(Boolean ChangeRights) => Raldero.Types.Enums.PageRightZuständigkeitart.voll;

    protected override Boolean LoadDataAsyncBegin(Object Argument)
    {
        ViewModel.StartLoadData();
        return true;
    }

    protected override Boolean SaveData(Boolean cancel, Boolean closing = false)
    {
        // The loop exists only for retry: each pass repeats the save and the reloads until one
        // returns.
        while (true) {
            try {
                if (!cancel) {
                    ViewModel.SaveData();
                }
                // Two distinct types share this name, one in Priletra.life and one in this
                // namespace, so both are requested. This also runs when cancel is true.
                MustReload<Priletra.life.VerträgePage>();
                MustReload<VerträgePage>();
                return true;
            }
            catch (Exception e)
            {
                // Any result other than the three handled below leaves the switch without
                // returning, so the loop tries the save again just as retry does.
                switch (Raldero.Components.Dialogs.Msg.Show(Priletra.life.Resources.Strings.SaveErrorMessageDialogTilte,
                            Priletra.life.Resources.Strings.SaveErrorMessageTitle,
                            Priletra.life.Resources.Strings.SaveErrorMessageIgnoreCancelRetry,
                            Raldero.Components.Dialogs.MsgButtons.Buttons1_1, Raldero.Components.Dialogs.MsgIcons.Error, Raldero.Components.Dialogs.MsgResult.Button2, e)) {
                    case Raldero.Components.Dialogs.MsgResult.Button1: //ignore
                        return true;
                    case Raldero.Components.Dialogs.MsgResult.Button2: //cancel
                        return false;
                    case Raldero.Components.Dialogs.MsgResult.Button3: //retry
                        break;
                }
            }
        }
    }
}
