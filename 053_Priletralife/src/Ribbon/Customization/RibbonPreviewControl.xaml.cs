/*
 * WPF user control whose constructor only builds its XAML-declared tree.
 */
using System.Windows.Controls;

namespace Priletra.life.Ribbon.Customization;

public partial class RibbonPreviewControl : UserControl
{
    public RibbonPreviewControl()
    {
        this.InitializeComponent();
    }
}
