/*
 * Gives each instance its own new BerufsfelderViewModel as data context, then loads the XAML
 * layout.
 */
using System.Windows.Controls;
namespace Priletra.life.Options;

/// <summary>
/// Interaktionslogik für BerufsfelderView.xaml
/// </summary>
public partial class BerufsfelderView : UserControl
{
    public BerufsfelderView()
    {
        // Assigned before loading, so a DataContext set inside the XAML would replace it.
        DataContext = new BerufsfelderViewModel();

        InitializeComponent();
    }   
}
