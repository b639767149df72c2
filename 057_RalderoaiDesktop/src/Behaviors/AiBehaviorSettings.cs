/*
 * Holds a global switch that AI behaviors query when they attach.
 */
namespace Raldero.ai.Desktop.Behaviors;

public static class AiBehaviorSettings
{
    public static Func<bool> CanAttach { get; set; } = () => true;
}
