using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Content.Orga.Aufgaben
{
	/// <summary>
	/// Interaction logic for AufgabeEditView.xaml
	/// </summary>
	public partial class AufgabeEditView : UserControl
	{
		/// <summary>
		/// Presentation only; all behaviour is in the bound view model.
		/// </summary>
		public AufgabeEditView()
		{
			InitializeComponent();
		}
	}
}
