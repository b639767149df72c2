/*
 * A grid host exposes the name under which its grid layout settings are kept.
 */
namespace Raldero.Components.GridControl
{
    public interface ISupportsGridLayoutSettings
    {
        string GridSettingsName { get; }
    }
}
