/*
 * Static ribbon pane item that, when built from a caption and description, passes them to its base
 * and selects the contract-info-filled icon.
 */
namespace Raldero.Components.Ribbon.Customization
{
    public class ActualOrderPaneItem : RibbonStaticItem
    {
        public ActualOrderPaneItem()
        {
        }

        public ActualOrderPaneItem(string Caption, string Description) : base(Caption, Description)
        {
            IconKey = "contract-info-filled";
        }
    }
}
