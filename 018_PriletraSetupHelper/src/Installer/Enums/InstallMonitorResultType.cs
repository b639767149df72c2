/*
 * Lists the outcomes MonitorAsync returns: a terminal tag, a start timeout or cancellation.
 */
namespace Priletra.Setup.Helper.Installer.Enums
{
  public enum InstallMonitorResultType
  {
    Finished,
    Error,
    StartTimeout,
    Canceled
  }
}
