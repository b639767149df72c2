namespace Priletra.life.Content.Doku;

/// <summary>
/// Edit side of attendance synchronisation.
/// </summary>
public interface ISupportsEditAwSync
{
    /// <summary>
    /// Validates the current user's options with the original item's options.
    /// </summary>
    /// <returns><c>true</c>, if AW will be synced.</returns>
    Task<bool> SynchronizeAnwesenheitenAsync();
}
