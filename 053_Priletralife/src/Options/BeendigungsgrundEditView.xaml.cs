/*
 * Only loads the XAML layout; the data context is left to the XAML or the hosting element.
 */
using System.Windows.Controls;
namespace Priletra.life.Options;

/// <summary>
/// Interaktionslogik für BeendigungsgrundEditView.xaml
/// </summary>
public partial class BeendigungsgrundEditView : UserControl
{
    public BeendigungsgrundEditView()
    {
        InitializeComponent();
    }    
}
