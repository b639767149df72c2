/*
 * Code-behind for the report entry edit view. The constructor only calls InitializeComponent,
 * which builds the control from its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using Priletra.life;
using Priletra.life.Content.Doku.Berichte;

namespace Priletra.life.Content.Doku.Berichte
{
    /// <summary>
    /// Interaktionslogik für BerichtEntryEditView.xaml
    /// </summary>
    public partial class BerichtEntryEditView : UserControl
    {
        public BerichtEntryEditView()
        {
            InitializeComponent();
        }
    }
}
