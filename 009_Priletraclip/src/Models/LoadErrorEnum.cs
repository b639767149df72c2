/*
 * None is the zero value, so an unset LoadErrorEnum field reads as None.
 */
namespace Priletra.clip.Models;

public enum LoadErrorEnum
{
    None,
    IncorrectPassword,
    EntryIncorrectPassword,
    WrongFormat,
    RestoreError,
    LoginError,
    Unknown
}
