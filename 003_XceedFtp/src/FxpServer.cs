/*
 * Identifies an FXP server role: Source is 0 and Target is 1.
 */
namespace Xceed.Ftp
{
  public enum FxpServer
  {
    Source = 0,
    Target
  }
}
