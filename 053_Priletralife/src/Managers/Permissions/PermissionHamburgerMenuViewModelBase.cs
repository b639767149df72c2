/*
 * Base for hamburger-menu view models that check read and write rights per view. Subclasses supply
 * their view permissions once at construction, where each view is linked to this model and each
 * command to its view; the checks then find a view by type and ask PermissionManager. Views
 * without a registered permission count as allowed, and writing a view also needs page-level write
 * access.
 */
using Raldero.Components.HamburgerMenu;
using Raldero.Infrastructure.Interfaces;
using Raldero.Infrastructure.Security;
using Raldero.Types.Enums;
using System;
using System.Linq;

namespace Priletra.life.Managers.Permissions
{
	public abstract class PermissionHamburgerMenuViewModelBase : HamburgerMenuViewModelBase, ISupportViewPermission
	{
		public abstract PageRightZuständigkeitart Zuständigkeitsart { get; }

		public abstract string ObjectPrefix { get; }

		public abstract ViewPermission[] GetViewPermissions();

		protected PermissionHamburgerMenuViewModelBase()
		{
			// Runs inside the base constructor, before any derived constructor body, so the
			// override must not rely on state set there.
			ViewPermissions = GetViewPermissions();
			FixViewPermissionParents();
		}

		private void FixViewPermissionParents()
		{
			if (ViewPermissions != null)
			{
				foreach (var vp in ViewPermissions)
				{
					vp.Parent = this;

					if (vp.Commands != null)
					{
						foreach (var cp in vp.Commands)
						{
							cp.Parent = vp;
						}
					}
				}
			}
		}

		public ViewPermission[] ViewPermissions { get; }
		/// <summary>
		/// Matches the selected navigation item by target type or by type name; SingleOrDefault
		/// throws if more than one entry matches.
		/// </summary>
		public ViewPermission CurrentViewPermission => ViewPermissions?.SingleOrDefault(x =>
			x.Type == (HamburgerMenuSelectedItem as NavigationItem)?.NavigationTarget || (HamburgerMenuSelectedItem as NavigationItem)?.NavigationTargetName == x.Type.Name);

		public bool HasCurrentViewAdminPermission => PermissionManager.HasAdminPermission(CurrentViewPermission);

		public bool CanReadViewData(Type targetType)
		{
			var vp = ViewPermissions?.SingleOrDefault(x => x.Type == targetType);
			return vp == null || PermissionManager.CanReadViewData(vp);
		}

		public bool CanWriteViewData(Type targetType)
		{
			if (!CanWritePageData()) return false;

			var vp = ViewPermissions?.SingleOrDefault(x => x.Type == targetType);
			return vp == null || PermissionManager.Instance.CanWriteViewData(vp);
		}

		public bool CanWritePageData()
		{
			var vp = PermissionManager.GetViewPermission(ObjectPrefix);
			if (vp != null) return PermissionManager.Instance.CanWriteViewData(vp);

			// Without a registered view permission for the prefix, page saving is decided from the
			// prefix and the responsibility kind.
			return PermissionManager.AllowSavePage(ObjectPrefix, Zuständigkeitsart);
		}
	}
}
