/*
 * Holds one UserInfoMessageTypes value; the constructor sets it, and the MessageType setter can
 * change it later.
 */
namespace Priletra.life
{
  public class UserInfoMessage
  {
    private UserInfoMessageTypes _MessageType;

    public UserInfoMessage(UserInfoMessageTypes MessageType)
    {
      this.MessageType = MessageType;
    }

    public UserInfoMessageTypes MessageType
    {
      get
      {
        return _MessageType;
      }
      set
      {
        _MessageType = value;
      }
    }

  }
}
