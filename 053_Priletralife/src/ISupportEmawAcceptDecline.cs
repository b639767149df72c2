/*
 * Holds an accept or decline result as a nullable bool, so it can stay unset besides true or
 * false.
 */
namespace Priletra.life
{
    public interface ISupportEmawAcceptDecline
  {
    bool? Result { get; set; }
  }
}
