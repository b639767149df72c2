/*
 * Sets a new AuftragLeistungenViewModel as DataContext before InitializeComponent, so bindings
 * created while the XAML loads already see it.
 */
using DevExpress.Xpf.Editors;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Content.Auftrag.AsAflex.Kontingent;

/// <summary>
/// Interaction logic for AuftragLeistungenView.xaml
/// </summary>
public partial class AuftragLeistungenView : UserControl
{
    public AuftragLeistungenView()
    {
        DataContext = new AuftragLeistungenViewModel();
        InitializeComponent();
    }
}
