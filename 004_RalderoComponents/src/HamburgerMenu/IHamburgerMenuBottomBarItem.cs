namespace Raldero.Components.HamburgerMenu
{
    /// <summary>
    /// Marks an entry of the hamburger menu's bottom bar (command, navigation, checkable or radio item).
    /// </summary>
    public interface IHamburgerMenuBottomBarItem
    {
    }
}
