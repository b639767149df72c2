/*
 * WPF user control; the constructor just loads the markup-defined content.
 */
using System.Windows.Controls;

namespace Priletra.life.Ribbon.Customization;

public partial class RibbonCommandEditView : UserControl
{
    public RibbonCommandEditView()
    {
        this.InitializeComponent();
    }
}
