/*
 * Step identifiers for two wizards, the new-contact setup flow and the security profile change
 * flow, each starting with a Null value.
 */
using System.Windows.Forms;

namespace Galvira.FinTS.Forms
{
	internal enum FinWizardState
	{
		Null,
		SelectSecurityMedia,
		SelectSmartCard,
		VerifySmartCard,
		SelectKeyFile,
		Passphrase,
		SelectContactIndex,
		SelectBankCode,
		SelectUser,
		SelectCommAddress,
		SelectVersion,
		InitBankKeys,
		InitUserKeys,
		Finish
	};

    internal enum FinWizardProfileChangeState
    {
        Null,
        WelcomeProfileChange,
        SelectNewKeyFile,
        InitBankKeys,
        ChangeUserKeys,
        FinishProfileChange,
    }
}
