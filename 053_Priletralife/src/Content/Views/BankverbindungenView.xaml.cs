/*
 * Code-behind that creates a BankverbindungenViewModel, makes it the DataContext before the XAML
 * loads, and forwards permission checks to it.
 */
using System.Windows;
using System.Windows.Controls;
using Priletra.life.Content.Orga.UI.ViewModels;
using Priletra.life.Content.ViewModels;
using System;

namespace Priletra.life.Content.Views
{
    /// <summary>
    /// Interaction logic for BankverbindungenView.xaml
    /// </summary>
    public partial class BankverbindungenView : UserControl
	{
        private readonly BankverbindungenViewModel ViewModel;
		
		public BankverbindungenView()
        {
            ViewModel = new BankverbindungenViewModel();
            DataContext = ViewModel;

            

            InitializeComponent();
        }

		/// <summary>
		/// Unlike the addresses view, no permission type is passed; only the continuation is handed
		/// to the view model.
		/// </summary>
		private void OnCheckPermissionRequested(Action continueExecution)
		{
            ViewModel.OnCheckPermissionRequested(continueExecution);
		}
	}
}
