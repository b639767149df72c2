/*
 * Code-behind for the goals page: it creates ZielePageViewModel and reports Teilnahmeverlauf as
 * its responsibility type, whatever arguments it receives.
 */
using Raldero.Types.Enums;

using Priletra.life.Managers.Rechte;

namespace Priletra.life.Ziele;

public partial class ZielePage : Content.Doku.EntryBasePage
{
    public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard) => PageRightZuständigkeitart.Teilnahmeverlauf;

    public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights) => PageRightZuständigkeitart.Teilnahmeverlauf;

    protected override Content.Doku.EntryBasePageViewModelBase CreateViewModel()
    {
        return new Content.Ziele.ZielePageViewModel();
    }

    protected override void InitializeComponentAction() => InitializeComponent();

    /// <summary>
    /// Saves the current view only when not cancelled; returns true in both cases, including when
    /// closing.
    /// </summary>
    protected override bool SaveData(bool Cancel, bool Closing = false)
    {
        if (!Cancel)
            ViewModel.SaveCurrentView();

        return true;
    }

    public ZielePage()
    {
    }
}
