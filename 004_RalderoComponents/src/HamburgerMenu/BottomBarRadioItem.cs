/*
 * Checkable bottom-bar item that also carries a group name, so a view can treat items that share a
 * GroupName as one radio group.
 */
namespace Raldero.Components.HamburgerMenu
{
    public class BottomBarRadioItem : BottomBarCheckableItem, IHamburgerMenuBottomBarItem
    {
        public string GroupName
        {
            get { return GetProperty(() => GroupName); }
            set { SetProperty(() => GroupName, value); }
        }

        /// <summary>
        /// The group name is fixed at construction and can still be changed later through the
        /// GroupName setter; a null or empty name is stored as given.
        /// </summary>
        public BottomBarRadioItem(string groupName)
        {
            GroupName = groupName;
        }
    }
}
