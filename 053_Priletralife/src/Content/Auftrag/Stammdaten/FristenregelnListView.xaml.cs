/*
 * Creates its own FristenregelnViewModel and makes it the DataContext before the XAML loads.
 */
using System.Windows.Controls;

namespace Priletra.life.Content.Auftrag.Stammdaten;

public partial class FristenregelnView : UserControl
{
    public FristenregelnView()
    {
        ViewModel = new();
        DataContext = ViewModel;
        InitializeComponent();
    }

    readonly FristenregelnViewModel ViewModel;
}
