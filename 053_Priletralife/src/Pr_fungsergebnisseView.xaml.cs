/*
 * Gives the view its own PrüfungsergebnisseViewModel as DataContext before loading the XAML, so
 * bindings resolve from the start.
 */
using Raldero.Components.GridControl;
using System.Windows.Controls;

namespace Priletra.life;

/// <summary>
/// Interaktionslogik für PrüfungsergebnisseView.xaml
/// </summary>
public partial class PrüfungsergebnisseView : UserControl
{
    public PrüfungsergebnisseView()
    {
        DataContext = new PrüfungsergebnisseViewModel();
        InitializeComponent();
    }
}
