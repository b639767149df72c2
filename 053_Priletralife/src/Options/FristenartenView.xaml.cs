/*
 * Gives each instance its own new FristenartenViewModel as data context, then loads the XAML
 * layout.
 */
using System.Windows.Controls;
namespace Priletra.life.Options;

/// <summary>
/// Interaktionslogik für FristenartenView.xaml
/// </summary>
public partial class FristenartenView : UserControl
{
    public FristenartenView()
    {
        // Set first so bindings created by InitializeComponent see this view model immediately.
        DataContext = new FristenartenViewModel();

        InitializeComponent();
    }   
}
