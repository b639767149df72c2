namespace Raldero.Components.Ribbon.Customization
{
    // Written from its callers (the Actual*PaneItem classes and Priletra.life's ribbon managers):
    // no part holds these types.

    /// <summary>
    /// Ribbon item without a command that shows a value, such as the current person or order.
    /// </summary>
    public class RibbonStaticItem : RibbonItemBase, IRibbonItemIdentifier
    {
        public RibbonStaticItem()
        {
        }

        public RibbonStaticItem(string Caption, string Description) : this()
        {
            this.Caption = Caption;
            this.Description = Description;
        }

        public int Identifier { get => GetProperty(() => Identifier); set => SetProperty(() => Identifier, value); }
    }
}
