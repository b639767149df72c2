/*
 * Code-behind for a user control; it only loads its XAML layout.
 */
using System.Windows.Controls;

namespace BelveNor.EmawSim.Views;

public partial class EreignisView : UserControl
{
    public EreignisView()
    {
        InitializeComponent();
    }
}
