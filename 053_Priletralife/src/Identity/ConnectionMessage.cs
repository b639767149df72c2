/*
 * Carries the ConnectionMessageReason that IdentityManager sends through Messenger as data-client
 * web requests start and end.
 */
using Raldero.Components.Extensions;

namespace Priletra.life.Identity;

public class ConnectionMessage
{
    public ConnectionMessageReason Reason;

    public ConnectionMessage (ConnectionMessageReason Reason)
    {
        this.Reason=Reason;
    }
}
