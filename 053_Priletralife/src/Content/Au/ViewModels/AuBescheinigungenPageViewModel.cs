/*
 * Declares the person-scoped AU certificate page. It adds a single hamburger menu entry that
 * navigates to AuBescheinigungenView and passes this page view model as the parameter. The class
 * also holds the page name, which serves as the permission object prefix, along with permission
 * identifiers, and it returns no view permissions.
 */
using Raldero.Components.HamburgerMenu;
using Raldero.Infrastructure.Security;
using Priletra.life.Content.Doku;
using Priletra.life.Content.Personen.Au.Views;
using Raldero.Types.Enums;

namespace Priletra.life.Content.Au.ViewModels
{
    public class AuBescheinigungenPageViewModel : EntryBasePageViewModelBase
    {
        /// <summary>
        /// This value is also returned as ObjectPrefix.
        /// </summary>
        public const string ClassicPageName = "TeilnehmerAUBescheinigungenPage";
        /// <summary>
        /// Permission identifiers for the view, edit, delete and copy-to-VE actions.
        /// </summary>
        public const string ViewPermissionId = "49E75A92-1244-4555-B95D-7E33FE19CBCD";
        public const string EditPermissionId = "324AD447-3184-4AB8-AF2A-7EF51676A95D";
        public const string DeletePermissionId = "60A87A4A-9131-4986-A161-E49E2F9151C0";
        public const string CopyToVePermissionId = "1021E835-7166-4E75-A086-D572380928F4";


        #region Hamburger Menu
        public override IList<IHamburgerMenuItem> InitializeMenuItems()
        {
            var list = new List<IHamburgerMenuItem>();
            // The entry passes this page view model as its navigation parameter.
            list.Add(new NavigationItem("AU-Bescheinigungen")
            {
                NavigationTarget = typeof(AuBescheinigungenView),
                NavigationTargetParameter = this,
                Description = "AU-Bescheinigungen",
                ToolTipText = "Die AU-Bescheinigungen der Person sind hier zu erfassen."
            });
            return list;
        }
        #endregion


        #region Zuständigkeitsart
        public override PageRightZuständigkeitart Zuständigkeitsart => PageRightZuständigkeitart.Person;
        #endregion


        #region Chached Permissions
        public override string ObjectPrefix => ClassicPageName;

        /// <summary>
        /// Returns an empty array, so the page declares no view permissions of its own.
        /// </summary>
        public override ViewPermission[] GetViewPermissions()
        {
            return [];
        }
        #endregion
    }
}
