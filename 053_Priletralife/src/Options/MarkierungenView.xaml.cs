/*
 * Loads the XAML layout, then keeps a typed reference to whatever data context that layout
 * supplies, and exposes a fixed permission identifier.
 */
using System.Windows.Controls;
namespace Priletra.life.Options;

/// <summary>
/// Interaktionslogik für MarkierungenView.xaml
/// </summary>
public partial class MarkierungenView : UserControl
{
    public const string PermissionGUID = "CBE7010B-A12E-465B-BCAA-8EA34F60019A";
    private MarkierungenViewModel ViewModel { get; set; }    

    public MarkierungenView()
    {
        InitializeComponent();
        // Must run after InitializeComponent, since the context is only there once the XAML is
        // loaded; a context of another type throws InvalidCastException, and none leaves ViewModel
        // null.
        ViewModel = (MarkierungenViewModel) DataContext;        
    }
}
