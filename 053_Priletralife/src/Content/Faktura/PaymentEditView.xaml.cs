using System.Windows.Controls;

namespace Priletra.life.Content.Faktura;

/// <summary>
/// Interaktionslogik für PaymentEditView.xaml
/// </summary>
public partial class PaymentEditView : UserControl
{
    /// <summary>
    /// Code-behind only loads the XAML; payment editing comes from bindings.
    /// </summary>
    public PaymentEditView()
    {
        InitializeComponent();
    }
}
