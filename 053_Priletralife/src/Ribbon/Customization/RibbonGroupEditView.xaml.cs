/*
 * WPF user control with no logic beyond loading its XAML.
 */
using System.Windows.Controls;

namespace Priletra.life.Ribbon.Customization;

public partial class RibbonGroupEditView : UserControl
{
    public RibbonGroupEditView()
    {
        this.InitializeComponent();
    }
}
