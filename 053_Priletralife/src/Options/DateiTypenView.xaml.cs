/*
 * Only loads the XAML layout; no data context is assigned here, unlike sibling list views.
 */
using System.Windows.Controls;
using DevExpress.Xpf.Grid;

namespace Priletra.life.Options;

/// <summary>
/// Interaktionslogik für DateiTypenView.xaml
/// </summary>
public partial class DateiTypenView : UserControl
{
    public DateiTypenView()
    {
        InitializeComponent();
    }
}
