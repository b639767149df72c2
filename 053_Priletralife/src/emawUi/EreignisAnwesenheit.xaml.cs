/*
 * Code-behind whose constructor only loads the XAML content through InitializeComponent.
 */
using System.Windows.Controls;

namespace Priletra.life.emawUi
{
	/// <summary>
	/// Interaktionslogik für EreignisAnwesenheit.xaml
	/// </summary>
	public partial class EreignisAnwesenheit : UserControl
	{
		public EreignisAnwesenheit()
		{
			this.InitializeComponent();
		}
	}
}
