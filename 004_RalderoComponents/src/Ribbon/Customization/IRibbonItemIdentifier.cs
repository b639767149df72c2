/*
 * Ribbon items carry a settable integer identifier.
 */
namespace Raldero.Components.Ribbon.Customization
{
    public interface IRibbonItemIdentifier
    {
        int Identifier { get; set; }
    }
}
