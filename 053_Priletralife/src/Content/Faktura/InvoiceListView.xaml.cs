using System.Windows.Controls;
using Raldero.Infrastructure.Messages;

namespace Priletra.life.Content.Faktura;

/// <summary>
/// Interaction logic for InvoiceListView.xaml
/// </summary>
public partial class InvoiceListView : UserControl
{
    /// <summary>
    /// Code-behind only loads the XAML; the list's data and commands come from its DataContext.
    /// </summary>
    public InvoiceListView()
    {
        InitializeComponent();
    }
}
