/*
 * Code-behind for a WPF user control; the constructor only loads the layout declared in its XAML
 * file.
 */
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Content.Auftrag.Inge
{
    /// <summary>
    /// Interaktionslogik für SonderausgabeEditView.xaml
    /// </summary>
    public partial class SonderausgabeEditView : UserControl
    {
        public SonderausgabeEditView()
        {
            InitializeComponent();
        }
    }
}
