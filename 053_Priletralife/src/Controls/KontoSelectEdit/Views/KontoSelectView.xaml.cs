/*
 * Code-behind for the account picker view; it only loads its markup.
 */
using System.Windows.Controls;

namespace Priletra.life.Controls.KontoSelectEdit.Views
{
	/// <summary>
	/// Interaktionslogik für KontoSelectView.xaml
	/// </summary>
	public partial class KontoSelectView : UserControl
	{
		public KontoSelectView()
		{
			InitializeComponent();
		}
	}
}
