/*
 * Holds a right's name, title and description as three settable strings, all filled in one go by
 * the constructor.
 */
namespace Priletra.life.Managers.Permissions {
    public class PagePermissionNameModel {
        public string RightsName { get; set; }
        public string RightsTitel { get; set; }
        public string RightsDescription { get; set; }

        public PagePermissionNameModel(string Name, string Titel, string Description) {
            RightsName = Name;
            RightsTitel = Titel;
            RightsDescription = Description;
        }
    }
}
