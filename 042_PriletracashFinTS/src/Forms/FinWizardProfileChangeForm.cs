/*
 * Wizard for moving a contact to a new security profile through a fixed chain of five pages, from
 * welcome to finish. ShowDialog stores the contact and the target profile in fields the pages can
 * read. It also resets Passphrase and KeyFileName, so nothing from an earlier run carries over.
 * The base wizard asks OnDetermineNextState for each following state and OnCreateWizardPanel for
 * that state's page, and every step is marked as one the user cannot return from.
 */
using System.Windows.Forms;

namespace Priletra.cash.FinTS.Forms;

internal class FinWizardProfileChangeForm : FinWizardForm
{
    internal Galvira.FinTS.FinContact OldContact = default!;
    internal Galvira.FinTS.FinSecurityProfile NewSecurityProfile = default!;
    internal string? Passphrase;
    internal string? KeyFileName;


    //--- FinWizardProfileChangeForm ---

    internal FinWizardProfileChangeForm(FinAdmin aAdmin) 
    : base(aAdmin, "Sicherheitsprofilwechsel...")
    {
    }


    // ShowDialog
    internal DialogResult ShowDialog(
        Galvira.FinTS.FinContact aContact, 
        Galvira.FinTS.FinSecurityProfile aNewSecurityProfile)
    {
        OldContact = aContact;
        NewSecurityProfile = aNewSecurityProfile;
        Passphrase = null;
        KeyFileName = null;

        return base.ShowDialog();
    }
    

    protected override FinWizardPanel? OnCreateWizardPanel(int nState)
    {
        // States without a case yield null, meaning no page is created.
        FinWizardPanel? aResult = null;

        switch ((FinWizardProfileChangeState) nState) {
            case FinWizardProfileChangeState.WelcomeProfileChange:
                aResult = new FinWizardWelcomeProfileChange();
                break;
            case FinWizardProfileChangeState.SelectNewKeyFile:
                aResult = new FinWizardSelectNewKeyFile();
                break;
            case FinWizardProfileChangeState.InitBankKeys:
                aResult = new FinWizardInitBankKeys();
                break;
            case FinWizardProfileChangeState.ChangeUserKeys:
                aResult = new FinWizardChangeUserKeys();
                break;
            case FinWizardProfileChangeState.FinishProfileChange:
                aResult = new FinWizardFinishProfileChange();
                break;
            default:
                break;
        }

        return aResult;
    }


    protected override int OnDetermineNextState(int nState, ref bool fNeverComeBack)
    {
        // Starting from Null, each state maps to the one after it; FinishProfileChange and unknown
        // states fall through and return Null.
        var aState = FinWizardProfileChangeState.Null;
        switch ((FinWizardProfileChangeState) nState) {
            case FinWizardProfileChangeState.Null:
                aState = FinWizardProfileChangeState.WelcomeProfileChange;
                break;
            case FinWizardProfileChangeState.WelcomeProfileChange:
                aState = FinWizardProfileChangeState.SelectNewKeyFile;
                break;
            case FinWizardProfileChangeState.SelectNewKeyFile:
                aState = FinWizardProfileChangeState.InitBankKeys;
                break;
            case FinWizardProfileChangeState.InitBankKeys:
                aState = FinWizardProfileChangeState.ChangeUserKeys;
                break;
            case FinWizardProfileChangeState.ChangeUserKeys:
                aState = FinWizardProfileChangeState.FinishProfileChange;
                break;
            case FinWizardProfileChangeState.FinishProfileChange:
                break;
            default:
                break;
        }

        // Set on every call, so no step of this wizard can be revisited with Back.
        fNeverComeBack = true; // can never come back to this wizard
        return (int) aState;
    }
}
