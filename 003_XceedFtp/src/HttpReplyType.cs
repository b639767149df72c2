/*
 * HTTP reply categories from Incomplete at zero through Invalid at six.
 */
namespace Xceed.Ftp
{
  public enum HttpReplyType
  {
    Incomplete = 0,
    Informational,
    Success,
    Redirection,
    ClientError,
    ServerError,
    Invalid
  }
}
