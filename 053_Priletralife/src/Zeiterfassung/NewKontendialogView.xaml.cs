using System.Windows.Controls;

namespace Priletra.life.Zeiterfassung
{
	/// <summary>
	/// Interaction logic for NewKontendialogView.xaml
	/// </summary>
	public partial class NewKontenDialogView : UserControl
	{
		/// <summary>
		/// Code-behind only loads the XAML; all logic lives in the view model.
		/// </summary>
		public NewKontenDialogView()
		{
			this.InitializeComponent();
		}
	}
}
