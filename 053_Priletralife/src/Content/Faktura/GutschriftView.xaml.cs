using System.Windows.Controls;

namespace Priletra.life.Content.Faktura;

/// <summary>
/// Interaction logic for GutschriftView.xaml
/// </summary>
public partial class GutschriftView : UserControl
{
    /// <summary>
    /// Code-behind only loads the XAML; the credit note screen is driven by its DataContext.
    /// </summary>
    public GutschriftView()
    {
        InitializeComponent();
    }
}
