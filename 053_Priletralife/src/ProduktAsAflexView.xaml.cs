using System.Windows.Controls;

namespace Priletra.life
{
	/// <summary>
	/// Interaction logic for ProduktAsAflexView.xaml
	/// </summary>
	public partial class ProduktAsAflexView : UserControl
	{
		public ProduktAsAflexView()
		{
			InitializeComponent();
		}
	}
}
