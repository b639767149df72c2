/*
 * Error responses Abort, Retry and Ignore, numbered 0 to 2.
 */
namespace Xceed.Ftp
{
  public enum MultipleFileTransferErrorAction
  {
    Abort = 0,
    Retry,
    Ignore
  }
}
