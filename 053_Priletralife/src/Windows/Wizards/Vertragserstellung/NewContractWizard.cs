/*
 * Wizard window for creating a contract: CreateViewModel returns a fresh
 * NewContractWizardViewModel and ignores its parameter, and InitializeComponentAction loads the
 * window's markup through InitializeComponent.
 */
using Microsoft.Win32;

using Raldero.Components.Wizard;
using Raldero.Components.Windows;


using Priletra.life.Windows.Wizards.Vertragserstellung.ViewModels;


using System.Windows.Controls;


namespace Priletra.life.Windows.Wizards.Vertragserstellung
{
    public partial class NewContractWizard : WizardDialogWindow
    {
        public NewContractWizard() : base()
        {
        }

        protected override WizardViewModelBase CreateViewModel(object parameter = null)
        {
            return new NewContractWizardViewModel();
        }

        protected override void InitializeComponentAction()
        {
            InitializeComponent();
        }
    }

}
