/*
 * Page model for the activity overview across participants. It uses the TrefferEinrichtung scope
 * and the PraktikaListePage prefix, and asks for no extra view permissions. It offers one menu
 * entry that opens TätigkeitenOverviewView with this page model as its navigation parameter.
 */
using Priletra.life.Content.Doku.Praktika.Views;
using Priletra.life.Options;
using Raldero.Components.HamburgerMenu;
using Raldero.Infrastructure.Security;
using Raldero.Types.Enums;

namespace Priletra.life.Content.Doku.Praktika.ViewModels;

public class TätigkeitenOverviewPageViewModel : EntryBasePageViewModelBase
{
    public override PageRightZuständigkeitart Zuständigkeitsart => PageRightZuständigkeitart.TrefferEinrichtung;
    public override string ObjectPrefix => "PraktikaListePage";

    public override ViewPermission[] GetViewPermissions()
    {
        return [];
    }

    public override IList<IHamburgerMenuItem> InitializeMenuItems()
    {
        var menu = new List<IHamburgerMenuItem>();
        // Passes the page model itself as the navigation parameter to the view it opens.
        menu.Add(new NavigationItem("Praktische Tätigkeiten")
        {
            NavigationTarget = typeof (TätigkeitenOverviewView),
            NavigationTargetParameter = this,
            Description = "Praktische Tätigkeiten",
            ToolTipText = "Dokumentation der Teilnahme an Praktika und weiterer praktischer Tätigkeiten.",
        });
        return menu;
    }
}
