/*
 * Page-level view model that owns a single `StandardTexteViewModel`, created in the constructor.
 * `LoadData` forwards a browsing load request to it, the action menu is taken from it, and the
 * context menu stays empty.
 */
using Raldero.Components.ActionMenu;
using Raldero.Components.UI;
using Raldero.Infrastructure.Messages;
using System;

namespace Priletra.life.Content.Finanzen.Rechnung.StandardTexte.ViewModels
{
    internal class RechnungStandardTextePageViewModel : ViewModelBase, ISupportsActionMenu
	{
		public RechnungStandardTextePageViewModel()
		{
			Data = new StandardTexteViewModel();
		}

		public void LoadData()
		{
			Data.LoadData(new LoadEventMessage(this, LoadReasons.Browsing));
		}
		public StandardTexteViewModel Data
		{
			get => GetValue<StandardTexteViewModel>();
			set => SetValue(value);
		}

		protected override bool ChangeTrackingEnabled => false;

		/// <summary>
		/// Read through on each access, and the inner model builds a new item array every time.
		/// </summary>
		public ActionItemBase[] ActionMenuItems => Data.ActionMenuItems;

		public ActionItemBase[] ContextMenuItems => [];
		#region ISupportsActionMenu

		public Action<ISupportsActionMenu> UpdateActionMenuItems { get; set; }

		#endregion
	}
}
