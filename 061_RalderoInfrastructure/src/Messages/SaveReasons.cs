using Raldero.Infrastructure.Interfaces;

namespace Raldero.Infrastructure.Messages;

/// <summary>
/// Values follow declaration order from 0; appending keeps the existing numbers.
/// </summary>
public enum SaveReasons
{
    GlobalInteractiveCall,
    GlobalCallForShutdown,
    GlobalCallForChangeClient,
    GlobalCallForChangeDataStock,
    IsSelfRequest
}
