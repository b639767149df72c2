/*
 * Code-behind for the contract type selection page, binding a new
 * ContractTypeSelectWizardViewModel as DataContext ahead of InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Windows.Wizards.Vertragserstellung.Views
{
    public partial class ContractTypeSelectWizardView : UserControl
    {
        public ContractTypeSelectWizardView()
        {
            DataContext = new ViewModels.ContractTypeSelectWizardViewModel();
            InitializeComponent();
        }
    }
}
