/*
 * Code-behind whose constructor only loads the view's markup.
 */
namespace Priletra.life.Content.Faktura;

public partial class SelectGroupView
{
	public SelectGroupView()
	{
		InitializeComponent();
	}
}
