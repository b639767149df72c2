/*
 * Code-behind for a WPF user control whose constructor only builds the content defined in its
 * XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Content.Sicherheit.Benutzer.Views.Dialogs
{
    /// <summary>
    /// Interaktionslogik für MandantAccessEditView.xaml
    /// </summary>
    public partial class MandantAccessEditView : UserControl
    {
        public MandantAccessEditView()
        {
            InitializeComponent();
        }
    }
}
