/*
 * Gives this partial view a constructor that builds its XAML-declared content.
 */
namespace Priletra.life
{
	public partial class LegacyTransactionView
	{
		public LegacyTransactionView()
		{
			// Creates the elements declared in the XAML markup, so named elements can only be used
			// after this call.
			InitializeComponent();
		}
	}
}
