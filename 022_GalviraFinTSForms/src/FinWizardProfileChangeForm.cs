/*
 * Drives the wizard that changes a contact's security profile. ShowDialog stores the old contact
 * and the new profile and resets the passphrase and key-file fields before showing the form. The
 * page sequence is strictly linear: welcome, new key file, bank key initialisation, user key
 * change, then finish. OnCreateWizardPanel builds the page for each state, and
 * OnDetermineNextState maps each state to its successor.
 */
namespace Galvira.FinTS.Forms
	{
	using System.Windows.Forms;

	///////////////////////////////////////////////////////////////////////////

	internal class FinWizardProfileChangeForm: FinWizardForm
		{
		internal FinContact OldContact;
		internal FinSecurityProfile NewSecurityProfile;
		internal string Passphrase;
		internal string KeyFileName;

		internal FinWizardProfileChangeForm(FinAdmin aAdmin): base(aAdmin, "Sicherheitsprofilwechsel...")
			{
			}

		///////////////////////////////////////////////////////////////////////////

		internal DialogResult ShowDialog(FinContact aContact, FinSecurityProfile aNewSecurityProfile)
			{
			OldContact = aContact;
			NewSecurityProfile = aNewSecurityProfile;
			// Passphrase and KeyFileName are reset so that a reused form does not start with
			// values from an earlier run.
			Passphrase = null;
			KeyFileName = null;
			return ShowDialog();
			}

		///////////////////////////////////////////////////////////////////////////

		protected override FinWizardPanel OnCreateWizardPanel(int nState)
			{
			// A state with no matching case returns null.
			FinWizardPanel aPanel = null;
			switch ((FinWizardProfileChangeState) nState)
				{
				case FinWizardProfileChangeState.WelcomeProfileChange:
					aPanel = new FinWizardWelcomeProfileChange();
					break;
				case FinWizardProfileChangeState.SelectNewKeyFile:
					aPanel = new FinWizardSelectNewKeyFile();
					break;
				case FinWizardProfileChangeState.InitBankKeys:
					aPanel = new FinWizardInitBankKeys();
					break;
				case FinWizardProfileChangeState.ChangeUserKeys:
					aPanel = new FinWizardChangeUserKeys();
					break;
				case FinWizardProfileChangeState.FinishProfileChange:
					aPanel = new FinWizardFinishProfileChange();
					break;
				}
			return aPanel;
			}

		///////////////////////////////////////////////////////////////////////////

		protected override int OnDetermineNextState(int nState, ref bool fNeverComeBack)
			{
			// FinishProfileChange, and any state without a case, yields Null as the next state.
			var eState = FinWizardProfileChangeState.Null;
			switch ((FinWizardProfileChangeState) nState)
				{
				case FinWizardProfileChangeState.Null:
					eState = FinWizardProfileChangeState.WelcomeProfileChange;
					break;
				case FinWizardProfileChangeState.WelcomeProfileChange:
					eState = FinWizardProfileChangeState.SelectNewKeyFile;
					break;
				case FinWizardProfileChangeState.SelectNewKeyFile:
					eState = FinWizardProfileChangeState.InitBankKeys;
					break;
				case FinWizardProfileChangeState.InitBankKeys:
					eState = FinWizardProfileChangeState.ChangeUserKeys;
					break;
				case FinWizardProfileChangeState.ChangeUserKeys:
					eState = FinWizardProfileChangeState.FinishProfileChange;
					break;
				case FinWizardProfileChangeState.FinishProfileChange:
					break;
				}
			// The flag is set to true for every transition, including the first step from Null and
			// the step into the finish page.
			fNeverComeBack = true;
			return (int) eState;
			}
		}

	///////////////////////////////////////////////////////////////////////////////
	}
