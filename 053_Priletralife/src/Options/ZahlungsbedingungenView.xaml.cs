/*
 * Only loads the XAML layout; no data context is set in code, so it comes from the XAML or host.
 */
using System.Windows.Controls;
namespace Priletra.life.Options;

/// <summary>
/// Interaktionslogik für ZahlungsbedingungenView.xaml
/// </summary>
public partial class ZahlungsbedingungenView : UserControl
{
    public ZahlungsbedingungenView()
    {
        InitializeComponent();
    }
}
