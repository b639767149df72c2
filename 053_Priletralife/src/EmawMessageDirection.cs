/*
 * Marks an eMAW message as Incoming (0) or Outgoing (1).
 */
namespace Priletra.life
{
  public enum EmawMessageDirection
  {
    Incoming,
    Outgoing
  }
}
