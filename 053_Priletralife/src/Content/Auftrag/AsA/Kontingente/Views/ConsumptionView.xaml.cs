/*
 * Code-behind that loads its XAML, then sets a new ConsumptionViewModel as DataContext, so each
 * instance has its own view model.
 */
using System.Windows.Controls;
using Priletra.life.Content.Auftrag.AsAflex.Kontingent;

namespace Priletra.life.Content.Auftrag.AsA.Kontingente.Views;

/// <summary>
/// Interaction logic for ConsumptionView.xaml
/// </summary>
public partial class ConsumptionView : UserControl
{
    public ConsumptionView()
    {
        InitializeComponent();
        this.DataContext = new ConsumptionViewModel();
    }
}
