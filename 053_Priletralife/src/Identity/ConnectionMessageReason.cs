/*
 * Two reasons, numbered implicitly as Increase = 0 and Decrease = 1.
 */
namespace Priletra.life.Identity;

public enum ConnectionMessageReason
{
   Increase,
   Decrease,
}
