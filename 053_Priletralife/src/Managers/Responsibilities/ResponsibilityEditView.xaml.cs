/*
 * Code-behind for a WPF user control whose layout and behaviour come entirely from its XAML
 * markup.
 */
using System.Runtime.Versioning;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;

namespace Priletra.life.Managers.Responsibilities
{
    /// <summary>
    /// Interaction logic for ResponsibilityEditView.xaml
    /// </summary>
    public partial class ResponsibilityEditView : UserControl
    {
        public ResponsibilityEditView()
        {
            // Loads the compiled XAML and creates its named elements, so it must run before they
            // are used.
            InitializeComponent();
        }
    }
}
