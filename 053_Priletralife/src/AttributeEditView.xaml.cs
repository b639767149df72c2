/*
 * Code-behind for a WPF user control that only loads its XAML-defined content.
 */
using System.Windows.Controls;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik für AttributeEditView.xaml
    /// </summary>
    public partial class AttributeEditView : UserControl
    {
        public AttributeEditView()
        {
            InitializeComponent();
        }
    }
}
