using System.Windows.Controls;

namespace Priletra.life.Content.Faktura;

/// <summary>
/// Interaction logic for AngebotView.xaml
/// </summary>
public partial class AngebotView : UserControl
{
    /// <summary>
    /// Code-behind only loads the XAML; the quote screen is driven by its DataContext.
    /// </summary>
    public AngebotView()
    {
        InitializeComponent();
    }
}
