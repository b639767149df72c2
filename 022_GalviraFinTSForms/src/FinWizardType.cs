namespace Galvira.FinTS.Forms
{
	/// <summary>
	/// First wizard page for each security medium chosen on the start page. NavigateTo takes the
	/// page as an int, so these are int constants of the FinWizardState values.
	/// </summary>
	internal static class FinWizardType
	{
		internal const int PinTanApproach = (int)FinWizardState.SelectBankCode;
		internal const int SelectKeyFile = (int)FinWizardState.SelectKeyFile;
		internal const int SelectSmartCard = (int)FinWizardState.SelectSmartCard;
	}
}
