/*
 * Code-behind for a WPF user control; its only logic is the constructor building the control from
 * its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Content.Auftrag.Inge
{
    /// <summary>
    /// Interaktionslogik für AbrAbschnittEditView.xaml
    /// </summary>
    public partial class AbrAbschnittEditView : UserControl
    {
        public AbrAbschnittEditView()
        {
            InitializeComponent();
        }
    }
}
