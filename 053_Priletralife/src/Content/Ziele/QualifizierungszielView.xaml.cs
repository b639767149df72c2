/*
 * Hosts the qualification-goal view, creating its own view model and setting it as the data
 * context before the XAML loads.
 */
using System.Windows.Controls;

namespace Priletra.life.Content.Ziele;

public partial class QualifizierungszielView : UserControl
{
    private QualifizierungszielViewModel ViewModel;

    public QualifizierungszielView()
    {
        ViewModel = new();

        DataContext = ViewModel;

        InitializeComponent();
    }
}
