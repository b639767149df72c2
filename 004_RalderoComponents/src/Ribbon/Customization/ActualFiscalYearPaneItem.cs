/*
 * A static ribbon item; only the caption-and-description constructor assigns its icon key, and the
 * parameterless one leaves it unset.
 */
namespace Raldero.Components.Ribbon.Customization
{
    public class ActualFiscalYearPaneItem : RibbonStaticItem
    {
        public ActualFiscalYearPaneItem() { }
        public ActualFiscalYearPaneItem(string Caption, string Description) : base(Caption, Description)
        {
            IconKey = "account-statement-filled-money-banknotes";
        }
    }
}
