/*
 * Debitoren or Kreditoren, each with a Description naming its OPOS list.
 */
using System.ComponentModel;
namespace Priletra.life
{
  public enum KontoTypen
  {
    [Description("OPOS-Liste Debitoren")]
    Debitoren,
    [Description("OPOS-Liste Kreditoren")]
    Kreditoren
  }
}
