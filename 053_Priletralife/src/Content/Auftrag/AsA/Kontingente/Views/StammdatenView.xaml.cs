/*
 * Code-behind that loads its XAML, then sets a new StammdatenViewModel as DataContext, so each
 * instance has its own view model.
 */
using System.Windows.Controls;
using Priletra.life.Content.Auftrag.AsAflex.Kontingent;

namespace Priletra.life.Content.Auftrag.AsA.Kontingente.Views;

/// <summary>
/// Interaction logic for StammdatenView.xaml
/// </summary>
public partial class StammdatenView : UserControl
{
    public StammdatenView()
    {
        InitializeComponent();
        this.DataContext = new StammdatenViewModel();
    }
}
