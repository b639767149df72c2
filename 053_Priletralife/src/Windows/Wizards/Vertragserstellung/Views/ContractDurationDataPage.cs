/*
 * Code-behind for the contract duration page: it sets a new ContractDurationDataPageViewModel as
 * DataContext before loading the markup, so elements inherit it when created.
 */
using System.Windows;
using System.Windows.Controls;


namespace Priletra.life.Windows.Wizards.Vertragserstellung.Views
{
    public partial class ContractDurationDataPage : UserControl  
    {
        public ContractDurationDataPage()
        {
            this.DataContext = new ViewModels.ContractDurationDataPageViewModel(); 

            this.InitializeComponent();
        }
    }
}
