/*
 * List item container that selects itself when the mouse enters, unless its ItemsEditControl host
 * has locked selection for a menu or double-click.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace Raldero.Components.Containers;

public class ItemsEditItem : ListBoxItem
{
    private ItemsEditControl ItemsHost { get; }

    public ItemsEditItem(ItemsEditControl itemsHost)
    {
        ItemsHost = itemsHost;
    }

    protected override void OnMouseEnter(MouseEventArgs e)
    {
        if (ItemsHost.IsSelectionLocked)
        {
            return;
        }

        IsSelected = true;

        base.OnMouseEnter(e);
    }
}
