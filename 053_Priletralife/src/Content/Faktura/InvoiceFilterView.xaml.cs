/*
 * Code-behind that only loads the invoice filter view's XAML and adds no logic.
 */
using System.Windows.Controls;

namespace Priletra.life.Content.Faktura;

/// <summary>
/// Interaktionslogik für InvoiceFilterView.xaml
/// </summary>
public partial class InvoiceFilterView : UserControl
{
    public InvoiceFilterView()
    {
        InitializeComponent();
    }
}
