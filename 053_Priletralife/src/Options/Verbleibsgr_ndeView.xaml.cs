/*
 * Gives each instance its own new VerbleibsgründeViewModel as data context, then loads the XAML
 * layout.
 */
using System.Windows.Controls;
namespace Priletra.life.Options;

/// <summary>
/// Interaktionslogik für VerbleibsgründeView.xaml
/// </summary>
public partial class VerbleibsgründeView : UserControl
{
    public VerbleibsgründeView()
    {
        // Set first so bindings created by InitializeComponent see this view model immediately.
        DataContext = new VerbleibsgründeViewModel();

        InitializeComponent();
    }
}
