/*
 * Only loads the XAML layout; no data context is assigned in code, so it comes from the XAML or
 * the host.
 */
using System.Windows.Controls;
using DevExpress.Xpf.Grid;

namespace Priletra.life.Options;

/// <summary>
/// Interaktionslogik für DateiTypEditView.xaml
/// </summary>
public partial class DateiTypEditView : UserControl
{
    public DateiTypEditView()
    {
        InitializeComponent();
    }
}
