using System.Windows.Controls;

namespace Priletra.life.Content.Faktura;

/// <summary>
/// Interaction logic for AuftragsbestätigungView.xaml
/// </summary>
public partial class AuftragsbestätigungView : UserControl
{
    /// <summary>
    /// Code-behind only loads the XAML; the order confirmation screen is driven by its DataContext.
    /// </summary>
    public AuftragsbestätigungView()
    {
        InitializeComponent();
    }
}
