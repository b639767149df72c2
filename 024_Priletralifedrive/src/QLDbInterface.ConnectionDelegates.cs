/*
 * Declares two internal delegate signatures, each receiving the affected DbConnection, for
 * connection-changing and connection-changed notifications.
 */
using System.Data.Common;

namespace Priletra.life.drive
{
    public partial class QLDbInterface
    {
        internal delegate void EntityConnection_ChangedEventHandler(DbConnection Connection);
        internal delegate void EntityConnection_ChangingEventHandler(DbConnection Connection);
    }
}
