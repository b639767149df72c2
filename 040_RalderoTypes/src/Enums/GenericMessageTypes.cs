/*
 * Message kinds numbered 0 to 10; the first six get 0 to 5 implicitly, and AnyChanged continues at
 * 6.
 */
namespace Raldero.Types.Enums;

public enum GenericMessageTypes
{
    CheckPassword,
    SuggestPassword,
    ErrorSolutionInfo,
    RefreshStartPage,
    LicenseChanged,
    PermissionManagerInitialized,
    AnyChanged = 6,
    EmawIndicationReload = 7,
    GeneratePassword = 8,
    PriletraInfo = 9,
    RecheckRights = 10
}
