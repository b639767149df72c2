/*
 * Page model for the activity view in Team scope with the PraktikaPage prefix. It asks for no
 * extra view permissions and offers one menu entry that opens TätigkeitenView with this page model
 * as its navigation parameter.
 */
using Priletra.life.Content.Doku.Praktika.Views;
using Priletra.life.Options;
using Raldero.Components.HamburgerMenu;
using Raldero.Infrastructure.Security;
using Raldero.Types.Enums;

namespace Priletra.life.Content.Doku.Praktika.ViewModels;

public class TätigkeitenPageViewModel : EntryBasePageViewModelBase
{
    /// <summary>
    /// Uses the Team scope, while the overview page uses TrefferEinrichtung.
    /// </summary>
    public override PageRightZuständigkeitart Zuständigkeitsart => PageRightZuständigkeitart.Team;
    public override string ObjectPrefix => "PraktikaPage";

    public override ViewPermission[] GetViewPermissions()
    {
        return [];
    }

    public override IList<IHamburgerMenuItem> InitializeMenuItems()
    {
        var menu = new List<IHamburgerMenuItem>();
        // The page model itself becomes the navigation parameter of TätigkeitenView.
        menu.Add(new NavigationItem("Praktische Tätigkeiten")
        {
            NavigationTarget = typeof (TätigkeitenView),
            NavigationTargetParameter = this,
            Description = "Praktische Tätigkeiten",
            ToolTipText = "Dokumentation der Teilnahme an Praktika und weiterer praktischer Tätigkeiten.",
        });
        return menu;
    }
}
