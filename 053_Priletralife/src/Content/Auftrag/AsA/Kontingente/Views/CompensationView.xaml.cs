/*
 * Code-behind that loads its XAML, then sets a new CompensationViewModel as DataContext, so each
 * instance has its own view model.
 */
using System.Windows.Controls;
using Priletra.life.Content.Auftrag.AsAflex.Kontingent;

namespace Priletra.life.Content.Auftrag.AsA.Kontingente.Views;

/// <summary>
/// Interaction logic for CompensationView.xaml
/// </summary>
public partial class CompensationView : UserControl
{
    public CompensationView()
    {
        InitializeComponent();
        this.DataContext = new CompensationViewModel();
    }
}
