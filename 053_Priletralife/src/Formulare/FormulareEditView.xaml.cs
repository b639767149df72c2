/*
 * Code-behind for the FormularEditView user control. Its constructor only runs InitializeComponent
 * to build the XAML-defined UI.
 */
using System.Windows.Controls;

namespace Priletra.life.Formulare
{
    /// <summary>
    /// Interaktionslogik für FormularEditView.xaml.
    /// </summary>
    public partial class FormularEditView : UserControl
    {
        public FormularEditView()
        {
            this.InitializeComponent();
        }
    }
}
