/*
 * Gives each instance its own new OverviewViewModel as data context, then loads the XAML layout.
 */
using System.Windows.Controls;
namespace Priletra.life.Options;

/// <summary>
/// Interaktionslogik für OverviewView.xaml
/// </summary>
public partial class OverviewView : UserControl
{
    public OverviewView()
    {
        DataContext = new OverviewViewModel();
        InitializeComponent();
    }   
}
