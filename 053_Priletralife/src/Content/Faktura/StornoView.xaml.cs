using System.Windows.Controls;

namespace Priletra.life.Content.Faktura;

/// <summary>
/// Interaction logic for StornoView.xaml
/// </summary>
public partial class StornoView : UserControl
{
    /// <summary>
    /// Code-behind only loads the XAML; the cancellation screen is driven by its DataContext.
    /// </summary>
    public StornoView()
    {
        InitializeComponent();
    }
}
