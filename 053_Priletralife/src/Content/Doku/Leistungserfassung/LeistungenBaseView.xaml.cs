/*
 * Empty UserControl subclass that serves as the base class of the person views.
 */
using System.Windows.Controls;

namespace Priletra.life.Content.Doku.Leistungserfassung;

public class LeistungenBaseView : UserControl
{
	public LeistungenBaseView()
	{
	}
}
