using System.Windows.Controls;
namespace Priletra.life.Content.Library.Templates;

/// <summary>
/// Interaction logic for SheetSelectionView.xaml
/// </summary>
public partial class SheetSelectionView : UserControl
{
    /// <summary>
    /// Loads SheetSelectionView.xaml, which holds no child elements or bindings of its own.
    /// </summary>
    public SheetSelectionView()
    {
        InitializeComponent();
    }
}
