/*
 * Code-behind that only loads RechnungseingangView's XAML markup and adds no logic of its own.
 */
using System.Windows.Controls;

namespace Priletra.life.Content.Faktura;

/// <summary>
/// Interaktionslogik für RechnungseingangView.xaml
/// </summary>
public partial class RechnungseingangView : UserControl
{
    public RechnungseingangView()
    {
        InitializeComponent();
    }
}
