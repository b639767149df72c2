/*
 * Creates its own KontingenteViewModel and makes it the DataContext before the XAML loads.
 */
using System.Windows.Controls;

namespace Priletra.life.Content.Auftrag.Stammdaten;

public partial class KontingenteView : UserControl
{
    public KontingenteView()
    {
        ViewModel = new();
        DataContext = ViewModel;
        InitializeComponent();
    }

    readonly KontingenteViewModel ViewModel;
}
