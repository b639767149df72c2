/*
 * Sealed ribbon item with no members of its own beyond the RibbonItemBase state.
 */
namespace Raldero.Components.Ribbon.Customization
{
    public sealed class RibbonSeperator : RibbonItemBase
    {
        public RibbonSeperator()
        {
        }
    }
}
