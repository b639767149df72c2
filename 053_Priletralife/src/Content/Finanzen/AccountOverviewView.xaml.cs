/*
 * Code-behind that gives the control its own AccountOverviewViewModel as DataContext and then
 * loads the XAML, so the markup's bindings resolve against that view model.
 */
using System.Windows.Controls;


namespace Priletra.life.Content.Finanzen
{
	/// <summary>
	/// Interaction logic for AccountOverviewView.xaml
	/// </summary>
	public partial class AccountOverviewView : UserControl
	{
		#region Properties
		private readonly AccountOverviewViewModel ViewModel;
		#endregion

		#region Constructor

		public AccountOverviewView()
		{
			this.ViewModel = new AccountOverviewViewModel();
			this.DataContext = ViewModel;

			InitializeComponent();
		}

		#endregion
	}
}
