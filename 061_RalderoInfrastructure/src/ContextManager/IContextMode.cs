namespace Raldero.Infrastructure.ContextManager;

/// <summary>
/// Marks a context mode that a ContextManager registers and activates by type.
/// </summary>
public interface IContextMode
{
}
