using System.Windows;
using System.Windows.Controls;

namespace Priletra.life;

/// <summary>
/// Interaction logic for TeilnahmestatusSymbol.xaml
/// </summary>
public partial class TeilnahmestatusSymbol : UserControl
{
    /// <summary>
    /// Has no logic of its own; everything it shows comes from the markup loaded by
    /// InitializeComponent.
    /// </summary>
    public TeilnahmestatusSymbol ()
    {
        InitializeComponent ();
    }
}
