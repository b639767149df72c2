/*
 * Creates its own AwSchlüsselMnListViewModel and makes it the DataContext before the XAML loads.
 */
using System.Windows.Controls;

namespace Priletra.life.Content.Auftrag.Stammdaten;

public partial class AwSchlüsselListView : UserControl
{
    public AwSchlüsselListView()
    {
        ViewModel = new();
        DataContext = ViewModel;
        InitializeComponent();
    }

    private readonly AwSchlüsselMnListViewModel ViewModel;
}
