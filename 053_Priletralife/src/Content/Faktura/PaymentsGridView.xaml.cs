using System.Windows.Controls;
using Raldero.Components.BaseClasses;

namespace Priletra.life.Content.Faktura;

/// <summary>
/// Interaction logic for PaymentsGridView.xaml
/// </summary>
public partial class PaymentsGridView : UserControl
{
    /// <summary>
    /// Code-behind only loads the XAML; the grid binds to its DataContext.
    /// </summary>
    public PaymentsGridView()
    {
        InitializeComponent();
    }
}
