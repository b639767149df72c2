/*
 * Defines the goals page: its responsibility type, object prefix, view permissions and the two
 * hamburger-menu entries that navigate to the schedule view and the qualification-goal view.
 */
using Raldero.Infrastructure.Security;
using Raldero.Types.Enums;

using Priletra.life.Content.Doku;
using Priletra.life.Managers.Permissions;
using Priletra.life.Ziele;

namespace Priletra.life.Content.Ziele;

public class ZielePageViewModel : EntryBasePageViewModelBase
{
    public const string PageViewPermissionId = "C2B91FDC-47D6-445F-A57F-FCE90D0EC5EA";

    public const string ClassicPageName = "ZielePage";

    public override PageRightZuständigkeitart Zuständigkeitsart => PageRightZuständigkeitart.Teilnahmeverlauf;

    /// <summary>
    /// The prefix reuses ClassicPageName, which matches the name of the ZielePage class.
    /// </summary>
    public override string ObjectPrefix => ClassicPageName;

    public override ViewPermission[] GetViewPermissions()
    {
        // The page uses the schedule view's permissions, taken from PermissionManager.
        return PermissionManager.GetTnAblaufplanungViewPermissions();
    }

    public override IList<Raldero.Components.HamburgerMenu.IHamburgerMenuItem>? InitializeMenuItems()
    {
        // Both entries pass this page view model as the navigation parameter; TnAblaufplanungView
        // casts it to EntryBasePageViewModelBase and keeps it as its view model's Parent.
        return [

            new Raldero.Components.HamburgerMenu.NavigationItem("Ablaufplanung")
            {
                Glyph = "milestone",

                NavigationTarget = typeof(TnAblaufplanungView),

                NavigationTargetParameter = this,

                Description = "Planungsschritte und Ziele",

                ToolTipText = "Methodisch-didaktische Planungsschritte und Ziele"
            },

            new Raldero.Components.HamburgerMenu.NavigationItem("Qualifizierungsziel")
            {
                Glyph = "certificate-filled",

                NavigationTarget = typeof(QualifizierungszielView),

                NavigationTargetParameter = this,

                Description = "Maßnahmespezifische Zielvorgaben",

                ToolTipText = "Maßnahmespezifische Zielvorgaben (insb. BvB, abH, AsA)",
            }

        ];
    }
}
