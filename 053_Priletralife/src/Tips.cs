/*
 * Tip IDs start at 1, so the default value 0 names no tip.
 */
namespace Priletra.life
{
    public enum Tips
    {
        NewClosedPanelsButton = 1,
        AwFilterDays = 2,
    }
}
