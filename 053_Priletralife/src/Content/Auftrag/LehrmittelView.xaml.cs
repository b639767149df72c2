/*
 * Code-behind that only loads the control's XAML markup when the control is constructed.
 */
using System.Windows.Controls;

using DevExpress.Xpf.Core;

namespace Priletra.life.Content.Auftrag
{
	public partial class LehrmittelView : UserControl
	{
		public LehrmittelView()
		{
			InitializeComponent();
		}
	}
}
