using System.Windows.Controls;

namespace Priletra.life.Content.Faktura;

/// <summary>
/// Interaktionslogik für RechnungView.xaml
/// </summary>
public partial class RechnungView : UserControl
{
    /// <summary>
    /// Code-behind only loads the XAML; the invoice screen is driven by its DataContext.
    /// </summary>
    public RechnungView()
    {
        InitializeComponent();
    }
}
