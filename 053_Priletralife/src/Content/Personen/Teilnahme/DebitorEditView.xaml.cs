/*
 * Code-behind for a WPF user control whose constructor only loads the XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Content.Personen.Teilnahme;

public partial class DebitorEditView : UserControl
{
    public DebitorEditView()
    {
        InitializeComponent();
    }
}
