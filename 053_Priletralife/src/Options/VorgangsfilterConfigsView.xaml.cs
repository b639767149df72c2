/*
 * Creates a new VorgangsfilterConfigsViewModel per instance and makes it the data context before
 * the XAML layout loads.
 */
using System.Windows.Controls;
namespace Priletra.life.Options;

/// <summary>
/// Interaktionslogik für VorgangsfilterConfigsView.xaml
/// </summary>
public partial class VorgangsfilterConfigsView : UserControl
{    
    public VorgangsfilterConfigsView()
    {
        var viewModel = new VorgangsfilterConfigsViewModel();

        // Assigned before InitializeComponent, so a DataContext set inside the XAML would override
        // it.
        this.DataContext = viewModel;
        
        InitializeComponent();
    }
}
