/*
 * Static ribbon pane item that, when built from a caption and description, passes them to its base
 * and selects the work-user-info-filled icon.
 */
namespace Raldero.Components.Ribbon.Customization
{
    public class ActualPersonPaneItem : RibbonStaticItem
    {
        public ActualPersonPaneItem()
        {
        }

        public ActualPersonPaneItem(string Caption, string Description) : base(Caption, Description)
        {
            IconKey = "work-user-info-filled";
        }
    }
}
