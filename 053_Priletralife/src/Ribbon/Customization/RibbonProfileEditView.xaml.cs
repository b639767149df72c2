/*
 * WPF user control with no code beyond loading its XAML layout.
 */
using System.Windows.Controls;

namespace Priletra.life.Ribbon.Customization;

public partial class RibbonProfileEditView : UserControl
{
    public RibbonProfileEditView()
    {
        this.InitializeComponent();
    }
}
