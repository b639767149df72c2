using System.Windows.Controls;

namespace Priletra.life.emawUi
{
	/// <summary>
	/// Interaktionslogik für EreignisAustritt.xaml
	/// </summary>
	public partial class EreignisAustritt : UserControl
	{
		/// <summary>
		/// Carries no logic of its own; the view is defined entirely in the matching XAML.
		/// </summary>
		public EreignisAustritt()
		{
			this.InitializeComponent();
		}
	}
}
