/*
 * Describes the Feinziele page: one navigation entry leading to FeinzieleView with this page as
 * its parameter, no view permissions, and a dialog result made of the entries currently selected.
 */
using System.Collections.Generic;
using System.Linq;

using Priletra.life.Content.Doku.Models;

using Raldero.Components.HamburgerMenu;
using Raldero.Infrastructure.Interfaces;
using Raldero.Infrastructure.Security;
using Raldero.Types.Enums;

namespace Priletra.life.Content.Doku.Feinziele.ViewModels
{
	public class FeinzielePageViewModel : EntryBasePageViewModelBase, ISupportDialogResult
	{
		public override PageRightZuständigkeitart Zuständigkeitsart => PageRightZuständigkeitart.Einrichtung;

		public override string ObjectPrefix => "FeinzielePage";

		public override ViewPermission[] GetViewPermissions()
		{
			return new ViewPermission[]
			{
			};
		}

		public override IList<IHamburgerMenuItem> InitializeMenuItems()
		{
			var items = new List<IHamburgerMenuItem>()
			{
				new NavigationItem("Feinziele")
					{
						NavigationTarget = typeof(Views.FeinzieleView),
						NavigationTargetParameter = this,
						Description = "Feinziele, Teilziele",
						ToolTipText = "Die Feinziele bzw. Teilziele, die zur Erreichung des Maßnahmeziels abgesteckt werden, sind hier zu erfassen.",
					},
			};
			return items;
		}

		public bool ReturnDialogResult { get; set; }
		public System.Action ReturnDialogResultAction { get; set; }
		public object GetDialogResult()
		{
			// Each step is null-conditional, so a missing current view model, data or selection
			// gives null; otherwise the result is an array snapshot of the selection.
			return GetCurrentViewModel<FeinzieleViewModel>()?.Data?.SelectedItems?.ToArray();
		}
	}
}
