/*
 * Registers the test-results page with a single navigation menu entry that opens the results view
 * and passes this page model to it as a parameter. It also fixes the page's responsibility area
 * and object prefix, and declares permission identifiers for viewing, editing, deleting and
 * copying results.
 */
using Raldero.Components.HamburgerMenu;
using Raldero.Infrastructure.Security;
using Raldero.Types.Enums;

using Priletra.life.Content.Doku.Testergebnisse.Views;

namespace Priletra.life.Content.Doku.Testergebnisse.ViewModels;

public class TestergebnissePageViewModel : EntryBasePageViewModelBase {

	public override IList<IHamburgerMenuItem> InitializeMenuItems() {

		var targets = new List<IHamburgerMenuItem>();

		// The page model itself is passed as the navigation parameter, so the opened view receives
		// this instance.
		targets.Add(new NavigationItem("Testergebnisse") {

			NavigationTarget = typeof(TestergebnisseView),
			NavigationTargetParameter = this,
			Description = "Testergebnisse",
			ToolTipText = "Die Ergebnisse durchgeführter Tests, sind hier zu erfassen."
        });

		return targets;
	}

	public override PageRightZuständigkeitart Zuständigkeitsart => PageRightZuständigkeitart.LifeZiele;

	#region Constants

	public const string ClassicPageName = "TestergebnissePage";

	public const string ViewPermissionId = "49566F05-B9F1-403C-9359-9844DA02D43C";

	public const string EditPermissionId = "F39A4C9A-2A6F-4872-97D5-35270EDB2BBC";

	public const string DeletePermissionId = "7203AEA9-A511-461D-9D88-BAEF7FB6748F";

	public const string CopyToTnPermissionId = "3747C6B8-2431-49E6-BE7F-7D5D40F17BFC";

	public const string CopyToVePermissionId = "8A3AD047-562C-4F3E-90DD-4A45FC72878B";

	#endregion

	#region Base Methods

	public override string ObjectPrefix => ClassicPageName;

	/// <summary>
	/// An empty array is returned, so this page declares no view permissions here.
	/// </summary>
	public override ViewPermission[] GetViewPermissions()
	{
		return [];
	}

	#endregion
}
