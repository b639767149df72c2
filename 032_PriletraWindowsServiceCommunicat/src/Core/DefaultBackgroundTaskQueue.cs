using System.Threading.Channels;
using Priletra.WindowsService.Communication.Interfaces;

namespace Priletra.WindowsService.Communication.Core;

/// <summary>
/// Bounded queue of background work items; a full queue makes writers wait.
/// </summary>
/// <param name="capacity">The maximum number of queued work items.</param>
public class DefaultBackgroundTaskQueue(int capacity) : IBackgroundTaskQueue
{
  private readonly Channel<Func<CancellationToken, ValueTask>> _queue =
    Channel.CreateBounded<Func<CancellationToken, ValueTask>>(
      new BoundedChannelOptions(capacity) { FullMode = BoundedChannelFullMode.Wait });
}
