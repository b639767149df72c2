/*
 * WPF user control; all content and behavior come from its XAML.
 */
using System.Windows.Controls;

namespace Priletra.life.Ribbon.Customization;

public partial class RibbonItemSelectView : UserControl
{
    public RibbonItemSelectView()
    {
        this.InitializeComponent();
    }
}
