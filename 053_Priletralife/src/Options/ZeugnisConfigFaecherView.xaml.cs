/*
 * Creates a new ZeugnisConfigFaecherViewModel per instance, keeps it in a field and makes it the
 * data context before loading the XAML.
 */
using System.Windows.Controls;
namespace Priletra.life.Options;

/// <summary>
/// Interaktionslogik für ZeugnisConfigFaecherView.xaml
/// </summary>
public partial class ZeugnisConfigFaecherView : UserControl
{
    /// <summary>
    /// Holds the same instance handed to DataContext, so it stays the one created in the
    /// constructor.
    /// </summary>
    private ZeugnisConfigFaecherViewModel ViewModel;
    
    public ZeugnisConfigFaecherView()
    {
        ViewModel = new ZeugnisConfigFaecherViewModel();
        this.DataContext = ViewModel;

        InitializeComponent();
    }
}
