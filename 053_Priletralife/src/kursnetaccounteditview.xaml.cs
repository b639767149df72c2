/*
 * Code-behind for a WPF user control that does nothing beyond loading its XAML.
 */
using DevExpress.Xpf.Core;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life;

public partial class KursnetAccountEditView : UserControl
{
    public KursnetAccountEditView()
    {
        InitializeComponent();
    }
}
