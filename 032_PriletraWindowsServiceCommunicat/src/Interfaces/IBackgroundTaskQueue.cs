namespace Priletra.WindowsService.Communication.Interfaces;

/// <summary>
/// Queue for background work items of the service.
/// </summary>
public interface IBackgroundTaskQueue
{
}
