/*
 * Code-behind that only loads its XAML. It sets no DataContext, so it uses whatever one it
 * inherits or is given.
 */
using DevExpress.Xpf.WindowsUI.Navigation;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Content.Auftrag.AsA.Kontingente.Views;

/// <summary>
/// Interaction logic for SufTnView.xaml
/// </summary>
public partial class SufTnView : UserControl
{
    public SufTnView()
    {
        InitializeComponent();
    }
}
