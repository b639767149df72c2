/*
 * Secure client negotiation choices for FXP transfers, with Default as zero.
 */
namespace Xceed.Ftp
{
  public enum FxpSecureClientNegotiation
  {
    Default = 0x00,
    UseSSCNOnly = 0x01,
    UseCPSVOnly = 0x02
  }
}
