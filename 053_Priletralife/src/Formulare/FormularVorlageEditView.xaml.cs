/*
 * Code-behind for the FormularVorlageEditView user control. Its constructor only calls
 * InitializeComponent to build the UI defined in XAML.
 */
using System.Windows.Controls;

namespace Priletra.life.Formulare
{
    /// <summary>
    /// Interaktionslogik für FormularVorlageEditView.xaml
    /// </summary>
    public partial class FormularVorlageEditView : UserControl
    {
        public FormularVorlageEditView()
        {
            this.InitializeComponent();
        }
    }
}
