/*
 * Holds the state the wizard pages share: the parameter the window was opened with and the process
 * chosen on the selection page.
 */
using Priletra.life.Pages.Seltania.EMAW.Wizard.Manager;
using Priletra.life.Pages.Seltania.EMAW.Wizard.Models;
using Raldero.Components.Commands;
using Raldero.Components.Wizard;

namespace Priletra.life.Content.Seltania.EMAW.Wizard.ViewModels
{
    public class EmawSupportWizardViewModel : WizardViewModelBase
    {
        public EmawSupportWizardParameter? InitialParameter { get; set; }
        internal EmawSupportProcess? Process { get; set; }
    }
}
