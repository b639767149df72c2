/*
 * Only loads its XAML and sets no DataContext of its own.
 */
using System.Windows.Controls;

namespace Priletra.life.Content.Auftrag.Stammdaten;

public partial class DebitorEditView : UserControl
{
    public DebitorEditView()
    {
        InitializeComponent();
    }
}
