/*
 * Code-behind for the contract main data page, giving it a new ContractMainDataPageViewModel as
 * DataContext before the markup loads.
 */
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Windows.Wizards.Vertragserstellung.Views
{
    public partial class ContractMainDataPageView : UserControl 
    {
        public ContractMainDataPageView()
        {
            this.DataContext = new ViewModels.ContractMainDataPageViewModel();

            this.InitializeComponent();
        }
    }
}
