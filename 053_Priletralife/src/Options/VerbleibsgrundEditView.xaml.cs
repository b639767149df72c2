/*
 * Only loads the XAML layout; the data context comes from the XAML or the hosting element.
 */
using System.Windows.Controls;
namespace Priletra.life.Options;

/// <summary>
/// Interaktionslogik für VerbleibsgrundEditView.xaml
/// </summary>
public partial class VerbleibsgrundEditView : UserControl
{
    public VerbleibsgrundEditView()
    {
        InitializeComponent();
    }
}
