/*
 * Creates a new ZeugnisConfigVorlagenViewModel per instance, keeps it in a field and makes it the
 * data context before loading the XAML.
 */
using System.Windows.Controls;
namespace Priletra.life.Options;

/// <summary>
/// Interaktionslogik für ZeugnisConfigVorlagenView.xaml
/// </summary>
public partial class ZeugnisConfigVorlagenView : UserControl
{
    private ZeugnisConfigVorlagenViewModel ViewModel;   

    public ZeugnisConfigVorlagenView()
    {
        // Created before InitializeComponent so bindings made during loading see it; a DataContext
        // set in the XAML would replace it.
        ViewModel = new ZeugnisConfigVorlagenViewModel();
        this.DataContext = ViewModel;

        InitializeComponent();
    }    
}
