/*
 * Code-behind for the TnFormularEditView user control; the constructor only loads its XAML.
 */
using System.Windows.Controls;

namespace Priletra.life.Content.Orga.Formulare
{
    /// <summary>
    /// Interaktionslogik für TnFormularEditView.xaml
    /// </summary>
    public partial class TnFormularEditView : UserControl
    {
        public TnFormularEditView()
        {
            InitializeComponent();
        }
    }
}
