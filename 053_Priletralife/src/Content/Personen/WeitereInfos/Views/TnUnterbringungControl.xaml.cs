/*
 * Code-behind that only loads the control's XAML.
 */
using System.Windows.Controls;

namespace Priletra.life.Content.Personen.WeitereInfos.Views
{
	public partial class TnUnterbringungControl : UserControl
	{
		public TnUnterbringungControl()
		{
			InitializeComponent();
		}
	}
}
