/*
 * Lets the user pick which EMAW support action to run. The command parameter selects a manager
 * call, which is stored as the wizard's process before the wizard moves on to the configuration
 * page.
 */
using Priletra.life.Pages.Seltania.EMAW.Wizard.Manager;
using Priletra.life.Pages.Seltania.EMAW.Wizard.Models;
using System;
using Microsoft.Extensions.DependencyInjection;
using Raldero.Components.Commands;
using Raldero.Components.Wizard;
using Priletra.life.Content.Seltania.EMAW.Wizard.ViewModels;

namespace Priletra.life.Content.Seltania.EMAW.Wizard.ViewModels
{
    public class SelectProcessViewModel : WizardPageViewModelBase<EmawSupportWizardViewModel>
    {
        public RelayCommand<string> ProcessCommand { get; }

        public SelectProcessViewModel() => ProcessCommand = new RelayCommand<string>(ProcessCommandExecuted);

        private void ProcessCommandExecuted(string actionName)
        {
            // The manager is resolved from the application's service container each time the
            // command runs, and the lambdas below capture it.
            var Manager = App.Host.Services.GetService<EmawSupportManager>();
            switch (actionName)
            {
                case "RESET":
                    WizardViewModel.Process = new EmawSupportProcess(actionName, x => Manager.ResetMessagesAsync(x));
                    break;
                case "STOP":
                    WizardViewModel.Process = new EmawSupportProcess(actionName, x => Manager.StopMessagesAsync(x));
                    break;
                // Any parameter other than "RESET" or "STOP" throws before the assignment, so the
                // stored process stays unchanged and no navigation happens.
                default:
                    throw new InvalidOperationException($"Action {actionName} is not support!");
            }
            WizardViewModel.NavigationController.NavigateToPage("ConfigureEmawEreignissePage");
        }
    }
}
