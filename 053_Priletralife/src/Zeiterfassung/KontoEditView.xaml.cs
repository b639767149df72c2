using System.Windows.Controls;

namespace Priletra.life.Zeiterfassung
{
	/// <summary>
	/// Interaction logic for KontoEditView.xaml
	/// </summary>
	public partial class KontoEditView : UserControl
	{
		/// <summary>
		/// Code-behind only loads the XAML; all logic lives in the view model.
		/// </summary>
		public KontoEditView()
		{
			this.InitializeComponent();
		}
	}
}
