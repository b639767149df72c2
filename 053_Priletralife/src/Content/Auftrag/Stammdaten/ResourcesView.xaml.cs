/*
 * Creates its own ResourcesViewModel and makes it the DataContext before the XAML loads.
 */
using System.Windows.Controls;

namespace Priletra.life.Content.Auftrag.Stammdaten;

public partial class ResourcesView : UserControl
{
    public ResourcesView()
    {
        ViewModel = new();
        DataContext = ViewModel;
        InitializeComponent();
    }

    private readonly ResourcesViewModel ViewModel;
}
