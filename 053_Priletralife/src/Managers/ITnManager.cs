namespace Raldero.Infrastructure.Interfaces.DI;

/// <summary>
/// The participation manager as registered in the service container.
/// </summary>
public interface ITnManager
{
}
