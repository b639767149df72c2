/*
 * Finish page of the EMAW support wizard. OnFinish shows a busy message, completes the wizard's
 * process, clears the busy state and reports success.
 */
using System.Threading.Tasks;
using Priletra.life.Content.Seltania.EMAW.Wizard.ViewModels;
using Raldero.Components.Wizard;
using Raldero.Types.Enums;

namespace Priletra.life.Pages.Seltania.EMAW.Wizard.ViewModels;

public class EmawEreignisseFinishViewModel : WizardPageViewModelBase<EmawSupportWizardViewModel>
{
    public override async Task<bool> OnFinish()
    {
        SetBusy("Nachrichten werden zurückgesetzt...");

        await WizardViewModel.Process.CompleteProcessAsync();

        ClearBusy();

        return true;
    }
}
