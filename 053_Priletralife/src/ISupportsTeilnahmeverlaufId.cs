/*
 * Carries the ID of the Teilnahmeverlauf an object belongs to.
 */
namespace Priletra.life
{
  public interface ISupportsTeilnahmeverlaufId
  {
    int TeilnahmeverlaufId { get; set; }
  }
}
