/*
 * Kinds of user info messages: Mails (0) or EmawMails (1).
 */
namespace Priletra.life
{
    public enum UserInfoMessageTypes
    {
        Mails,
        EmawMails
    }
}
