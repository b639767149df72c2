/*
 * Verification outcomes Accept, Reject and VerifyAgain, numbered 0 to 2.
 */
namespace Xceed.Ftp
{
  public enum VerificationAction
  {
    Accept,
    Reject,
    VerifyAgain
  }
}
