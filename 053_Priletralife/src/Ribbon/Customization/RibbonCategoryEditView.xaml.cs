/*
 * WPF user control whose constructor only loads its XAML-defined layout.
 */
using System.Windows.Controls;

namespace Priletra.life.Ribbon.Customization;

public partial class RibbonCategoryEditView : UserControl
{
    public RibbonCategoryEditView()
    {
        this.InitializeComponent();
    }
}
