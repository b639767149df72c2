/*
 * Gives each instance its own new KompetenzenViewModel as data context, then loads the XAML
 * layout.
 */
using System.Windows.Controls;
namespace Priletra.life.Options;

/// <summary>
/// Interaktionslogik für KompetenzenView.xaml
/// </summary>
public partial class KompetenzenView : UserControl
{
    public KompetenzenView()
    {
        // Set first so bindings created by InitializeComponent see this view model immediately.
        DataContext = new KompetenzenViewModel();        
        
        InitializeComponent();
    }    
}
