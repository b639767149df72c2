/*
 * Code-behind for a WPF user control that only loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life;

public partial class BehinderungEditView : UserControl
{
    public BehinderungEditView()
    {
        InitializeComponent();
    }
}
