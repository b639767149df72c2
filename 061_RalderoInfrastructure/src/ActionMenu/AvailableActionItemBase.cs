/*
 * Gives action menu entries a common FrameworkElement base, so real actions and separators can sit
 * in one list.
 */
using System.Windows;
using Raldero.Infrastructure.ActionMenu;

namespace Raldero.Infrastructure.ActionMenu
{
    public class AvailableActionItemBase : FrameworkElement
    {
        public AvailableActionItemBase()
        {

        }
    }

    public class AvailableActionSeparatorItem : AvailableActionItemBase
    {
        public AvailableActionSeparatorItem()
        {

        }
    }

}
