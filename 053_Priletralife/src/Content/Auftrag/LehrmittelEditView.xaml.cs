/*
 * Code-behind that only loads the control's XAML markup when the control is constructed.
 */
using System.Windows.Controls;

namespace Priletra.life.Content.Auftrag
{
	public partial class LehrmittelEditView : UserControl
	{
		public LehrmittelEditView()
		{
			InitializeComponent();
		}
	}
}
