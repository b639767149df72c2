/*
 * Only loads its XAML and sets no DataContext of its own.
 */
using System.Windows.Controls;

namespace Priletra.life.Content.Auftrag.Stammdaten.Views;

public partial class AwSummeListView : UserControl
{
    public AwSummeListView()
    {
        InitializeComponent();
    }
}
