/*
 * Three states, 0 to 2, each with a Description label for display.
 */
using System.ComponentModel;

namespace Raldero.Types.Enums
{
    public enum JobnetzwerkOnlineStatus
    {
        [Description("Offline")]
        Offline = 0,
        [Description("Online")]
        Online = 1,
        [Description("Online - Archiviert")]
        OnlineArchiviert = 2
    }
}
