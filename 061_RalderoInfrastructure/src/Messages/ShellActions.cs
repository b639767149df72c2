/*
 * Defines shell action kinds, from backstage tabs to login and shutdown, plus the reasons a
 * shutdown can give.
 */
namespace Raldero.Infrastructure.Messages;

public enum ShellActions
{
    OpenBackstageTabItem,
    CloseBackstageTabItem,

    PublishPrintSettings,

    Login,
    Logout,
    Shutdown
}

public enum ShutdownReasons
{
    GlobalInteractiveCall,
    StartRequirementsNotFullfilled,
    SecurityReasons
}
