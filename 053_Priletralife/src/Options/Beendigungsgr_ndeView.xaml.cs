/*
 * Gives each instance its own new BeendigungsgründeViewModel as data context, then loads the XAML
 * layout.
 */
using System.Windows.Controls;
namespace Priletra.life.Options;

/// <summary>
/// Interaktionslogik für BeendigungsgründeView.xaml
/// </summary>
public partial class BeendigungsgründeView : UserControl
{
    public BeendigungsgründeView()
    {
        // Set before InitializeComponent so bindings built during loading already find this
        // context.
        DataContext = new BeendigungsgründeViewModel();

        InitializeComponent();
    }   
}
