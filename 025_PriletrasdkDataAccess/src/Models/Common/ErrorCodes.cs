using System;

namespace Priletra.sdk.DataAccess.Models.Common
{
    /// <summary>
    /// Error codes of the web service; a response can carry several flags at once.
    /// None and Undefined are both the unset value 0.
    /// </summary>
    [Flags]
    public enum ErrorCodes
    {
        None = 0,
        Undefined = None,
        _NONE = None,
        ArgumentMissing = 1 << 0,
        AuthenticationRequired = 1 << 1,
        HostNotResponding = 1 << 2,
        InternalError = 1 << 3,
        NoSuchEntry = 1 << 4,
        PermissionRequired = 1 << 5,
        Timeout = 1 << 6,
        UserNotFound = 1 << 7,
        InvalidPassword = 1 << 8,
        LoginNotAllowed = 1 << 9,
    }
}
