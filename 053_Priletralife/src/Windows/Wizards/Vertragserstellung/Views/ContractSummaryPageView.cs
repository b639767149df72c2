/*
 * Code-behind for the contract summary page; a fresh ContractSummaryPageViewModel becomes its
 * DataContext before InitializeComponent builds the elements.
 */
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Windows.Wizards.Vertragserstellung.Views
{
    public partial class ContractSummaryPageView : UserControl
    {
        public ContractSummaryPageView()
        {
            DataContext = new Priletra.life.Windows.Wizards.Vertragserstellung.ViewModels.ContractSummaryPageViewModel();
            InitializeComponent();
        }
    }
}
