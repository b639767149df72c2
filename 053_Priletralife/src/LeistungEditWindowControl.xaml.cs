/*
 * Code-behind deriving from EditDialogWindow; the constructor only builds its XAML-defined
 * content.
 */
namespace Priletra.life
{
	using seltania.controlsWPF;

	public partial class LeistungEditWindowControl : EditDialogWindow
	{
		public LeistungEditWindowControl() {
			InitializeComponent();

		}

	}


}
