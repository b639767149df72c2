/*
 * Declares three enums. The public one lists four TanBeamer layout styles. The two internal ones
 * list wizard steps numbered consecutively from Null = 0: thirteen steps for the setup wizard and
 * five for the profile-change wizard.
 */
namespace Priletra.cash.FinTS.Forms
{
    public enum FinTanBeamerStyle
    {
        Horizontal,
        VerticalLeftHanded,
        VerticalRightHanded,
        Tangram,
    }

    internal enum FinWizardState
    {
        Null = 0,
        SelectSecurityMedia = 1,
        SelectSmartCard = 2,
        VerifySmartCard = 3,
        SelectKeyFile = 4,
        Passphrase = 5,
        SelectContactIndex = 6,
        SelectBankCode = 7,
        SelectUser = 8,
        SelectCommAddress = 9,
        SelectVersion = 10,
        InitBankKeys = 11,
        InitUserKeys = 12,
        Finish = 13,
    }

    internal enum FinWizardProfileChangeState
    {
        Null = 0,
        WelcomeProfileChange = 1,
        SelectNewKeyFile = 2,
        InitBankKeys = 3,
        ChangeUserKeys = 4,
        FinishProfileChange = 5
    }
}
